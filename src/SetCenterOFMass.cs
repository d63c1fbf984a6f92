using UnityEngine;

public class SetCenterOFMass : MonoBehaviour {

    public Vector3 com; // set this to the inspector

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The center of mass is written again every frame, so edits to com in the inspector while
        // playing take effect on the next frame.
        transform.GetComponent<Rigidbody>().centerOfMass = com;
    }
}
