using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public float health = 1;
	// The bay's gun: a GameObject with a WeaponLauncher.
	public GameObject gun;
}
