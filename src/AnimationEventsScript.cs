using UnityEngine;

/// <summary>
/// Receives the progress bar's animation events; the "ShowProgress" animation calls
/// progressBarFinished at its end.
/// </summary>
public class AnimationEventsScript : MonoBehaviour {

	public event System.Action<GameObject> progressBarFinished_Event;

	public void progressBarFinished () {
		if (progressBarFinished_Event != null) {
			progressBarFinished_Event (gameObject);
		}
	}
}
