/*
 * When its hoMove path ends, a trooper enables its second child and allows shooting. After 0.1
 * seconds it stops and removes hoMove and destroys its first child.
 */
using UnityEngine;

public class paratroops : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		transform.GetComponent<hoMove>().reachEnd += pathCompleted;
	}

	void pathCompleted ()
	{
		Debug.Log ("Path Completed");
		if (transform.GetComponent<hoMove>()) {
			Invoke ("stopHoMove", 0.1f);
			transform.GetChild (1).gameObject.SetActive(true);
			transform.GetComponent<Enemy>().shootingNotAllowed = false;
		}
	}

	void stopHoMove ()
	{
		transform.GetComponent<hoMove>().Stop();
		Destroy(transform.GetComponent<hoMove>());
		Destroy(transform.GetChild(0).gameObject);
	}

}
