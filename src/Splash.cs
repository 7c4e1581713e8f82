/*
 * Waits 3.5 seconds in a coroutine started from Start, then loads the scene named MainMenu.
 */
using UnityEngine;
using System.Collections;
public class Splash : MonoBehaviour {
	// Use this for initialization
	void Start () {
        StartCoroutine(Wait());
		
	
	}
	
	IEnumerator Wait(){
		yield return new WaitForSeconds(3.5f);
		Application.LoadLevel("MainMenu");
	}
}
