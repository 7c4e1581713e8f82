using UnityEngine;

public class Flying_Camera : MonoBehaviour {

	public float smooth = 2f;

	private Transform mount;

	public void setMount (Transform newMount) {
		mount = newMount;
	}

	// Eases toward the mount's position and rotation each frame.
	void Update () {
		if (mount) {
			transform.position = Vector3.Lerp (transform.position, mount.position, Time.deltaTime * smooth);
			transform.rotation = Quaternion.Lerp (transform.rotation, mount.rotation, Time.deltaTime * smooth);
		}
	}
}
