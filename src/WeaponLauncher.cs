using UnityEngine;

public class WeaponLauncher : MonoBehaviour {

	public GameObject Missile;
	public float FireRate = 0.1f;

	private float nextFireTime = 0;

	// Instantiates the missile at the launcher, at most once every FireRate seconds.
	public void Shoot () {
		if (Time.time >= nextFireTime) {
			nextFireTime = Time.time + FireRate;
			Instantiate (Missile, transform.position, transform.rotation);
		}
	}
}
