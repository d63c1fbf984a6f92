/*
 * Plays a pop-in each time the object is enabled: it grows to a quarter scale over 2 seconds with
 * an overshoot, then shrinks to zero and deactivates itself, ready to replay.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

	// Use this for initialization
	public void OnEnable () {
	   iTween.ScaleTo (this.transform.gameObject, iTween.Hash("scale", new Vector3(.25f, .25f, .25f), "time", 2f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "delAfterAnimation", "oncompletetarget", this.transform.gameObject));
    }
    
	private void delAfterAnimation()
	{
       
       this.transform.localScale = new Vector3(0f, 0f, 0f);
       this.transform.gameObject.SetActive(false);
       
    }
}
