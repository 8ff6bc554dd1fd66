/*
 * Runs a shop screen of five fixed items that trade gems for item counts kept in DataManager's
 * progress. Start registers the static instance, shows item 0 in the info panel, wires each info
 * button and price label, then draws the inventory. Picking an item rebinds the single buy button
 * to it. A purchase checks the gem balance, adds one to the matching counter, deducts the price,
 * redraws, fires LevelButtonRefresh and saves progress.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector data for one shop slot; its index in lstInventoryItem decides which progress counter
/// BuyItem and RefreshInventory tie it to.
/// </summary>
[System.Serializable]
public class InventoryItem{
	public string name;
	public int price;
	[TextArea]
	public string desc;
	[Space]
	public Button buttonInfo;
	public Text priceLblInfo;

	[Space]
	public GameObject invenImage;
	public Text invenLbl;
}

public class ShopManager : MonoBehaviour {
	public static ShopManager instance;

	[Space]
	public InventoryItem[] lstInventoryItem = new InventoryItem[5];

	[Header("Info Panel")]
	public Text nameLbl;
	public Text descLbl;
	public Text priceLbl;
	public Button buttonBuy;


	// Use this for initialization
	void Start () {
		// Set in Start rather than Awake, so scripts reading instance before this Start runs find
		// it unset.
		instance = this;
		ShowInfo (0);
		AddListenerBtnInfo ();
		RefreshInventory ();
	}

	/// <summary>
	/// The argument is a gem amount added straight to the balance.
	/// </summary>
	public void BuyGems(int amount)
	{
		DataManager.instance.progress.Gems += amount;
		EventManager.TriggerEvent("LevelButtonRefresh", null, null);
		DataManager.instance.SaveGameProgress ();
	}

	/// <summary>
	/// Each lambda passes a constant index, so each info button selects its own slot; the method
	/// also copies each price into that slot's own label.
	/// </summary>
	void AddListenerBtnInfo()
	{
		lstInventoryItem [0].buttonInfo.onClick.AddListener (() => {
			ShowInfo (0);
		});
		lstInventoryItem [1].buttonInfo.onClick.AddListener (() => {
			ShowInfo (1);
		});
		lstInventoryItem [2].buttonInfo.onClick.AddListener (() => {
			ShowInfo (2);
		});
		lstInventoryItem [3].buttonInfo.onClick.AddListener (() => {
			ShowInfo (3);
		});
		lstInventoryItem [4].buttonInfo.onClick.AddListener (() => {
			ShowInfo (4);
		});

		lstInventoryItem [0].priceLblInfo.text = lstInventoryItem [0].price.ToString();
		lstInventoryItem [1].priceLblInfo.text = lstInventoryItem [1].price.ToString();
		lstInventoryItem [2].priceLblInfo.text = lstInventoryItem [2].price.ToString();
		lstInventoryItem [3].priceLblInfo.text = lstInventoryItem [3].price.ToString();
		lstInventoryItem [4].priceLblInfo.text = lstInventoryItem [4].price.ToString();
	}

	void ShowInfo(int itemNumber)
	{
		nameLbl.text = lstInventoryItem [itemNumber].name;
		descLbl.text = lstInventoryItem [itemNumber].desc;
		priceLbl.text = lstInventoryItem [itemNumber].price.ToString();
		// Clearing first keeps one listener added here; without it, one click would buy every item
		// viewed since Start.
		buttonBuy.onClick.RemoveAllListeners ();
		buttonBuy.onClick.AddListener (() => {
			BuyItem (itemNumber);
		});
	}

	void BuyItem(int itemNumber)
	{
		// A balance equal to the price is enough: with 10 gems and a price of 10 the purchase goes
		// through and leaves 0.
		if (DataManager.instance.progress.Gems < lstInventoryItem[itemNumber].price) {
			Debug.Log ("Gems gak cukup nih tjoy");
			NotificationManager.Instance.ShowNotification ("not enough gems");
			return;
		}

		// Each index raises its own counter by one and deducts that slot's price; an index outside
		// 0 to 4 already fails at the price lookup above.
		if (itemNumber == 0)
		{
			DataManager.instance.progress.itemAddGold += 1;
			DataManager.instance.progress.Gems -= lstInventoryItem[itemNumber].price;
			NotificationManager.Instance.ShowNotification ("Gold Item Increased!");
			Debug.Log ("Buy nih gold");
			
		}
		if (itemNumber == 1)
		{
			DataManager.instance.progress.itemAddDefeatAttemp += 1;
			DataManager.instance.progress.Gems -= lstInventoryItem[itemNumber].price;
			NotificationManager.Instance.ShowNotification ("Defeat Attempts Item Increased!");
			Debug.Log ("Buy nih da");
			
		}
		if (itemNumber == 2) {
			DataManager.instance.progress.itemAddDamageMage += 1;
			DataManager.instance.progress.Gems -= lstInventoryItem[itemNumber].price;
			NotificationManager.Instance.ShowNotification ("Mage Item Increased!");
			Debug.Log ("Buy nih mage");
		}
		if (itemNumber == 3) {
			DataManager.instance.progress.itemAddDamageArcher += 1;
			DataManager.instance.progress.Gems -= lstInventoryItem[itemNumber].price;
			NotificationManager.Instance.ShowNotification ("Archer Item Increased!");
			Debug.Log ("Buy nih archer");
		}
		if (itemNumber == 4) {
			DataManager.instance.progress.itemAddDamageCannon += 1;
			DataManager.instance.progress.Gems -= lstInventoryItem[itemNumber].price;
			NotificationManager.Instance.ShowNotification ("Cannon Item Increased!");
			Debug.Log ("Buy nih cannon");
		}
		// Runs after whichever branch matched, so the inventory, LevelButtonRefresh listeners and
		// the saved progress all get the new balance.
		RefreshInventory ();
		EventManager.TriggerEvent("LevelButtonRefresh", null, null);
		DataManager.instance.SaveGameProgress ();
	}

	/// <summary>
	/// Shows each slot's icon only when its counter is above zero, and writes the counter, 0
	/// included, into the slot's label.
	/// </summary>
	void RefreshInventory()
	{
		int itemAddGold = DataManager.instance.progress.itemAddGold;
		int itemAddDAtt = DataManager.instance.progress.itemAddDefeatAttemp;
		int itemAddMage = DataManager.instance.progress.itemAddDamageMage;
		int itemAddArcher = DataManager.instance.progress.itemAddDamageArcher;
		int itemAddCannon = DataManager.instance.progress.itemAddDamageCannon;

		if (itemAddGold > 0) {
			lstInventoryItem [0].invenImage.SetActive (true);
		} else {
			lstInventoryItem [0].invenImage.SetActive (false);
		}

		if (itemAddDAtt > 0) {
			lstInventoryItem [1].invenImage.SetActive (true);
		} else {
			lstInventoryItem [1].invenImage.SetActive (false);
		}

		if (itemAddMage > 0) {
			lstInventoryItem [2].invenImage.SetActive (true);
		} else {
			lstInventoryItem [2].invenImage.SetActive (false);
		}

		if (itemAddArcher > 0) {
			lstInventoryItem [3].invenImage.SetActive (true);
		} else {
			lstInventoryItem [3].invenImage.SetActive (false);
		}

		if (itemAddCannon > 0) {
			lstInventoryItem [4].invenImage.SetActive (true);
		} else {
			lstInventoryItem [4].invenImage.SetActive (false);
		}

		lstInventoryItem [0].invenLbl.text = itemAddGold.ToString ();
		lstInventoryItem [1].invenLbl.text = itemAddDAtt.ToString ();
		lstInventoryItem [2].invenLbl.text = itemAddMage.ToString ();
		lstInventoryItem [3].invenLbl.text = itemAddArcher.ToString ();
		lstInventoryItem [4].invenLbl.text = itemAddCannon.ToString ();
	}
}
