using UnityEngine;

/// <summary>
/// Moves its object along the track's nodes: toward the current node at speed, turning at
/// turnSpeed, then on to the next node. Speed 0 holds it.
/// </summary>
public class Way_Points : MonoBehaviour {

	public Transform[] nodes;
	public int currentNodeIndex;
	public float speed;
	public float turnSpeed;

	void Update () {
		if (speed == 0 || currentNodeIndex >= nodes.Length) {
			return;
		}
		Vector3 target = nodes [currentNodeIndex].position;
		Vector3 direction = target - transform.position;
		if (direction.sqrMagnitude > 0) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), turnSpeed * Time.deltaTime);
		}
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (transform.position == target) {
			currentNodeIndex++;
		}
	}
}
