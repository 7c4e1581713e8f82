/*
 * Runs the main menu's panel transitions by setting an Animator integer "throw" on each panel.
 * panelSwap waits for a delay and then writes the value, where the code uses 1 to bring a panel in
 * and 2 to send it out. Each navigation method pairs an outgoing panel with an incoming one and
 * sets _nextPanelTime, so Escape is ignored while the transition plays. The UINumber preference (0
 * for the main menu group, 1 for vehicle selection, otherwise level selection) tells LoadUI which
 * group to step back through. Start writes default preferences on a fresh profile and applies the
 * stored sound setting.
 */
using UnityEngine;
using System.Collections;

public class MainMenuBttn_Click : MonoBehaviour
{
    /// <summary>
    /// Used for both Sfx and VolumeLevel, on first run and again after resetGame.
    /// </summary>
    public const float DefaultVolumeLevel = 0.5f;

    public Sprite[] soundBttnTexture;

    public UnityEngine.UI.Image soudnBttn;

    public static int TotalScore;
    
    public CarSelection carSelection;
    public LevelSelection levelselection;
    public AudioSource bgSound;
    public Flying_Camera flyingCamera;

    public GameObject[] mainMenu;
    public GameObject[] _levelSelection;
    public GameObject[] _warningScreen;
    public GameObject[] _loadingScreen;
    public GameObject[] _vehicleSlection;
    public GameObject[] _garage;
    public GameObject[] _setting;

    /// <summary>
    /// A Time.time threshold. Escape does nothing until the clock passes it.
    /// </summary>
    private float _nextPanelTime = 0;
    
    public bool anim;
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        // A missing key reads as "", so a fresh profile gets defaults that include owning and
        // selecting car 1 and having sound on.
        string _isLoginOnce = PlayerPrefs.GetString("_isLoginOnce","");        
        if (_isLoginOnce!="True")
        {
            
            PlayerPrefs.SetString("_isLoginOnce", "True");
            PlayerPrefs.SetFloat("Sfx", DefaultVolumeLevel);
            PlayerPrefs.SetFloat("VolumeLevel", DefaultVolumeLevel);
            PlayerPrefs.SetInt("Controller", 0);            
            PlayerPrefs.SetInt("car1", 1);
            PlayerPrefs.SetInt("car", 1);
            PlayerPrefs.SetString("AD", "True");
            PlayerPrefs.SetInt ("soundOnOff", 0);
        }
        
        if (_isLoginOnce == "True")
        {
            print(" isLoginOnce " + _isLoginOnce);
        }
        bgSound.enabled = true;
        TotalScore = PlayerPrefs.GetInt("TotalScore");
        // A stored 1 pauses all audio through AudioListener and shows the second sound sprite, the
        // same pairing soundOnOff writes.
        if (PlayerPrefs.GetInt("soundOnOff")==0){
            if(AudioListener.pause){
                AudioListener.pause = false;
            }
                
        }
        else
        {
            AudioListener.pause = true;
            soudnBttn.overrideSprite = soundBttnTexture[1];
        }
        LoadUI();


    }

    /// <summary>
    /// The delay and forward arguments are used only in the last branch of each group. Every other
    /// branch uses fixed values.
    /// </summary>
    public void LoadUI(float delay = 0, int forward = 1)
    {
        if (PlayerPrefs.GetInt("UINumber") == 0)
        {
            // In the main menu group: if the warning or settings panel is in, send it out now and
            // bring the main menu back after 1 s. If the main menu itself is in, send it out and
            // bring the warning screen in.
            if (_warningScreen[0].GetComponent<Animator>().GetInteger("throw") == 1)
            {
                StartCoroutine(panelSwap(_warningScreen[0].GetComponent<Animator>(), 2, 0f));
                StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 1, 1));
            }
            else if (_setting[0].GetComponent<Animator>().GetInteger("throw") == 1)
            {
                StartCoroutine(panelSwap(_setting[0].GetComponent<Animator>(), 2, 0f));
                StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 1, 1f));

            }
            else if (mainMenu[0].GetComponent<Animator>().GetInteger("throw") == 1)
            {
                StartCoroutine(panelSwap(_warningScreen[0].GetComponent<Animator>(), 1, 1f));
                StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 2, 0f));

            }
            else
                StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), forward, delay));
        }
        else if (PlayerPrefs.GetInt("UINumber") == 1)
        {
            // In the vehicle group: an open garage returns to vehicle selection. An open vehicle
            // selection resets UINumber to 0 and returns to the main menu.
            if (_garage[0].GetComponent<Animator>().GetInteger("throw") == 1)
            {
                garage(1);
				Debug.Log (0);
            }
            else if (_vehicleSlection[0].GetComponent<Animator>().GetInteger("throw") == 1)
            {
                setMenuNumber(0);
                vehicleBack();
				Debug.Log (1);
            }
            else
            {
                StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), forward, delay));
				Debug.Log (2);
           }
        }
        else
        {
            // In the level group: an open level selection sets UINumber to 1 and goes back to
            // vehicle selection.
            if (_levelSelection[0].GetComponent<Animator>().GetInteger("throw") == 1)
            {
                setMenuNumber(1);
                levelBack();

            }
            else
                StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), forward, delay));
        }
    }

    public void resetGame()
    {      		

        // After DeleteAll, "_isLoginOnce" is gone, so the Start call below writes the first-run
        // defaults again before CarSelection and LevelSelection reread their state.
        PlayerPrefs.DeleteAll();
        Start();
		TotalScore = PlayerPrefs.GetInt("TotalScore");
		carSelection.ResetGame ();
		levelselection.ResetGame ();
		Debug.Log (PlayerPrefs.GetInt ("UINumber"));

		PlayerPrefs.SetFloat("Sfx",DefaultVolumeLevel);
		PlayerPrefs.SetFloat("VolumeLevel",DefaultVolumeLevel);

        // Setting.Start copies the rewritten volume preferences into its sliders.
        Setting setting = (Setting)FindObjectOfType(typeof(Setting));
        setting.Start();

	}
    
    public void warning_cancel()
    {
        LoadUI(PlayerPrefs.GetInt("UINumber"));
		Debug.Log (PlayerPrefs.GetInt("UINumber"));
    }

    public void clickSound(){
    }

    public void Quit_app(){
		Application.Quit ();
	}

    void Update()
    {
        // Escape works only after the current transition's window has passed.
        if (Input.GetKeyDown(KeyCode.Escape)&& _nextPanelTime<=Time.time)
        {
            warning_cancel();            
        }
    }

    public   void soundOnOff(){
        // Toggles the global pause. Sprite 1 and a stored 1 mean paused; sprite 0 and a stored 0
        // mean playing.
        AudioListener.pause = !AudioListener.pause;


        if(AudioListener.pause){
            soudnBttn.overrideSprite = soundBttnTexture[1];
            PlayerPrefs.SetInt("soundOnOff", 1);
        }else{
            soudnBttn.overrideSprite = soundBttnTexture[0];
            PlayerPrefs.SetInt("soundOnOff", 0);
        }
    }

    public void play(){

        // The main menu leaves at once and vehicle selection arrives after 2 s. Escape is blocked
        // for the same 2 s.
        StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 1, 2f));
        _nextPanelTime = 2 + Time.time;

    }
    public void vehicleBack()
    {

        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 1, 0f));
        _nextPanelTime = 2 + Time.time;
    }

    public void vehiclePlay()
    {
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), 1, 1f));
        // Reapplies LevelSelection's unlocks for the car just stored by Drive_bttn.
        levelselection.ResetGame();
        _nextPanelTime = 2+Time.time;
    }
    
    public void loadingPanel(){

        // The loading screen comes in after 1 s while level selection leaves at once. This method
        // does not set _nextPanelTime.
        StartCoroutine(panelSwap(_loadingScreen[0].GetComponent<Animator>(), 1, 1f));
        StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), 2, 0f));
       
	}

	public void levelBack()
    {
        
        StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 1, 1f));
        _nextPanelTime = 2 + Time.time;
    }
    
    /// <summary>
    /// With 0, the garage opens after 2 s. Any other value returns to vehicle selection and first
    /// copies the stored Coin value into CarSelection's coin label.
    /// </summary>
    public void garage(int i = 0)
    {
        if (i == 0)
        {            
            StartCoroutine(panelSwap(_garage[0].GetComponent<Animator>(), 1, 2f));
            StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(),2, 0f));
        }
        else
        {           
            carSelection.TotalCoin.text = PlayerPrefs.GetInt("Coin").ToString();
            StartCoroutine(panelSwap(_garage[0].GetComponent<Animator>(), 2, 0f));
            StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 1, 1f));
        }
        _nextPanelTime = 2 + Time.time;
    }

    public void Setting(int i = 0)
    {
        if (i == 0)
        {
            StartCoroutine(panelSwap(_setting[0].GetComponent<Animator>(), 1, 2f));
            StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 2, 0f));
        }
        else
        {
            StartCoroutine(panelSwap(_setting[0].GetComponent<Animator>(), 2, 0f));
            StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 1, 1f));
        }
        // Settings transitions block Escape for 3 s instead of 2.
        _nextPanelTime = 3 + Time.time;
    }


    
    /// <summary>
    /// Each call is its own coroutine. When two calls target the same Animator, the one with the
    /// longer delay writes last.
    /// </summary>
    IEnumerator panelSwap(Animator anim,int i=0,float delay=1f)
    {
        yield return new WaitForSeconds(delay);

        anim.SetInteger("throw",i);
    }

	public void Moregames(){
	        // Opens an external store page in the system browser.
	        Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
	}

    public void setMenuNumber(int i = 0)
    {
        // Stores the group that LoadUI reads when Escape is pressed.
        PlayerPrefs.SetInt("UINumber", i);
    }

}
