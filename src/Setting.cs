using UnityEngine;
using UnityEngine.UI;
public class Setting : MonoBehaviour
{
	[SerializeField]
	private Slider sfx;
	[SerializeField]
	private Slider music;

	public void Start() {
		music.value = PlayerPrefs.GetFloat("VolumeLevel");
		sfx.value = PlayerPrefs.GetFloat("Sfx");
	}

	// Update is called once per frame
	void Update () {
	}
	
    /// <summary>
		/// Sets the volume from the sfx slider and saves it as Sfx.
		/// </summary>
	public void sfxHandler(){		
		AudioListener.volume = sfx.value;
		PlayerPrefs.SetFloat("Sfx",sfx.value);		
	}

	public void musicHandler(){
		AudioListener.volume = music.value;
		PlayerPrefs.SetFloat("VolumeLevel",music.value);
	}
	
}
