/*
 * Runs a three-car garage screen. The Prev and Next buttons, or busselection, change the static
 * carNumber (1 to 3), and each change runs checkLockIcon, which rereads ownership flags from
 * PlayerPrefs and updates the lock icon, the price label and the Buy button. Buy_bttn takes the
 * car's price from the "Coin" preference and sets that car's "carN" flag. Drive_bttn writes the
 * car to "car" only when it is owned. Each frame, changeStat eases four stat bars toward the
 * widths listed for the current car. Start must run before checkLockIcon, because Start looks up
 * the Prev and Next buttons that checkLockIcon uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
    public enum playerTypes { mesh, image }

    /// <summary>
    /// Only the image setting has an effect here: checkLockIcon then swaps car_'s sprite for the
    /// current car.
    /// </summary>
    public playerTypes playertype = playerTypes.image;

    public float smooth = 0;
	private Vector3 newPosition = new Vector3 ();
	public static string player_car;

    private Button carButton1;
    private Button carButton2;
    private Button carButton3;

    /// <summary>
    /// Indexed by carNumber 1 to 3, with slot 0 unused. loadGameData overwrites slots 1 to 3 from
    /// the car1 to car3 preferences, where 1 means owned.
    /// </summary>
    private int[] iconOnOff = new int[] { 0, 1, 1, 1 };
    /// <summary>
    /// Also indexed by carNumber, so car 1 costs 0, car 2 costs 5000 and car 3 costs 10000.
    /// </summary>
    private int[] price = new int[] { 0, 0, 5000, 10000 };
    /// <summary>
    /// The row is carNumber - 1 and the column is one of the four specs bars. Each value is a
    /// target sizeDelta.x, so car 2 aims its bars at -40, -50, -70 and -30.
    /// </summary>
    public int[,] specsSize = new int[,] { { -50, -60, -80, -60 }, { -40, -50, -70, -30 }, { -35, -30, -50, -10 } };
    /// <summary>
    /// This is static and 1-based, and it indexes iconOnOff, price, players, car and specsSize.
    /// </summary>
    public static int carNumber;
    private int totalCoins;
    public Text TotalCoin;
    public Text insufficient;
    public Image[] lockIcon;
    public Sprite[] performanceSprite;
    public Image performanceImage;
    public Button buy;
    public Button garage;
    public GameObject[] CostText;
    public GameObject[] BuyText;
    public GameObject[] players;
    public Sprite[] car;
    public Image car_;

    public GameObject storePanel;

    /// <summary>
    /// Reruns Start, so coins and ownership are reread from PlayerPrefs and carNumber goes back to
    /// 1. MainMenuBttn_Click.resetGame calls this after clearing all preferences.
    /// </summary>
    public void ResetGame()
    {
        Start();
    }

    void Awake()
    {
    }

    void Start()
    {
        // A missing "Coin" key reads as 0.
        totalCoins = PlayerPrefs.GetInt("Coin");
        loadGameData();
        TotalCoin.text = totalCoins.ToString();
        carButton1 = GameObject.Find("Prev").GetComponent<Button>();
        carButton2 = GameObject.Find("Next").GetComponent<Button>();
        // The selection always restarts at car 1. checkLockIcon has to come after the two button
        // lookups above.
        carNumber = 1;
        checkLockIcon();
        // A stored 0 means sound on, so any pause left on the global AudioListener is lifted.
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            if (AudioListener.pause)
            {
                AudioListener.pause = false;
            }
        }
    }

    void Update()
    {
        changeStat();
    }

    void loadGameData()
    {
        int car1 = PlayerPrefs.GetInt("car1");	// use your own variable/value
        int car2 = PlayerPrefs.GetInt("car2");	// use your own variable/value
        int car3 = PlayerPrefs.GetInt("car3");	// use your own variable/value
        iconOnOff[1] = car1;
        iconOnOff[2] = car2;
        iconOnOff[3] = car3;
    }

    void changeStat()
    {
        // Lerp with t = Time.deltaTime closes a fraction of the remaining gap each frame, so
        // widths approach the target gradually instead of arriving at a set time. At 60 fps t is
        // about 0.0167, so a bar at 0 heading for -60 moves to about -1 after one frame.
        float newPosition1 = Mathf.Lerp(specs[0].rectTransform.sizeDelta.x, specsSize[carNumber - 1, 0], 1 * Time.deltaTime);
        float newPosition2 = Mathf.Lerp(specs[1].rectTransform.sizeDelta.x, specsSize[carNumber - 1, 1], 1 * Time.deltaTime);
        float newPosition3 = Mathf.Lerp(specs[2].rectTransform.sizeDelta.x, specsSize[carNumber - 1, 2], 1 * Time.deltaTime);
        float newPosition4 = Mathf.Lerp(specs[3].rectTransform.sizeDelta.x, specsSize[carNumber - 1, 3], 1 * Time.deltaTime);
        specs[0].rectTransform.sizeDelta = new Vector2(newPosition1, specs[0].rectTransform.sizeDelta.y);
        specs[1].rectTransform.sizeDelta = new Vector2(newPosition2, specs[1].rectTransform.sizeDelta.y);
        specs[2].rectTransform.sizeDelta = new Vector2(newPosition3, specs[2].rectTransform.sizeDelta.y);
        specs[3].rectTransform.sizeDelta = new Vector2(newPosition4, specs[3].rectTransform.sizeDelta.y);
    }

    public void left_bttn()
    {
        // Stops at car 1. players[carNumber - 1] is the newly selected car, whose transform is
        // passed to Flying_Camera.setMount.
        if (carNumber > 1)
        {
            carNumber--;
            Camera.main.GetComponent<Flying_Camera>().setMount(players[carNumber - 1].transform);
            checkLockIcon();
        }
    }

    public void right_bttn()
    {
        // Stops at car 3, the last entry the arrays here hold.
        if (carNumber < 3)
        {
            carNumber++;
            Camera.main.GetComponent<Flying_Camera>().setMount(players[carNumber - 1].transform);
            checkLockIcon();
        }
    }

    public void store()
    {
    }

    public Transform[] camPostion;
    public Image[] specs;
    public void busselection(int busNumber)
    {
        // busNumber must be 1 to 3, because checkLockIcon and changeStat index arrays with it.
        carNumber = busNumber;
        checkLockIcon();
    }

    public void Drive_bttn()
    {
        // Writes "car" only if the current car is owned (flag 1). A locked selection leaves the
        // previously stored car in place.
        if (carNumber == 1 && iconOnOff[carNumber] == 1)
        {
            PlayerPrefs.SetInt("car", 1);
        }
        if (carNumber == 2 && iconOnOff[carNumber] == 1)
        {
            PlayerPrefs.SetInt("car", 2);
        }
        if (carNumber == 3 && iconOnOff[carNumber] == 1)
        {
            PlayerPrefs.SetInt("car", 3);
        }

        Debug.Log(carNumber);
    }

    public void Buy_bttn()
    {
        // Rereads the stored balance so the check uses the saved coins rather than the value
        // cached at Start.
        totalCoins = PlayerPrefs.GetInt("Coin");
        // With 7000 coins and car 2 (5000), the new balance of 2000 is saved and car2 becomes 1.
        // With 3000 coins, storePanel opens instead and nothing is spent.
        if (totalCoins >= price[carNumber])
        {
            int coins = totalCoins - price[carNumber];
            totalCoins = coins;
            PlayerPrefs.SetInt("Coin", coins);
            if (carNumber == 1)
            {
                PlayerPrefs.SetInt("car1", 1);
            }
            if (carNumber == 2)
            {
                PlayerPrefs.SetInt("car2", 1);
            }
            if (carNumber == 3)
            {
                PlayerPrefs.SetInt("car3", 1);
            }
            // Reloads the flags, so the car just bought shows as owned and the Buy button turns
            // off.
            checkLockIcon();
            TotalCoin.text = coins.ToString();
        }
        else
        {
            storePanel.SetActive(true);
        }
    }


    public void Select_bttn()
    {
    }

    public void Back_bttn()
    {
    }

    public void checkLockIcon()
    {
        // Prev is disabled on the first car and Next on the last, which matches the bounds in
        // left_bttn and right_bttn.
        if (carNumber == 1)
        {
            carButton1.interactable = false;
        }
        else
        {
            carButton1.interactable = true;
        }

        if (carNumber == 3)
        {
            carButton2.interactable = false;
        }
        else
        {
            carButton2.interactable = true;
        }

        if (playertype == playerTypes.image)
        {
            car_.overrideSprite = car[carNumber - 1];
        }
        // Every selection change closes the store panel, including the one that follows a
        // purchase.
        storePanel.SetActive(false);


        loadGameData();
        // Owned cars hide the lock, the Buy button's parent and the cost label's parent. Locked
        // cars show the price from price[carNumber].
        if (iconOnOff[carNumber] == 1)
        {
            lockIcon[0].enabled = false;
            buy.interactable = false;
            BuyText[0].transform.parent.transform.gameObject.SetActive(false);
            CostText[0].transform.parent.transform.gameObject.SetActive(false);
        }
        else
        {
            CostText[0].transform.parent.transform.gameObject.SetActive(true);
            CostText[0].GetComponent<Text>().text = price[carNumber].ToString();
            lockIcon[0].enabled = true;
            buy.interactable = true;
            BuyText[0].transform.parent.transform.gameObject.SetActive(true);
        }
    }

    public void storeBttn()
    {
    }
}
