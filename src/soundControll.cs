using UnityEngine;

public class soundControll : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Toggles the global pause only when soundOnOff is 0. sound_ can only unpause.
	/// </summary>
	public void muteSound(){
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
			AudioListener.pause = !AudioListener.pause;
		}
	}

	public void sound_(){
		if (PlayerPrefs.GetInt ("soundOnOff") == 0 && AudioListener.pause) {
			AudioListener.pause = false;
		}
	}

    public void levelAudioSound()
    {
    }
}
