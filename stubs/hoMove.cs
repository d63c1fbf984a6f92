// Stand-in for the hoMove path mover: StartMove moves the object from its first waypoint along
// the others at speed (scaled time) and raises reachEnd at the last one; Stop halts it.
using System;
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Vector3[] waypoints;
	public float speed = 5;
	public event Action reachEnd;

	bool moving;
	int next;

	public void StartMove()
	{
		transform.position = waypoints[0];
		next = 1;
		moving = true;
	}

	public void Stop() { moving = false; }

	void Update()
	{
		if (!moving) return;
		if (next < waypoints.Length) transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
		if (next < waypoints.Length && transform.position != waypoints[next]) return;
		if (++next < waypoints.Length) return;
		moving = false;
		if (reachEnd != null) reachEnd();
	}
}
