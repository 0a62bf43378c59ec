using UnityEngine;

/// <summary>
/// Follow camera: glides from where the scene puts it to its place behind and above target, looking
/// at it, and keeps following. ready turns true once it has arrived; skiper puts it there at once.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 2f;
	public bool ready;
	public bool skiper;

	void LateUpdate () {
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = skiper ? wanted : Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		if (Vector3.Distance(transform.position, wanted) < 0.1f) {
			ready = true;
		}
		transform.LookAt(target.position);
	}
}
