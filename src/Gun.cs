using UnityEngine;

/// <summary>
/// One gun under GunsManager. While firing, each shot goes through JoyStickFPSController.shoot,
/// then isBulletShot holds the next shot for the gun's interval.
/// </summary>
public class Gun : MonoBehaviour {

	public bool isScoped;
	public float scopePower;
	public float power = 50;
	public Transform muzzlePosition;
	public bool isBulletShot;
	public float interval = 0.1f;
	public AudioClip shotSound;
	bool isFiring;

	public AudioClip getAudioClip () {
		return shotSound;
	}

	public void fire () {
		isFiring = true;
	}

	public void stopFire () {
		isFiring = false;
	}

	void Update () {
		if (isFiring && !isBulletShot) {
			transform.parent.GetComponent<GunsManager> ().joyStickFpsController.shoot ();
			isBulletShot = true;
			Invoke ("bulletReady", interval);
		}
	}

	void bulletReady () {
		isBulletShot = false;
	}
}
