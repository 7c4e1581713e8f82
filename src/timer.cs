/*
 * While GamePlay.GameStart is set, counts the static timeLeft up or down each frame according to
 * the GamePlay time type, and calls getMoreTimePanel on each frame it is at or below zero. The
 * attached Text shows timeLeft rounded down to whole seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour {

	private string timedis;
	private float sec;
	private int min;
	private int hou;

	public bool startime = true;
	public float _timer;

	public static float timeLeft;
	public static float currentLevel;

	GamePlay gamePlay;
	// Use this for initialization

	Text Timer;
	void Start () {
		sec = 0;
		min = 0;
		hou = 0;
		startime = true;
		gamePlay = (GamePlay)FindObjectOfType (typeof(GamePlay));
		Timer = this.gameObject.GetComponent<Text> ();

	}

	// Update is called once per frame
	void Update () {
		if (GamePlay.GameStart) {
			if (gamePlay.timeType == GamePlay.TimeType.timeIncrease) {
                timeLeft += Time.deltaTime;
			} else {
                timeLeft -= Time.deltaTime;
			}

			if (timeLeft <= 0) {
				gamePlay.getMoreTimePanel ();
			}

		}

		if (startime) {

			sec -= Time.deltaTime;
			if (Mathf.Floor (sec) >= 60) {
				sec = 0;
				min = min + 1;
			}

			if (min >= 60) {
				min = 0;
				hou = hou + 1;
			}
			timedis =  Mathf.Floor (timeLeft) .ToString ();
			Timer.text = timedis;
			// Lets wider numbers spill past the text box instead of wrapping.
			Timer.horizontalOverflow = HorizontalWrapMode.Overflow;
		}
	}
}
