/*
 * Builds the level-select grid. Start locks every button under btnContainer and unlocks those from
 * index 0 up to the progress value stored for the car in the "car" preference. It then numbers the
 * buttons and shows a page of ten through levelBttn. Horizontal swipes in Update, or left_bttn and
 * right_bttn, switch LevelNumber between 0 and 10, which changes the visible ten. levelLoad reads
 * the level from the selected button's name and stores it as CurrentLevel. It then has the
 * MainMenuBttn_Click on the parent's first child show the loading panel, and loads scene Level1
 * three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	int LevelNumber = 0;
	public float smooth = 0;
    public Sprite[] ExtraTexture;

    public static int LevelCompleted = 0;  // Check Level Completed

    public Image btnContainer;

    private AsyncOperation async;

    // Use this for initialization
    void Start () {
        LevelNumber = 0;
        // Reads the car chosen by CarSelection.Drive_bttn. MainMenuBttn_Click sets it to 1 on
        // first run.
        carNumber = PlayerPrefs.GetInt("car");
        int j = 0;

        // below code it for disble all level for car selection

        for (int i = 1; i < btnContainer.transform.childCount; i++)
        {
            // Index 0 is skipped here. The unlock loops below start at 0 and run at least once
            // when the stored value is 0 or more, so the first level is enabled.
            btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = false;
        }
       
        if (carNumber == 1)  // Car 1
        {
            // The loop is inclusive, so a stored value of 2 enables buttons 0, 1 and 2. On a fresh
            // profile the key reads as 0, which unlocks only the first level.
            for (int i = 0; i <= PlayerPrefs.GetInt("Car1Level"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
        else if (carNumber == 2)    // Car 2
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("Car2Level"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
        else if (carNumber == 3)     // Car 3
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("Car3Level"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            // Any other car value falls back to the shared "LevelCompleted" key.
            for (int i = 0; i <= PlayerPrefs.GetInt("LevelCompleted"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }

        for(int i = 0; i < btnContainer.gameObject.transform.childCount;i++)
        {
            if(j==4){
                j = 0;
            }
            else{
                j++;
            }
            // Labels each button's first child Text with its 1-based position, so the button at
            // index 0 shows "1".
            btnContainer.gameObject.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();

        }  

        if(PlayerPrefs.GetInt("soundOnOff")==0){
            if(AudioListener.pause){
                AudioListener.pause = false;
            }
        }

        // Shows the first page, because LevelNumber was reset to 0 above.
        levelBttn(0);
	}

    /// <summary>
    /// Hides every button, then activates the ten starting at LevelNumber. For example, LevelNumber
    /// 10 shows children 10 to 19, so the container needs at least LevelNumber + 10 children.
    /// </summary>
    void levelBttn(int level = 0){
        for(int i=0;i<btnContainer.gameObject.transform.childCount;i++)
        {
            btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = LevelNumber; i < LevelNumber+ 10; i++)
        {
            btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// An instance field separate from the static CarSelection.carNumber. It is filled from
    /// PlayerPrefs in Start.
    /// </summary>
    int carNumber;


	void Update () {
      //swip//
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked.
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;

                case TouchPhase.Ended:
                    // Only the x difference counts, taken as an absolute distance in pixels.
                    float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;

                    if (swipeDistHorizontal > minSwipeDistX)
                    {
                        // A rightward swipe goes back a page and a leftward one goes forward. A
                        // touch from x 500 to x 200 gives distance 300; if that exceeds
                        // minSwipeDistX, the sign is negative and LevelNumber moves from 0 to 10.
                        float swipeValue = Mathf.Sign(touch.position.x - startPos.x);

                        if (swipeValue > 0)
                        {
                            if (LevelNumber > 0)
                            {
                                LevelNumber -= 10;
                                levelBttn(1);
                                Debug.Log("left_bttn");
                            }
                        }
                        else if (swipeValue < 0)
                        {
                            if (LevelNumber < 10)
                            {
                                LevelNumber += 10;
                                levelBttn(2);
                                Debug.Log("right_bttn");
                            }
                        }
                            
                    }
                    break;

            }


        }


	}
    public float minSwipeDistY;
    public float minSwipeDistX;
    private Vector2 startPos;


    public void levelLoad(BaseEventData eventData)
    {

        // With nothing selected, no level is stored and no scene loads.
        if (eventData.selectedObject == null)
        {
            return;
        }
        else
        {
            string levelName = eventData.selectedObject.name; // check which object is selected and store it's name in levelName

            // The name must start with a number followed by an underscore, so "7_Level" stores 7.
            // A first part that isn't an integer makes int.Parse throw a FormatException.
            string[] splits = levelName.Split('_'); // Split Level Name
            int level = int.Parse(splits[0]); // Convert String in Int
            PlayerPrefs.SetInt("CurrentLevel", level); // store the selected level under CurrentLevel

            // This needs the parent's first child to carry MainMenuBttn_Click.
            transform.parent.GetChild(0).transform.GetComponent<MainMenuBttn_Click>().loadingPanel();
            StartCoroutine (waitForPanelOff());
        }
    }

	IEnumerator waitForPanelOff(){
		// Three seconds is longer than the one-second delay loadingPanel gives the loading
		// screen's animation. The scene is always Level1; the chosen level reaches it only through
		// CurrentLevel.
		yield return new WaitForSeconds (3f);
		SceneManager.LoadScene("Level1");
	}



	void changeStat(){
	}

	/// <summary>
	/// Same paging rule as the swipe: only pages 0 and 10 are reachable.
	/// </summary>
	public void left_bttn(){
		if (LevelNumber > 0) {
			LevelNumber-=10;
			levelBttn(1);
			Debug.Log ("left_bttn");
		}
	}

	public void right_bttn(){
		if (LevelNumber < 10) {
			LevelNumber+=10;
			levelBttn(2);
			Debug.Log ("right_bttn");
		}
	}

	public  void LevelSelection_Back(){
        Debug.Log("Load Velect Selection Screen");
	}


	/// <summary>
	/// Reruns Start, which resets the page to 0 and reapplies unlocks for the car now in "car".
	/// MainMenuBttn_Click calls it from vehiclePlay and resetGame.
	/// </summary>
	public  void ResetGame( ){
        Start();
	}


}
