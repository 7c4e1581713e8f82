using UnityEngine;

public class DeadTime : MonoBehaviour {

	public float LifeTime = 3f;
	
	// Use this for initialization
	void Start () {
		// The object is destroyed LifeTime seconds after Start, three by default.
		Destroy (gameObject, LifeTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
