using UnityEngine;

/// <summary>
/// A troop, car, tank, helicopter, plane or paratrooper. While shooting is allowed and it is
/// alive it fires a missile at the player every fireInterval seconds.
/// </summary>
public class Enemy : MonoBehaviour {

	public int health = 300;
	public bool shootingNotAllowed;
	public GameObject missile;
	public int hitPower = 20;
	public float fireInterval = 3;

	void Start () {
		Invoke ("fireMissile", fireInterval);
	}

	void fireMissile () {
		if (health <= 0) {
			return;
		}
		if (!shootingNotAllowed && gameObject.activeInHierarchy) {
			JoyStickFPSController player = transform.parent.GetComponent<EnemyManager> ().joyStickFpsController;
			GameObject shot = Instantiate (missile);
			shot.transform.position = transform.position;
			MissileScript missileScript = shot.GetComponent<MissileScript> ();
			missileScript.shotByEnemy = true;
			missileScript.joyStickFpsController = player;
			missileScript.target = player.gameObject;
			missileScript.hitPower = hitPower;
		}
		Invoke ("fireMissile", fireInterval);
	}
}
