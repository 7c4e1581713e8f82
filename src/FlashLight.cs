using UnityEngine;

[RequireComponent (typeof(Light))]
public class FlashLight : MonoBehaviour {
	
	public float LightMult = 2;	

	// Update is called once per frame
	void Update () {
		if(!GetComponent<Light>()){ return; }
		// Intensity drops by LightMult per second. At 2, an intensity of 4 fades out in two
		// seconds.
		GetComponent<Light>().intensity -= LightMult * Time.deltaTime;
	}
}
