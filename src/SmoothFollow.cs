using UnityEngine;
using System.Collections;

/// <summary>
/// Follow camera on the MainCamera object. Each frame it sits behind and above its target and
/// looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	public void SetTarget(Transform t) {
		target = t;
	}
	void LateUpdate () {
		if (target == null)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt (target);
	}
}
