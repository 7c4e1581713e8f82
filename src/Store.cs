/*
 * Runs an upgrade shop whose levels and coin balance are stored in PlayerPrefs. getData loads the
 * coin total. For the car number from CarSelection, it also loads each slider's stored level of
 * item 1 and that level's price. Mall handles UI events by parsing the selected object's name. A
 * name of the form shope_N picks a shop and dims the other buttons, shopeItem_N picks an item, and
 * any other name tries an upgrade. Keys take the form player_shope_shop_item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Store : MonoBehaviour {

	[SerializeField]
	Slider[] currentItemLevel;

	[SerializeField]
	Button[] shopButton;

	[SerializeField]
	Text TotalCoin;

	[SerializeField]
	Text[] updatePrice;

	int[] shope;
	int[] shopeItem;
	int[] itemType;

	int currentItemType;

	int currentShope = 1;
	int currentItem = 1;
	int currentPlayer = 1;

	int totalCoins;

	/// <summary>
	/// Rows are indexed by car number minus one and columns by current level minus one. For
	/// example, level 1 on car 2 costs 3000.
	/// </summary>
	int[][] priceList = new int[][] {
		new int[] {
			1000,
			2000,
			3000,
			4000,
			5000
		},
		new int[] {
			3000,
			5000,
			7000,
			9000,
			11000
		},
		new int[] {
			5000,
			8000,
			11000,
			14000,
			17000
		}
	};
	void Start () {

		totalCoins = PlayerPrefs.GetInt ("Coin");
		TotalCoin.text = totalCoins + "";

	}

	public void getData () {
		
		Start ();
		currentPlayer = CarSelection.carNumber;

		Debug.Log (currentPlayer + " currentPlayer");

		for (int i = 0; i < currentItemLevel.Length; i++) {

			currentItemLevel [i].value = PlayerPrefs.GetInt (currentPlayer + "_shope_" + (i + 1) + "_" + 1);

			updatePrice [i].text = priceList [currentPlayer - 1] [(int) currentItemLevel [i].value - 1] + "";
		}

	}

	void Update () {

	}

	public void resetCurrentPlayerShop(){
		currentShope = 1;
	}

	public void Mall (BaseEventData eventData) {

		if (eventData.selectedObject == null) {
			return;
		}

		string s = eventData.selectedObject.name;

		string[] words = s.Split ('_');

		// A name needs an underscore followed by an integer, so shope_2 gives number 2. A name
		// without one makes words[1] or int.Parse throw.
		int number = int.Parse (words [1]);

		if (words [0] == "shope") {

			currentShope = number;

			currentItemLevel [currentShope - 1].value = PlayerPrefs.GetInt (currentPlayer + "_shope_" + currentShope + "_" + 1);

			for (int i = 1; i <= shopButton.Length; i++) {

				if (i == currentShope) {
					shopButton [i - 1].GetComponent<Image> ().color = Color.white;
				} else {

					shopButton [i - 1].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0.5f);
				}
			}

		} else if (words [0] == "shopeItem") {

			currentItem = number;
			currentItemLevel [currentShope - 1].value = PlayerPrefs.GetInt (currentPlayer + "_shope_" + currentShope + "_" + currentItem);

			Debug.Log (currentShope + "_" + currentItem);
		} else {

			// Any item other than 1 is raised only when the previous item of the same shop has a
			// stored level above 4, and this costs no coins. For example, item 2 needs item 1 at
			// level 5.
			if (currentItem >= 1 && PlayerPrefs.GetInt (currentPlayer + "_shope_" + currentShope + "_" + (currentItem - 1)) > 4) {


				currentItemLevel [currentShope - 1].value += 1;

				currentItemType = (int)currentItemLevel [currentShope - 1].value;

				PlayerPrefs.SetInt (currentPlayer + "_shope_" + currentShope + "_" + currentItem, currentItemType);

			} else if (currentItem == 1) {

				// Only item 1 costs coins, and only below the slider's top level. The price is taken
				// at the current level, before the level is raised.
				if (currentItemLevel [currentShope - 1].value < currentItemLevel [currentShope - 1].maxValue && priceList [currentPlayer - 1] [(int)currentItemLevel [currentShope - 1].value - 1] <= totalCoins) {
					totalCoins -= priceList [currentPlayer - 1] [(int)currentItemLevel [currentShope - 1].value - 1];

					PlayerPrefs.SetInt ("Coin", totalCoins);

					TotalCoin.text = totalCoins + "";

					currentItemLevel [currentShope - 1].value += 1;

					currentItemType = (int)currentItemLevel [currentShope - 1].value;

					PlayerPrefs.SetInt (currentPlayer + "_shope_" + currentShope + "_" + currentItem, currentItemType);

					// Reads the price after the increment, so it shows the cost of the next level.
					updatePrice [currentShope - 1].text = priceList [currentPlayer - 1] [(int)currentItemLevel [currentShope - 1].value - 1] + "";

				} else {
					Debug.Log ("You have insufficent coin");
				}


			} else {

				Debug.Log ("First upgrade " +(currentItem - 1));
			}



		}
	}
}
