using UnityEngine;

/// <summary>
/// Holds the shared top-edge flag true while a Player-tagged collider overlaps. Any true edge flag
/// blocks parking.
/// </summary>
public class Parking_Top : MonoBehaviour {

		/*--------------------perfect Zone Code-----------*/
		public  void OnTriggerEnter(Collider ParkingArea)
		{
			if (ParkingArea.gameObject.tag == "Player") {

            ParkingTrigger.Isouter_topCollider = true;
			}
		}

		public  void OnTriggerExit(Collider ParkingArea)
		{
			if (ParkingArea.gameObject.tag == "Player") {

            ParkingTrigger.Isouter_topCollider = false;
			}
		}
		/*------------------------------------------------------------*/
}
