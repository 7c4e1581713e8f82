using UnityEngine;

public class CamControll : MonoBehaviour {

	public int currentCamera = 0;
	public Camera[] allCam;
}
