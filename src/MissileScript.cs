using UnityEngine;

/// <summary>
/// A missile flying to its target. On arrival it hits for hitPower: the player when shot by an
/// enemy, else the enemy whose collider it strikes; then it is destroyed. With no target it flies
/// straight on and is destroyed after lifeTime.
/// </summary>
public class MissileScript : MonoBehaviour {

	public bool shotByEnemy;
	public JoyStickFPSController joyStickFpsController;
	public GameObject target;
	public int hitPower;
	public float speed = 100;
	public float lifeTime = 5;
	private RaycastHit hit;

	void Start () {
		Invoke ("selfDestroy", lifeTime);
	}

	void Update () {
		float step = speed * Time.deltaTime;
		if (!target) {
			transform.Translate (Vector3.forward * step);
			return;
		}
		Vector3 toTarget = target.transform.position - transform.position;
		if (shotByEnemy && toTarget.magnitude <= step) {
			joyStickFpsController.updatePlayerHealth (hitPower);
			Destroy (gameObject);
		} else if (!shotByEnemy && Physics.Raycast (transform.position, toTarget, out hit, step) && hit.collider.gameObject == target) {
			joyStickFpsController.enemyManager.updateEnemyHealth (hitPower, hit);
			Destroy (gameObject);
		} else {
			transform.LookAt (target.transform);
			transform.position = Vector3.MoveTowards (transform.position, target.transform.position, step);
		}
	}

	void selfDestroy () {
		Destroy (gameObject);
	}
}
