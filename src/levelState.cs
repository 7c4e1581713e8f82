/*
 * Sets up the result and pause panel for a given state index: it picks the title and shows that
 * state's four buttons in fixed slots. GamePlay calls it with 0 for a win, 1 for a completed
 * level, 2 for a failed level, 3 for time over and 4 for pause, matching the order of TittleName
 * and levelStateButtonList.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelState : MonoBehaviour {
    public GamePlay gameplay;
    [SerializeField]
    Text tittleText, score;
    public GameObject[] buttonList, buttonPostion;
    public Transform[] parents;
    string[] TittleName = { "GAME WIN", "LEVEL COMPLETED", "LEVEL FAILED", "TIME OVER", "PAUSE" }; //0, 1, 2, 3, 4
    /// <summary>
    /// Each row lists button indices for one state; pause alone uses button 5 and a completed level
    /// alone uses button 3.
    /// </summary>
    int[][] levelStateButtonList = new int[][] {
                                        new int[] {4, 0, 1, 2 }, //gameWin
                                         new int[] {4, 0, 1, 3 }, //LvlComp
                                          new int[] {4, 0, 1, 2 }, //Lf
                                           new int[] {4, 0, 1, 2 }, //Time
                                           new int[] {5, 0, 1, 2 }, //Pause

    };
    void Start () {
        

    }


    /// <summary>
    /// Every button is hidden first. Then, for state j, the first two listed buttons go under
    /// parents[0] and the rest under parents[1], and the button at position i moves to
    /// buttonPostion[i].
    /// </summary>
    public void updateLevelState(int j = 0)
    {

        tittleText.text = TittleName[j];
        for (int i = 0; i < buttonList.Length; i++)
        {
               buttonList[i].SetActive(false);
        }

        for (int i = 0; i < levelStateButtonList[j].Length; i++) {
            if (i < 2)
            {
                buttonList[levelStateButtonList[j][i]].transform.parent = parents[0];
            }
            else
            {
                buttonList[levelStateButtonList[j][i]].transform.parent = parents[1];
            }
            buttonList[levelStateButtonList[j][i]].SetActive(true);
            buttonList[levelStateButtonList[j][i]].transform.position = buttonPostion[i].transform.position;
        }
        transform.GetComponent<AnimationControl>()._animator();
    }

}
