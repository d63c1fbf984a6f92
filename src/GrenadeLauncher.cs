using UnityEngine;

/// <summary>
/// The anti-aircraft launcher's firing look: its flash shows for a moment on each firing.
/// </summary>
public class GrenadeLauncher : MonoBehaviour {

	public GameObject fireFlash;
	public float flashTime = 0.3f;

	public void FireGrenade () {
		fireFlash.SetActive (true);
		Invoke ("hideFlash", flashTime);
	}

	void hideFlash () {
		fireFlash.SetActive (false);
	}
}
