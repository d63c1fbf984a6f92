using UnityEngine;

/// <summary>
/// A button with a collider: the pointer going down on it raises TouchDown_Click_Event with the
/// button's own object.
/// </summary>
public class DialogButton : MonoBehaviour {

	public event System.Action<GameObject> TouchDown_Click_Event;

	void OnMouseDown () {
		if (TouchDown_Click_Event != null) {
			TouchDown_Click_Event (gameObject);
		}
	}
}
