using UnityEngine;

/// <summary>
/// Holds the shared right-edge flag true while a Player-tagged collider overlaps. Any true edge
/// flag blocks parking.
/// </summary>
public class Parking_Right : MonoBehaviour {

	/*--------------------perfect Zone Code-----------*/
	public  void OnTriggerEnter(Collider ParkingArea)
	{
		if (ParkingArea.gameObject.tag == "Player") {

            ParkingTrigger.Isouter_RightCollider = true;
		}
	}

	public  void OnTriggerExit(Collider ParkingArea)
	{
		if (ParkingArea.gameObject.tag == "Player") {

            ParkingTrigger.Isouter_RightCollider = false;
		}
	}
	/*------------------------------------------------------------*/
}
