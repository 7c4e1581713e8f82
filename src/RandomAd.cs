/*
 * Shows a random sprite from AdList on this object's Image. The static AdLoaded flag controls
 * loading, so setting it false makes the next frame pick a new ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomAd : MonoBehaviour {

	public Sprite[] AdList;
	public static int AdNumber;
	public static bool AdLoaded;
	int randomNumber;

	int nextValue;
	bool newValue;
	// Use this for initialization
	void Start () {
		AdLoaded = false;

	}
	
	// Update is called once per frame
	void Update () {
		if (!AdLoaded) {
			loadAd ();
		}
		
	}

	void loadAd(){
		
		AdNumber = Random.Range (0, AdList.Length);
		this.gameObject.GetComponent<Image> ().overrideSprite = AdList [AdNumber];
		AdLoaded = true;
	}
}
