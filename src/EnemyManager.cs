using UnityEngine;

/// <summary>
/// Parent of the level's enemies, paratroopers included. Takes health from the enemy a shot hits
/// and tells when every enemy is down.
/// </summary>
public class EnemyManager : MonoBehaviour {

	public JoyStickFPSController joyStickFpsController;

	public void updateEnemyHealth (int hitPower, RaycastHit hit) {
		// The collider may be a child of the enemy, such as a parachute.
		Transform owner = hit.collider.transform;
		while (owner != null && owner.GetComponent<Enemy> () == null) {
			owner = owner.parent;
		}
		if (owner == null) {
			return;
		}
		Enemy enemy = owner.GetComponent<Enemy> ();
		enemy.health -= hitPower;
		if (enemy.health <= 0) {
			enemy.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Counts by health, so paratroopers that have not dropped yet are still to be killed.
	/// </summary>
	public bool checkIfLevelComplete () {
		for (int i = 0; i < transform.childCount; i++) {
			Enemy enemy = transform.GetChild (i).GetComponent<Enemy> ();
			if (enemy != null && enemy.health > 0) {
				return false;
			}
		}
		return true;
	}
}
