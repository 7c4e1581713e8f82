/*
 * Keeps ParkingTrigger.Isouter_RightCollider true while an object tagged Player overlaps this
 * trigger, which blocks a parked result, and clears it when such an object leaves.
 */
using UnityEngine;

public class Parking_Right : MonoBehaviour {

	/*--------------------perfect Zone Code-----------*/
	public  void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {

            ParkingTrigger.Isouter_RightCollider = true;
		}
	}

	public  void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {

            ParkingTrigger.Isouter_RightCollider = false;
		}
	}
	/*------------------------------------------------------------*/
}
