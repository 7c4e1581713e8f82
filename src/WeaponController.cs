using UnityEngine;

public class WeaponController : MonoBehaviour {

	public WeaponLauncher[] WeaponLists;
	public bool ShowCrosshair = true;

	private int currentWeapon = 0;

	public void LaunchWeapon (int index) {
		currentWeapon = index;
		LaunchWeapon ();
	}

	public void LaunchWeapon () {
		WeaponLists [currentWeapon].Shoot ();
	}
}
