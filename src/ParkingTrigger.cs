/*
 * Detects when the player car comes to rest fully inside a parking bay and then plays a completion
 * sequence. The Parking_Top, Parking_Buttom, Parking_Left and Parking_Right triggers set the four
 * static edge flags. The car counts as parked only when this inner trigger holds it, no edge
 * trigger touches it, it has nearly stopped, and a forward ray hits the object named
 * ParkedoutTopTrigger. The static parked flag keeps the coroutine from starting twice.
 */
using UnityEngine;
using System.Collections;

public class ParkingTrigger : MonoBehaviour {


    public static bool Isouter_topCollider;
    public static bool Isouter_ButtomCollider;
    public static bool Isouter_LeftCollider;
	public static bool Isouter_RightCollider;
	public bool IsinnerCollider;
	public static GameObject PlayerCar;
	public static bool parked;

	bool vehicleStoped;
	bool vehicleStoped2;

	Transform bg;
	GamePlay parking;

	// Use this for initialization
	void Start () {
		IsinnerCollider = false; 
		Isouter_topCollider = false;
		Isouter_ButtomCollider = false;
		Isouter_LeftCollider = false;
		Isouter_RightCollider = false;
		parking = (GamePlay)FindObjectOfType (typeof(GamePlay));
		parked = false;
		// bg is the first child of the parent object, and its material colour shows the state of
		// the bay.
		bg = transform.parent.gameObject.transform.GetChild (0).transform;
	}

	// Update is called once per frame
	void Update () {
		
		if (IsinnerCollider && !Isouter_topCollider && !Isouter_ButtomCollider && !Isouter_LeftCollider && !Isouter_RightCollider) {

			// PlayerCar must be set and must carry a Rigidbody before the inner trigger is
			// entered, because it is used here without a check.
			if (PlayerCar.GetComponent<Rigidbody> ().velocity.magnitude < 0.01f) {

				Vector3 forwardDir = PlayerCar.transform.TransformDirection (Vector3.forward);
				RaycastHit hitinfo;

				Debug.Log (Physics.Raycast (PlayerCar.transform.position,forwardDir, out hitinfo,20f));

				if (Physics.Raycast (PlayerCar.transform.position,forwardDir, out hitinfo,20f)) {
					Debug.Log (hitinfo.collider.gameObject.name);
					if (hitinfo.collider.gameObject.name == "ParkedoutTopTrigger") {

						Debug.Log (parked);

						if(!parked){
							Debug.Log ("Parked");
							parked = true;
							StartCoroutine (levelComplete ());
						}
					}
				}
			}
				
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			
			IsinnerCollider = true;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {

			IsinnerCollider = false;

			bg.GetComponent<Renderer> ().material.color = Color.yellow;
			Debug.Log ("carExit");

		}
	}

	IEnumerator levelComplete(){

		bg.GetComponent<Renderer> ().material.color = new Color32 (102,255,255,255);

		yield return new WaitForSeconds (1);

		bg.GetComponent<Renderer> ().material.color = new Color32 (255,255,51,255);

		yield return new WaitForSeconds (1);

		bg.GetComponent<Renderer> ().material.color = new Color32 (51,255,51,255);

		transform.GetComponentInParent<bl_MiniMapItem>().DestroyItem(true);

		yield return new WaitForSeconds (1);

		// If play stopped during the three seconds, the bay stays active and parked stays true.
		if (!GamePlay.GameStart) {
			yield break;
		} else {

			parking.enemyDown ();
			parked = false;
			transform.parent.gameObject.SetActive (false);

		}
	}
}
