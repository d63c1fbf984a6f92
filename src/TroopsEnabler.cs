/*
 * When the object named Engine enters the trigger, activates each trooper in turn, one every
 * delayTime seconds, and starts its path movement.
 */
using UnityEngine;
using System.Collections;

public class TroopsEnabler : MonoBehaviour
{
	public GameObject[] troops;

	bool troopersStartFallingDown;

	public float delayTime;
	int currentIndex;

	// Use this for initialization
	void Start ()
	{
		currentIndex = 0;
		delayTime = 1;
	}
	
	void OnTriggerEnter (Collider collider)
	{
		Debug.Log ("Paratrooper Enabler: collider name: " + collider.name);
		// The flag stops a second entry from starting another chain. troops[0]'s parent must also
		// be active.
		if (collider.name == "Engine" && !troopersStartFallingDown && troops[0].transform.parent.gameObject.activeSelf) {
			troopersStartFallingDown = true;
			StartCoroutine("startTroopers");
		}
	}

	IEnumerator startTroopers ()
	{
		yield return new WaitForSeconds (delayTime);
		if (currentIndex < troops.Length) {
			troops [currentIndex].SetActive (true);
			// Post-increment advances to the next trooper, and the coroutine restarts itself until
			// the array is exhausted.
			troops [currentIndex++].GetComponent<hoMove> ().StartMove ();
			StartCoroutine ("startTroopers");
		}
	}

}
