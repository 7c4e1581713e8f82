/*
 * Runs one level of a vehicle combat game: it spawns the chosen car and a chain of enemies along a
 * level path, runs a countdown, then drives the HUD, shooting, health, timer, rewarded-ad revives
 * and the end-of-level result. Initialize calls loadCar and then loadGameAssets, because the asset
 * step and later lookups need CarNumber, currentlevel and parkingArea, which loadCar fills in.
 * Enemies sit in parkingArea and are switched on one at a time. Each enemyDown advances the arrow,
 * the minimap and the HUD to the next enemy until none are left. Panels are switched only through
 * SetActiveItem, and lastUi records which panel set was shown last. Static fields carry state
 * across scripts and scene reloads, so Start resets them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class GamePlay : MonoBehaviour
{
    #region variables

    /// <summary>
    /// Panels indexed by number: 0 is the result and pause panel that holds LevelState, 2 is the
    /// countdown, 6 offers a revive and 7 offers extra time; 1, 3 and 8 together form the in-play
    /// HUD.
    /// </summary>
    public GameObject[] UI = new GameObject[0];
    public GameObject[] Players = new GameObject[0];
    public GameObject[] tut = new GameObject[0];
    public GameObject[] levelProps = new GameObject[0];
    public Canvas MainCanvas;
    public GameObject arrow;
    public GameObject shadow;
    public GameObject Force;
    public GameObject EnemyContainer;
    public GameObject levelPropsPostion;
    public GameObject healthSlider;
    public GameObject coinAnimation;
    public enum TimeType { timeIncrease, timeDecrease }
    public TimeType timeType = TimeType.timeDecrease;
    [HideInInspector]
    public GameObject PlayerVehicle;
    Image CollisionSprite;
    Text PText, fps, parking_txt, Coin_txt, Distance_Text;
    /// <summary>
    /// Static, so it survives scene reloads; Start clears it before each level.
    /// </summary>
    public static bool GameStart = false;
    bool sceneLoaded = false;
    /// <summary>
    /// Enemies still alive in the level; the arrow index in Update and the HUD "P" counter are
    /// derived from it.
    /// </summary>
    public static int ParkingAreaLeft = 0;
    public static GameObject parkingBG;
    GameObject[] parkingArea;
    GameObject player;
    /// <summary>
    /// Per-level upper bound, indexed by currentlevel - 1, on the marker index that _RandomNumber
    /// may pick.
    /// </summary>
    int[] playerPostion = { 0, 21, 3, 8, 9, 4, 1, 14, 13, 16, 17, 8, 15, 11, 15, 16, 17, 13, 12, 1 };
    [HideInInspector]
    public int life = 0, CarNumber = 0, currentlevel = 0;
    int totalParking = 0, totalParked = 0, levelname = 0, lastUi = 0, totalCoin = 0, levelscore = 0, postionNumber = 0,
        randomNumber, parkingAreaAdded, nextValue;
    [HideInInspector]
    public GameObject lastPostionObject;
    [HideInInspector]
    public Vector3 newPostion, newRotaion;
    /// <summary>
    /// newvalue holds the marker indices picked by _RandomNumber; loadCar fills it with 100, which
    /// marks a slot as still free.
    /// </summary>
    int[] tempObj, newvalue, oldValue = new int[0];
    bool newValue = false;
    bool playerPlaced = false, Attack = false;
    soundControll soundhandler;
    public GameObject _EnemyPosition;
    public GameObject[] Enemy_;
    TrollyManagement trollyData;
    GameObject carload;
    public bl_MiniMap miniMap;
    public static int levelDone = 0;
    public static bool trollyAttached = false;
    public GameObject MiniMap, miniMapButton;
    WeaponController weaponController;
    /// <summary>
    /// Time.time at which the next shot is allowed; Update moves it forward by the fire rate after
    /// each shot.
    /// </summary>
    float waitTime = 1f;
    /// <summary>
    /// Seconds between shots for cars 1, 2 and 3, indexed by CarNumber - 1.
    /// </summary>
    float[] fireRate = {0.3f, 0.2f, 0.1f };
    AD Ad;
    #endregion

    #region UnityEvents
    /// <summary>
    /// The statics and Time.timeScale are reset here because a previous level may have left the
    /// game paused or ended.
    /// </summary>
    void Start()
    {
        Ad = (AD)GetComponent(typeof(AD));
        GameStart = false;
        Time.timeScale = 1.0f;
        sceneLoaded = false;
        levelDone = 0;

        StartCoroutine(Initialize());
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        soundhandler = transform.GetComponent<soundControll>();
        soundhandler.sound_();
        // Lets the first shot fire at once after the level starts.
        waitTime = Time.time;
    }
    void Update()
    {
        // Attack stays true while the fire button is held (fireInTheHole / releaseGun), so this
        // fires repeatedly; for car 2 that is one shot every 0.2 s.
        if (Attack && waitTime <= Time.time && GameStart)
        {
            waitTime = Time.time + fireRate[CarNumber - 1];
            weaponController.LaunchWeapon();
        }
        if (GameStart)
        {
            if (parkingArea.Length > 0 && sceneLoaded)
            {
                // totalParking - ParkingAreaLeft equals the number of enemies already destroyed,
                // so with 3 enemies the arrow targets index 0, then 1, then 2; the check skips a
                // missing target.
                if (parkingArea[totalParking - ParkingAreaLeft])
                {
                    arrow.transform.LookAt(parkingArea[totalParking - ParkingAreaLeft].transform);
                }

                // In camera 1 the first weapon takes the camera's rotation, so shots follow the
                // view.
                if (GetComponent<CamControll>().currentCamera == 1)
                {
                    PlayerVehicle.GetComponent<WeaponController>().WeaponLists[0].transform.rotation = GetComponent<CamControll>().allCam[1].transform.rotation;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (sceneLoaded && GameStart)
            {
                // Escape does nothing while lastUi is 11 or 12.
                if(lastUi == 11 || lastUi == 12)
                {
                    return;
                }
                RandomAd.AdLoaded = false;

                // UI[0] is the pause panel, so Escape toggles between Pause and Resume.
                if (!UI[0].activeSelf)
                {
                    Pause();
                }
                else
                {
                    Time.timeScale = 1.0f;
                    Resume();
                }
            }
        }


    }
    /// <summary>
    /// Order matters: loadCar fills parkingArea and CarNumber before loadGameAssets reads them. The
    /// car's controller, audio and input components are enabled only after a short delay, and the
    /// rigidbody stays kinematic until the "2", "1", "GO!" countdown has finished.
    /// </summary>
    IEnumerator Initialize()
    {
        trollyData = GetComponent<TrollyManagement>();
        loadCar();
        loadGameAssets();
        tempObj = new int[] { 2 };
        SetActiveItem(tempObj);
        lastUi = 2;
        arrowDistance(0);
        yield return new WaitForSeconds(.1f);
        weaponController = PlayerVehicle.GetComponent<WeaponController>();
        // The components are looked up by type name string and then enabled.
        MonoBehaviour carController = PlayerVehicle.GetComponent("CarController") as MonoBehaviour;
        MonoBehaviour carAudio = PlayerVehicle.GetComponent("CarAudio") as MonoBehaviour;
        MonoBehaviour carUserControl = PlayerVehicle.GetComponent("CarUserControl") as MonoBehaviour;
        carController.enabled = true;
        carAudio.enabled = true;
        carUserControl.enabled = true;
        AudioListener.volume = PlayerPrefs.GetFloat("VolumeLevel");
        transform.GetComponent<AudioSource>().enabled = true;
        yield return new WaitForSeconds(1f);
        int uicheck = PlayerPrefs.GetInt("UIcheck");
        // parkingArea has one slot per path point, but the first point holds the player and not an
        // enemy, so the enemy count is Length - 1.
        totalParking = parkingArea.Length - 1;
        ParkingAreaLeft = totalParking;
        UI[2].transform.GetChild(0).GetComponent<Text>().text = "2";
        yield return new WaitForSeconds(1f);
        UI[2].transform.GetChild(0).GetComponent<Text>().text = "1";
        yield return new WaitForSeconds(1f);
        UI[2].transform.GetChild(0).GetComponent<Text>().text = "GO!";
        yield return new WaitForSeconds(1f);
      
        GameStart = true;
        updateStatus();

        miniMap.enabled = true;
        // Only the first enemy is active; enemyDown switches on each later one.
        parkingArea[0].SetActive(true);
        parkingArea[0].GetComponent<bl_MiniMapItem>().enabled = true;

        // The tutorial appears on level 1 while the stored count is at most 5; hideTutorial raises
        // that count each time, so the tutorial stops after its sixth dismissal.
        if (currentlevel == 1 && uicheck <= 5)
        {
            tempObj = new int[] { 1, 3, 5, 8 };
            SetActiveItem(tempObj);
            tutorial();
            lastUi = 3;
        }
        else
        {
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 8;
        }

        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = false;
        sceneLoaded = true;
        Ad.RequestInterstitial();
    }
    #endregion

    /// <summary>
    /// Clamps life to 0..100 before showing it, so any overflow from a reward is cut here; coins
    /// are read back from PlayerPrefs and not from totalCoin.
    /// </summary>
    public void updateStatus()
    {
        Coin_txt.text = PlayerPrefs.GetInt("Coin").ToString();
        life = Mathf.Clamp(life, 0, 100);
        PText.text = life + " %";
        parking_txt.text = "P : " + ParkingAreaLeft;
        healthSlider.GetComponent<Slider>().value = life;
    }
    public void tutorial()
    {

        // Controller setting 0 shows tut[1]; any other value shows tut[0].
        int c = PlayerPrefs.GetInt("Controller");
        if (currentlevel > 1)
        {
            return;
        }
        if (c == 0)
        {

            tut[1].SetActive(true);
            tut[0].SetActive(false);
            
        }
        else
        {
            tut[1].SetActive(false);
            tut[0].SetActive(true);
        }
    }
    public void hideTutorial()
    {
        Debug.Log("hideTut");
        PlayerPrefs.SetInt("UIcheck", PlayerPrefs.GetInt("UIcheck") + 1);
        tempObj = new int[] { 1, 3, 8 };
        SetActiveItem(tempObj);
        lastUi = 8;
    }

    /// <summary>
    /// totalCoin counts this level only, for the score display; the PlayerPrefs "Coin" value is the
    /// saved running balance.
    /// </summary>
    public void coinCollect(int coinC)
    {
        totalCoin += coinC;
        int coin = PlayerPrefs.GetInt("Coin") + coinC;
        PlayerPrefs.SetInt("Coin", coin);
        updateStatus();
    }

    public void arrowDistance(int i)
    {
        // The arrow's offset depends on the car, using trollyData.arrowDistance[car][i].
        arrow.transform.localPosition = trollyData.arrowDistance[CarNumber - 1][i];
    }
    public void hideMiniMap()
    {
        if (MiniMap.activeSelf)
        {
            MiniMap.SetActive(false);
            miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "+";
        }
        else
        {
            MiniMap.SetActive(true);
            miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "-";
            // Re-enables the minimap marker of the current target, whose index equals the number
            // of enemies destroyed.
            parkingArea[totalParked].GetComponent<bl_MiniMapItem>().enabled = true;
            
        }
    }
    public void resetPostion()
    {
        // An x of 0 counts as "no stored position", so the car goes back to the first point of the
        // level path.
        if (newPostion.x == 0)
        {

            PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1][0]).transform.rotation;
            PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1][0]).transform.position;
        }
        else
        {
            PlayerVehicle.transform.eulerAngles = newRotaion;
            PlayerVehicle.transform.position = newPostion;
        }
        PlayerVehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    /// <summary>
    /// levelToLoad[currentlevel - 1] - 1 turns the one-based level number into the zero-based index
    /// of its layout in trollyData, and it recurs throughout this method.
    /// </summary>
    public void loadCar()
    {
        // levelname becomes the highest unlocked level for this car: the stored completed count
        // plus 1. LeveComplete compares it with currentlevel.
        CarNumber = PlayerPrefs.GetInt("car");
        if (CarNumber == 1)
        {
            levelname = PlayerPrefs.GetInt("Car1Level") + 1;
            Debug.Log(levelname + " levelname");
        }
        else if (CarNumber == 2)
        {
            levelname = PlayerPrefs.GetInt("Car2Level") + 1;
            Debug.Log(levelname + " levelname");
        }
        else if (CarNumber == 3)
        {
            levelname = PlayerPrefs.GetInt("Car3Level") + 1;
            Debug.Log(levelname + " levelname");
        }
        else
        {
            levelname = PlayerPrefs.GetInt("LevelCompleted") + 1;
        }
        currentlevel = PlayerPrefs.GetInt("CurrentLevel");
        GameObject levelPropsObj = Instantiate(levelProps[trollyData.propsPosition[trollyData.levelToLoad[currentlevel - 1]-1][0]], levelPropsPostion.transform.position, levelPropsPostion.transform.rotation);
        PlayerVehicle = Instantiate(Players[CarNumber - 1], transform.position, transform.rotation);
        // This object becomes a child of the spawned car, so it moves with the car.
        transform.parent = PlayerVehicle.transform;
        PlayerPrefs.SetString("carName", PlayerVehicle.name);
        GameStart = true;
        ParkingTrigger.PlayerCar = PlayerVehicle;
         newvalue = new int[_EnemyPosition.transform.childCount];
        for (int i = 0; i < _EnemyPosition.transform.childCount; i++)
        {
            newvalue[i] = 100;
            // Marker renderers are hidden, so the markers only give positions.
            _EnemyPosition.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
        }
        parkingArea = new GameObject[trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1].Length];
        // Path entry 0 places the player. Every later entry spawns an inactive enemy whose health
        // and fire rate come from index i, and it is stored in parkingArea from slot 0 upward.
        for (int i = 0; i < trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1].Length; i++)
        {
            if (!playerPlaced)
            {
                playerPlaced = true;
                PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1][i]).transform.rotation;
                PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1][i]).transform.position;

            }
            else
            {
                GameObject lastPlatform = Instantiate(Enemy_[0], _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1][i]).transform.position, _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel - 1] - 1][i]).transform.rotation);
                lastPlatform.transform.parent = EnemyContainer.transform;
                lastPlatform.SetActive(false);
                lastPlatform.GetComponent<EnemyHealth>().health = trollyData.enemyHealth[trollyData.levelToLoad[currentlevel - 1] - 1][i];
                lastPlatform.GetComponent<EnemyHealth>().gun.GetComponent<WeaponLauncher>().FireRate = trollyData.enemyFireRate[trollyData.levelToLoad[currentlevel - 1] - 1][i];
                parkingArea[parkingAreaAdded] = lastPlatform;
                parkingAreaAdded++;
            }
        }
    }
    /// <summary>
    /// Draws a marker index that is not already in newvalue and not above playerPostion for this
    /// level. It stores the index at newvalue[nextValue], or calls itself again to draw once more.
    /// </summary>
    void _RandomNumber()
    {
        randomNumber = Random.Range(0, _EnemyPosition.transform.childCount);
        oldValue = new int[newvalue.Length];
        newValue = true;
        for (int i = 0; i < newvalue.Length; i++)
        {
            oldValue[i] = newvalue[i];

            if (randomNumber == newvalue[i] || randomNumber > playerPostion[currentlevel - 1])
            {
                newValue = false;
            }
        }
        if (newValue)
        {
            newvalue[nextValue] = randomNumber;
            nextValue++;
        }
        else
        {
            _RandomNumber();
        }
    }

    public void loadGameAssets()
    {
        timer.currentLevel = currentlevel;
        // Countdown mode starts from the level time plus the extra time plus 2 seconds; for
        // example 60 + 10 + 2 gives 72 seconds. Count-up mode starts from 0.
        float _timer = trollyData.levelTimer[CarNumber - 1, trollyData.levelToLoad[currentlevel - 1] - 1] +
            trollyData.extraTime[CarNumber - 1, trollyData.levelToLoad[currentlevel - 1] - 1] +
        2f;
        if (timeType == TimeType.timeDecrease)
        {
            timer.timeLeft = _timer;
        }
        else
        {
            timer.timeLeft = 0;
        }
        life = 100;
        // The HUD texts are found by object name, so they must exist in the scene before
        // updateStatus runs on the next line.
        fps = GameObject.Find("FPS").GetComponent<Text>();
        fps.gameObject.SetActive(true);
        PText = GameObject.Find("P_txt").GetComponent<Text>();
        parking_txt = GameObject.Find("parking_txt").GetComponent<Text>();
        Coin_txt = GameObject.Find("coin_txt").GetComponent<Text>();
        updateStatus();
    }
    /// <summary>
    /// Restores the full HUD if the last panel set was the HUD; otherwise it shows only the last
    /// recorded panel.
    /// </summary>
    public void warning_cancel()
    {
        Time.timeScale = 1.0f;
        RandomAd.AdLoaded = false;
        if (lastUi == 8)
        {
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
        }
        else
        {
            tempObj = new int[] { lastUi };
            SetActiveItem(tempObj);
        }
    }

    public void Quit_app()
    {
        // Time.timeScale is global and persists across scene loads, so it is set back to 1 before
        // leaving.
        Time.timeScale = 1.0f;
        Application.LoadLevel("LevelSelection");
    }
    public void enemyDown()
    {
        ParkingAreaLeft--;
        totalParked++;
        // The reward grows with each kill: 100 for the first, 200 for the second, 300 for the
        // third.
        coinCollect(100 * totalParked);
        if (ParkingAreaLeft != 0)
        {
            

            // totalParked now points at the next enemy in the chain.
            parkingArea[totalParked].SetActive(true);
            parkingArea[totalParked].GetComponent<bl_MiniMapItem>().enabled = true;
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
        }
        else
        {
            PlayerVehicle.GetComponent<WeaponController>().ShowCrosshair = false;
            LeveComplete();
        }
    }
/// <summary>
/// Damage is cut to an int and life is floored at 0. At 0 the player gets the revive panel if a
/// rewarded video is ready; otherwise the level fails.
/// </summary>
public IEnumerator collisioneffect(float _life)
    {
        if (life > 0)
        {
            life -= (int)_life;
        }
        if (life < 0)
        {
            life = 0;
        }
        updateStatus();

        if (life <= 0 && Advertisement.IsReady("rewardedVideo"))
        {
            tempObj = new int[] { 6 };
            SetActiveItem(tempObj);
            lastUi = 6;
        }
        else if (life <= 0)
        {
            levelFailed();
        }

        yield return new WaitForSeconds(1.5f);
    }

    public void getMoreLife()
    {
        // Ignored outside play or once the failed panel (lastUi 1) is showing.
        if (!GameStart || lastUi == 1)
        {
            return;
 }
        // Countdown mode pays for the revive with a rewarded video; count-up mode grants 50 life
        // right away.
        if (timeType == TimeType.timeDecrease)
        {
            LoadVideo(0);
        }
        else
        {
            life += 50;
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1.0f;
            updateStatus();
        }
    }
    /// <summary>
    /// i picks the outcome when no video is ready: 0 fails the level and any other value ends it as
    /// time up.
    /// </summary>
    public void LoadVideo(int i = 0)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowRewardedAd();
        }
        else
        {
            if (i == 0)
            {
                levelFailed();
            }
            else
            {
                Timeup();
            }
        }
    }
    /// <summary>
    /// Runs only after a finished rewarded video. If the revive panel is open it grants 50 life;
    /// otherwise it grants 30 seconds. The delayed updateStatus clamps life back into 0..100.
    /// </summary>
    IEnumerator videoWatchComplete()
    {
       

        if (UI[6].activeSelf)
        {
            life += 50;
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1.0f;
        }
        else
        {
            timer.timeLeft += 30f;
            updateStatus();
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1.0f;
        }
        yield return new WaitForSeconds(.5f);
        updateStatus();
    }
    public void cancelMoreLife()
    {
        levelFailed();
    }
    /// <summary>
    /// Freezes time while the extra-time offer is shown; without a ready video the level ends as
    /// time up.
    /// </summary>
    public void getMoreTimePanel()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            tempObj = new int[] { 7 };
            SetActiveItem(tempObj);
            lastUi = 7;
            Time.timeScale = 0f;
        }
        else
        {
            Timeup();
        }
    }
    public void getMoreTime()
    {
        if (!GameStart)
        {
            return;
        }
        if (timeType == TimeType.timeDecrease)
        {
            LoadVideo(1);
        }
        else
        {
            // Count-up mode sells 30 seconds for 100 stored coins.
            timer.timeLeft += 30f;
            int c = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", c - 100);
            updateStatus();
            tempObj = new int[] { 1, 3 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1.0f;
        }
        
    }
    public void cancelMoreTime()
    {
        Timeup();
    }

    /// <summary>
    /// Hides every panel, then shows each index listed in obj; an index outside the UI array is
    /// ignored.
    /// </summary>
    public void SetActiveItem(int[] obj)
    {
        for (int i = 0; i < UI.Length; i++)
        {
            if (UI[i])
            {
                UI[i].SetActive(false);
            }

            for (int n = 0; n < obj.Length; n++)
            {
                if (obj[n] == i)
                {
                    UI[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Destroys every object except the one at index carN.
    /// </summary>
    public void DeleteUnusedItem(GameObject[] obj, int carN)
    {
        int i = 0;
        foreach (GameObject item in obj)
        {
            if (i == carN)
            {
                i++;
                continue;
            }
            Destroy(item);
            i++;
        }
    }

    public void Pause()
    {
        Ad.ShowInterstitial();
        RandomAd.AdLoaded = false;
        Debug.Log("Pause");
        Time.timeScale = 0f;
        // new int[1] is {0}, so only the result panel stays visible, set to its PAUSE state (4).
        tempObj = new int[1];
        SetActiveItem(tempObj);
        lastUi = 0;
        UI[0].GetComponent<LevelState>().updateLevelState(4);
        soundhandler.muteSound();
    }

    public void Resume()
    {
        Time.timeScale = 1.0f;
        tempObj = new int[] { 1, 3, 8 };
        SetActiveItem(tempObj);
        lastUi = 8;
        soundhandler.muteSound();
        Ad.RequestInterstitial();
    }

    /// <summary>
    /// Saves the next level number, then reloads the same scene, so Start runs again and loadCar
    /// reads the new value.
    /// </summary>
    public void Next()
    {
        Debug.Log("Next");
        PlayerPrefs.SetInt("CurrentLevel", currentlevel + 1);
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Retry()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevelName);
        Debug.Log("Retry");
    }

    public void Level()
    {
        Debug.Log("Level");
        Time.timeScale = 1.0f;
        PlayerPrefs.SetInt("UINumber", 2);
        Application.LoadLevel("MainMenu");
    }

    public void Menu()
    {
        Debug.Log("Menu");
        Time.timeScale = 1.0f;
        PlayerPrefs.SetInt("UINumber", 0);
        Application.LoadLevel("MainMenu");
    }

    public void LeveComplete()
    {
        // While enemies remain, the HUD is restored and nothing is completed.
        if (ParkingAreaLeft != 0)
        {
            tempObj = new int[] { 1, 3};
            SetActiveItem(tempObj);
            return;
        }
        // Clearing GameStart makes this run at most once per level, and it also stops Timeup and
        // levelFailed from firing afterwards.
        if (!GameStart)
        {
            return;
        }
        GameStart = false;
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;
        // Progress is unlocked only when the level just beaten is the highest unlocked one and
        // lies below 20, so replaying an earlier level unlocks nothing.
        if (levelname == currentlevel && currentlevel < 20)
        {
            {
                if (CarNumber == 1)
                {
                    int carLevelName = PlayerPrefs.GetInt("Car1Level");
                    PlayerPrefs.SetInt("Car1Level", carLevelName + 1);
                }
                else if (CarNumber == 2)
                {
                    int carLevelName = PlayerPrefs.GetInt("Car2Level");
                    PlayerPrefs.SetInt("Car2Level", carLevelName + 1);
                }
                else if (CarNumber == 3)
                {
                    int carLevelName = PlayerPrefs.GetInt("Car3Level");
                    PlayerPrefs.SetInt("Car3Level", carLevelName + 1);
                }
                else
                {
                    int levelName = PlayerPrefs.GetInt("LevelCompleted");
                    PlayerPrefs.SetInt("LevelCompleted", levelName + 1);
                }
            }
        }
        

        // Level 20 shows the GAME WIN title (state 0); other levels show LEVEL COMPLETED (state
        // 1).
        if (currentlevel == 20)
        {
            tempObj = new int[] { 0 };
            SetActiveItem(tempObj);
            lastUi = 0;
            UI[0].GetComponent<LevelState>().updateLevelState(0);
        }
        else
        {
            tempObj = new int[] { 0 };
            SetActiveItem(tempObj);
            lastUi = 0;
            UI[0].GetComponent<LevelState>().updateLevelState(1);
        }

        saveScore(1);
        Ad.ShowInterstitial();
    }
    /// <summary>
    /// Every 5 seconds it moves parkingArea[1] to the next marker, restarting itself until every
    /// marker has been used.
    /// </summary>
    public IEnumerator checkPostion() {
        yield return new WaitForSeconds(5);
        if (postionNumber < _EnemyPosition.transform.childCount)
        {
            parkingArea[1].transform.position = _EnemyPosition.transform.GetChild(postionNumber).transform.position;
            parkingArea[1].transform.rotation = _EnemyPosition.transform.GetChild(postionNumber).transform.rotation;
            postionNumber++;
            StartCoroutine(checkPostion());
        }
    }
    public void Timeup()
    {
        if (!GameStart)
        {
            return;
        }
        GameStart = false;
        tempObj = new int[1];
        lastUi = 3;
        // State 3 is the TIME OVER title; saveScore(2) scores only the kills.
        UI[0].GetComponent<LevelState>().updateLevelState(3);
        SetActiveItem(tempObj);
        saveScore(2);
        Ad.ShowInterstitial();
    }

    public void fireInTheHole(BaseEventData eventData)
    {
        Attack = true;
    }
    public void releaseGun(BaseEventData eventData)
    {
        Attack = false;
    }
    public void levelFailed()
    {
        if (!GameStart)
        {
            return;
        }
        GameStart = false;
        tempObj = new int[1];
        // lastUi 1 marks the failed state, which getMoreLife checks to refuse a revive.
        lastUi = 1;
        SetActiveItem(tempObj);
        UI[0].GetComponent<LevelState>().updateLevelState(2);
        saveScore(2);
        Ad.ShowInterstitial();
    }
    public void saveScore(int gameState)
    {
        if (gameState == 1)
        {
            // Win score is kills × 1000 + life × 10 + whole seconds left × 10; for example 3
            // kills, 80 life and 45.7 s give 3000 + 800 + 450 = 4250. The cast to int binds before
            // the multiplication.
            levelscore = totalParked * 1000 + (life * 10) + (int)timer.timeLeft * 10;
        }
        else if (gameState == 2)
        {
            levelscore = totalParked * 1000;
        }

        // The level score is added to the saved total of all levels.
        int totalScore = PlayerPrefs.GetInt("TotalScore") + levelscore;
        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + levelscore;
        PlayerPrefs.SetInt("TotalScore", totalScore);
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;
        // The car is frozen so it no longer moves behind the result panel.
        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = true;
        StartCoroutine(showScore());
    }
    /// <summary>
    /// Cycles the label through score, time and coins one second apart, restarting itself without
    /// end.
    /// </summary>
    public IEnumerator showScore() 
    {
        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + levelscore;
        yield return new WaitForSeconds(1f);
        score.text = "Time : " + (int)timer.timeLeft;
        yield return new WaitForSeconds(1f);
        score.text = "Coin : " + totalCoin;
        yield return new WaitForSeconds(1f);
        StartCoroutine(showScore());

    }
    public void AD1()
    {
        // Opens a different store page for each RandomAd.AdNumber from 0 to 7; other values open
        // nothing.
        if (RandomAd.AdNumber == 0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
        }
        else if (RandomAd.AdNumber == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
        }
        else if (RandomAd.AdNumber == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
        }
        else if (RandomAd.AdNumber == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
        }
        else if (RandomAd.AdNumber == 6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
        }
        else if (RandomAd.AdNumber == 7)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
        }
    }
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The reward is handed out in HandleShowResult and not here.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        // Only a finished video grants the reward. Skipped or failed videos are only logged, so
        // the offer panel and the time scale stay as they were.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                StartCoroutine(videoWatchComplete());
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }


}
