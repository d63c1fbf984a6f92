using UnityEngine;

/// <summary>
/// The gatling's firing look: the muzzle flash shows and the barrel spins while it fires.
/// </summary>
public class simpleFireGatling : MonoBehaviour {

	public GameObject muzzleFlash;
	public Transform barrel;
	public float spinSpeed = 720;
	bool isFiring;

	public void fireGuardian () {
		isFiring = true;
		muzzleFlash.SetActive (true);
	}

	public void stopFiringGuardian () {
		isFiring = false;
		muzzleFlash.SetActive (false);
	}

	void Update () {
		if (isFiring) {
			barrel.Rotate (0, 0, spinSpeed * Time.deltaTime);
		}
	}
}
