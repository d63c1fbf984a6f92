/*
 * Plays a three-stage garbage truck animation in Update using flags. It lowers the lifter until
 * its X angle reaches 270, then turns the shutter while its X angle is below 100 or above 331.
 * Finally it lowers the body until its X angle reaches 300. The public angle fields are rotation
 * speeds in degrees per second.
 */
using UnityEngine;

public class GarbageTruckAnimation : MonoBehaviour {

	public GameObject lifter;
	public GameObject shutter;
    public GameObject body;

	public float lifterAngle;
	public float shutterAngle;
	public float truckBodyAngle;

	bool lowerLifterStand;
	bool lifterStandLowered;
	bool lowerShutter;
	bool shutterLowered;
	bool lowerTruckBody;
	bool truckBodyLowered;

	// Use this for initialization
	void Start () {
	lowerLifterStand = true;
	lowerShutter = true;
    lowerTruckBody = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (lowerLifterStand){
			// Negative, so the X Euler angle falls toward 270; Unity reports it in the 0 to 360
			// range.
			float angle = -Time.deltaTime*lifterAngle;
			if (lifter.transform.rotation.eulerAngles.x> (270)){
				lifter.transform.Rotate(Vector3.right,angle);
			} else { 
				lowerLifterStand = false;
				lifterStandLowered = true;
			}
		} else if (lifterStandLowered && lowerShutter){
		float angle = Time.deltaTime*shutterAngle;
            Debug.Log("Shutter Angle : " + shutter.transform.eulerAngles.x); 
			// The shutter keeps rotating through the wrap at 360/0 until it ends up between 100
			// and 331.
			if (shutter.transform.rotation.eulerAngles.x <100 || shutter.transform.rotation.eulerAngles.x >331){
				shutter.transform.Rotate(Vector3.right,angle);
			} 
			else { 
				lowerShutter = false;
				shutterLowered = true;
			}
		}
        else if (lowerTruckBody || shutterLowered){
			float angle = -Time.deltaTime*truckBodyAngle;
            Debug.Log("TruckBody Angle : " + shutter.transform.eulerAngles.x); 
            if (body.transform.rotation.eulerAngles.x > 300)
            {
                body.transform.Rotate(Vector3.right,angle);
            }
            else
            {
                truckBodyLowered = true;
            }
		}
	}

    public void lowerTrashCanStand()
    {
        // Restarts the lifter stage, which takes priority in Update's else-if chain.
        lowerLifterStand = true;
    }
    public void openShutter()
    {
        lowerShutter = true;
    }
    public void lowerTrucksBody()
    {
        lowerTruckBody = true;
    }
}
