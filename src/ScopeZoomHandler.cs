/*
 * Lets the player drag a zoom lever on the HUD up and down and maps its height to the scope
 * camera's field of view. A touch takes the lever only if it begins on the lever's collider, and
 * that finger is tracked until it lifts; on desktop a held left button moves it. The zoom range
 * comes from the active gun's scope power through the GunsManager.
 */
using UnityEngine;

public class ScopeZoomHandler : MonoBehaviour
{
    public GameObject weapon;
    public float zoomPercentage;
    float zoomConstantPercentage;
    public Transform Lever;
    public Camera HudCamera;
    public Camera scopeCam;
    public float leverMinY, leverMaxY;
    Vector3 LeverScreenPosition;
    Ray ray;
    RaycastHit hit;
    private int fingerIndex = -1;
    public GunsManager gManager;
    void OnEnable()
    {
        if (Lever != null)
        {
            // Clamps the lever into its allowed range each time the handler is enabled.
            float leverPosY = Mathf.Clamp(Lever.localPosition.y, leverMinY, leverMaxY);
            Lever.localPosition = new Vector3(Lever.localPosition.x, leverPosY, Lever.localPosition.z);
        }
    }
    // Use this for initialization
    void Start()
    {
        // The lever's screen x is cached once, so drags keep the lever on its own vertical line.
        LeverScreenPosition = HudCamera.WorldToScreenPoint(Lever.position);
        // Field of view lost per unit of lever height: a scope power of 40 gives 20, so a lever at
        // y 2 yields 60 - 20 × 2 = 20.
        zoomPercentage = 60 - gManager.getScopePower();
        zoomConstantPercentage = zoomPercentage / 100.0f;
    }

    public void SetActive(bool active, Transform weapon_)
    {
        // Only this object's active state changes; weapon_ is not used.
        this.gameObject.SetActive(active);
    }


    void Update()
    {
        int count = Input.touchCount;
        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);

            ray = HudCamera.ScreenPointToRay(new Vector3(touch.position.x,
                touch.position.y, Lever.position.z));

            // touch input equivalent
            if (touch.phase == TouchPhase.Began)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.transform == Lever)
                    {
                        fingerIndex = touch.fingerId;

                        OnTouchDown(touch.position);

                    }
                }

            }
            else if (touch.phase == TouchPhase.Moved && fingerIndex == touch.fingerId)
            {
                OnTouchMoved(touch.position);

            }
            else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
            {
                if (fingerIndex == touch.fingerId)
                {
                    OnTouchUp(touch.position);
                    fingerIndex = -1;
                }

            }
        }

        // On desktop a held left button anywhere moves the lever; no hit test is made.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            ray = HudCamera.ScreenPointToRay(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {

                OnTouchDown((new Vector2(Input.mousePosition.x, Input.mousePosition.y)));
            }
            else if (Input.GetMouseButton(0))
            {
                OnTouchMoved(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else
            {
                OnTouchUp(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
        }


    }

    private void OnTouchDown(Vector2 touch)
    {
    }

    private void OnTouchMoved(Vector2 touch)
    {
        // The touch's y is projected 1 unit in front of the HUD camera at the lever's cached
        // screen x.
        Lever.position = HudCamera.ScreenToWorldPoint(new Vector3(LeverScreenPosition.x, touch.y, 1.0f));
        float leverPosY = Mathf.Clamp(Lever.localPosition.y, leverMinY, leverMaxY);
        Lever.localPosition = new Vector3(Lever.localPosition.x, leverPosY, Lever.localPosition.z);
        scopeCam.fieldOfView = 60 - (zoomPercentage * leverPosY);
    }

    private bool isInBounds(Rect rect, Vector2 position)
    {
        // Flips y from bottom-left screen coordinates to the top-left origin that GUI rects use.
        Vector2 mousePos = new Vector2(position.x, Screen.height - position.y);
        return rect.Contains(mousePos);
    }

    private void OnTouchUp(Vector2 touch)
    {
    }
}
