using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 15.9f;
	public float height = 8.02f;
	public float yRotation;
	public float damping = 3;

	public void SetTarget (Transform t) {
		target = t;
	}

	// Moves smoothly to the point distance behind and height above the target, turned yRotation degrees about it, and faces the target
	void LateUpdate () {
		if (target == null)
			return;
		Vector3 wanted = target.position + target.rotation * Quaternion.Euler (0, yRotation, 0) * new Vector3 (0, height, -distance);
		transform.position = Vector3.Lerp (transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt (target);
	}
}
