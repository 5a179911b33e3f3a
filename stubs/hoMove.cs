// Stands in for the hoMove waypoint-mover package, which no registry serves: a small working
// replacement written from the calls of the game's scripts, not the package.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public Transform[] waypoints;
	public float speed = 10f;
	private bool paused;
	private int next;

	// Moves towards the next waypoint at speed, facing it, while enabled and not paused.
	void Update () {
		if (paused || next >= waypoints.Length)
			return;
		Transform point = waypoints [next];
		transform.LookAt (point);
		transform.position = Vector3.MoveTowards (transform.position, point.position, speed * Time.deltaTime);
		if (transform.position.Equals (point.position))
			next++;
	}
	public void Pause () {
		paused = true;
	}
	public void ChangeSpeed (float value) {
		speed = value;
	}
}
