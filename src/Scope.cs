/*
 * Adds a slow sway to the main camera, nudging its x and y angles each frame.
 */
using UnityEngine;

public class Scope : MonoBehaviour {
    public float swayDelayX = 3.25f, swayDelayY = 3.25f;
    public float xDivider = 4800, yDivider = 4800;
    public Camera camera;

    float idleX, idleY;
    Ray ray;

    // Use this for initialization

    void Start () {
        // The Inspector value is replaced by Camera.main.
        camera = Camera.main;
    }
	
	// Update is called once per frame
	void Update () {
        Debug.DrawRay(this.transform.position, this.transform.forward * 100, Color.cyan);

        // With the defaults, each frame adds at most 1/4800 of a degree, following a sine with a
        // period of about 1.9 seconds; both axes move in step.
        idleX = Mathf.Sin(Time.time * swayDelayX) / xDivider;
        idleY = Mathf.Sin(Time.time * swayDelayY) / yDivider;
        camera.transform.localEulerAngles = new Vector3(camera.transform.localEulerAngles.x + idleX, camera.transform.localEulerAngles.y + idleY, camera.transform.localEulerAngles.z);
    }

}
