/*
 * Turns a draggable on-screen knob into a stick value. A touch or left mouse press grabs the knob,
 * dragging moves it within a circle of radius around its rest position, and release snaps it back.
 * On Android and iOS, only a touch that begins on the knob's own collider takes hold, and its
 * finger id is tracked so other fingers are ignored. On other platforms any left-button press
 * drives the knob. GetPosition reports the knob's offset from rest, which other controllers read
 * every frame.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{

    /// <summary>
    /// Largest distance in world units the knob may move from its rest position.
    /// </summary>
    public float radius = 3;
    private Vector3 oldPosition;
    public GameObject cameraObject;
    /// <summary>
    /// Finger id that owns the knob, or -1 when no finger holds it.
    /// </summary>
    private float fingerId = -1;
    public bool joystickEnabled = true;
    private Camera _camera;
    private Ray ray;
    private RaycastHit hit;
    private float dist;
    private Vector3 v3Offset;
    private Plane plane;
    private float distanceOffset;
    /// <summary>
    /// With isVertical alone set, local x is zeroed so the knob moves only up and down; with
    /// isHorizontal alone set, local y is zeroed; otherwise both axes stay free.
    /// </summary>
    public bool isVertical;

    public bool isHorizontal;

    public int btnIndex;



    void Start()
    {
        // Rest position in world space, recorded once; the knob must not be moved before Start or
        // the rest point shifts.
        oldPosition = transform.position;
        _camera = cameraObject.GetComponent<Camera>();
    }

    void Update()
    {
        if (joystickEnabled == true)
        {

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Debug.Log("Player is in device");
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    ray = _camera.ScreenPointToRay(Input.GetTouch(i).position);
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider != null)
                            {
                                if (hit.collider.transform == transform)
                                {
                                    fingerId = Input.GetTouch(i).fingerId;
                                    Debug.Log("Collider hit on Touch Begin:" + hit.collider.transform.name + "--fingeid:" + fingerId);
                                    OnMouseDownEvent(Input.GetTouch(i).position);
                                }
                            }
                        }


                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {

                        if (Input.GetTouch(i).fingerId == fingerId)
                        {
                            OnMouseDragEvent(Input.GetTouch(i).position);
                        }

                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                    {

                        if (Input.GetTouch(i).fingerId == fingerId)
                        {
                            OnMouseUpEvent(Input.GetTouch(i).position);
                            // Releasing the owning finger frees the knob for the next touch.
                            fingerId = -1;
                        }



                    }
                }


            }
            else
            {
                ray = _camera.ScreenPointToRay(Input.mousePosition);
                if (Input.GetMouseButtonDown(0))
                {
                    OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
                if (Input.GetMouseButton(0))
                {
                    OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }



                if (Input.GetMouseButtonUp(0))
                {
                    OnMouseUpEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
            }


        }

    }

    public Vector3 GetPosition()
    {
        // Offset from rest, scaled so the full radius maps to 1.5; with radius 3 and the knob 2
        // units right, x is 2 / 3 × 1.5 = 1.0. Since drags clamp the offset to the radius, each
        // component stays within ±1.5, and it is zero at rest.
        return (this.transform.position - oldPosition) / radius * 1.5f;
    }

    void OnMouseDownEvent(Vector2 touch)
    {
        // A plane through the knob, facing the camera, is the surface drags are projected onto; it
        // is set on press and reused by every drag until the next press.
        plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
        Ray screenRay = _camera.ScreenPointToRay(touch);
        float dist;
        plane.Raycast(screenRay, out dist);
        // Offset from the touch point to the knob's centre, so the knob keeps its grab point
        // instead of jumping under the finger.
        v3Offset = transform.position - screenRay.GetPoint(dist);
    }

    void OnMouseDragEvent(Vector2 touch)
    {
        Ray screenRay = _camera.ScreenPointToRay(touch);
        float dist;

        plane.Raycast(screenRay, out dist);
        Vector3 v3TargetPos = screenRay.GetPoint(dist);
        Vector3 v3NewPos = v3TargetPos + v3Offset;
        Vector3 posFromOld = v3NewPos - oldPosition;
        // ClampMagnitude keeps the knob inside the circle; dragging 5 units out with radius 3
        // leaves it 3 units out along the same direction.
        transform.position = oldPosition + Vector3.ClampMagnitude(posFromOld, radius);
        if (isVertical == true && isHorizontal == false)
        {
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        }
        else if (isHorizontal == true && isVertical == false)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        }


    }

    void OnMouseUpEvent(Vector2 touch)
    {
        // Snapping back to rest makes GetPosition return zero on release.
        this.transform.position = oldPosition;
    }

}
