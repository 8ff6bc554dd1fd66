/*
 * Runs a timed skill-upgrade screen. Each UpgradeItem button opens an info panel, a purchase
 * spends gems and starts a single countdown, and when that ends the bought level is written into
 * DataManager's progress. Only one upgrade runs at a time; its item index, skill type, level,
 * duration and done flag live in PlayerPrefs. TimeMaster's saved moment lets the countdown
 * subtract time spent away from the game. Start and focus changes rebuild the timer from those
 * keys, Update counts it down and calls FinishUpgrade at zero, and RefreshInventory and ShowInfo
 * recompute button and panel states from progress and the summed stars.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillTreeManager : TimeMaster {
    /// <summary>
    /// Points to the most recently started manager; it is assigned in Start, so it is null before
    /// then.
    /// </summary>
    public static SkillTreeManager instance;

    [Header ("Info Panel")]
    public Text infoNameItem;
    public Image infoIconItem;
    public Text infoPriceGems;
    public Text infoStarRequired;
    public Text infoDesc;

    [Space]
    public Button buttonBuy;
    public Button buttonComplete;
    public Text labelPrice;
    public Text labelTime;

    [Space]
    public GameObject requiredToUnlock;

    [Space]
    public UpgradeItem[] lstUpgradeItem;

    /// <summary>
    /// Seconds left on the current upgrade; after a finish Update parks it at 1, and
    /// SkipFinishUpgrade also sets it to 1 so the countdown ends about a second later.
    /// </summary>
    private float timer = 1f;
    /// <summary>
    /// Loaded from PlayerPrefs in AutoShowinfo; Update reads the stored timeOver key directly
    /// rather than this field.
    /// </summary>
    private int timeOver;
    /// <summary>
    /// Skill type of the upgrade in progress, as an int; BuyItem sets it and FinishUpgrade uses it
    /// to pick which progress level to overwrite.
    /// </summary>
    private int itemTypeID;
    /// <summary>
    /// Level of the upgrade in progress, as an int; FinishUpgrade writes this number into the
    /// chosen progress field.
    /// </summary>
    private int itemLevelID;
    /// <summary>
    /// jmlStar is the sum of openedLevelsStar computed by RefreshInventory and compared with each
    /// item's starRequired; jmlGems is filled there from the gem count.
    /// </summary>
    private int jmlStar, jmlGems;

    // Start is called before the first frame update
    void Start () {
        instance = this;
        // Remaining seconds are the stored upgrade duration minus the seconds since the moment
        // saved by SaveDate. Example: timerStart 600 saved 250 seconds ago gives 350; if more time
        // passed the result is negative and the first Update finishes the upgrade.
        timer = PlayerPrefs.GetInt ("timerStart", 1);
        timer -= CheckDate ();
        AutoShowinfo ();
    }

    /// <summary>
    /// Rebuilds the timer from the wall clock whenever the app gains or loses focus, so time spent
    /// away counts by the clock instead of depending on accumulated deltaTime.
    /// </summary>
    void OnApplicationFocus (bool hasFocus) {
        timer = PlayerPrefs.GetInt ("timerStart", 1);
        timer -= CheckDate ();
    }

    /// <summary>
    /// Wires the item buttons, recomputes their states and opens the panel on the running upgrade,
    /// or on item 0 when the ActiveUpgrade key holds 100 or is missing, which means no upgrade is
    /// running.
    /// </summary>
    public void AutoShowinfo () {
        // Meant to run once per button set: AddListener only adds, so a second call would make
        // each click run ShowInfo twice.
        AddListenerBtnInfo ();
        // RefreshInventory also sums stars into jmlStar, which ShowInfo checks, so it runs first.
        RefreshInventory ();

        if (PlayerPrefs.GetInt ("ActiveUpgrade", 100) == 100) {
            ShowInfo (0);
        } else {
            ShowInfo (PlayerPrefs.GetInt ("ActiveUpgrade", 100));
        }

        // Read back so a restart can finish an upgrade begun in an earlier session; Start runs
        // this before the first Update, so FinishUpgrade has the type and level when the timer is
        // already at zero.
        timeOver = PlayerPrefs.GetInt ("timeOver", 0);
        itemTypeID = PlayerPrefs.GetInt ("itemTypeID", 0);
        itemLevelID = PlayerPrefs.GetInt ("itemLevelID", 0);
    }

    // Update is called once per frame
    void Update () {
        // At zero: mark the countdown over in PlayerPrefs, apply the upgrade, show zero and park
        // the timer at 1. Because timeOver is now 1, the else branch no longer counts down from
        // that 1 until BuyItem writes timeOver 0 again.
        if (timer <= 0) {
            PlayerPrefs.SetInt ("timeOver", 1);
            timer = 0;
            FinishUpgrade ();

            // TimeSpan formatting gives hh:mm:ss, e.g. 3725 seconds shows as 01:02:05; the int
            // cast drops the fraction, so 59.9 seconds shows 00:00:59.
            labelTime.text = TimeSpan.FromSeconds ((int) timer).ToString ();
            timer = 1;
        } else if (PlayerPrefs.GetInt ("timeOver") == 0) {
            // Counts down only while the stored timeOver flag is 0, that is between BuyItem and
            // the finish.
            timer -= Time.deltaTime;
            labelTime.text = TimeSpan.FromSeconds ((int) timer).ToString ();
        }
    }

    /// <summary>
    /// Fills the info panel for one item and decides which of buy, complete and the locked marker
    /// are visible; later checks override earlier ones, so the order of the blocks matters.
    /// </summary>
    void ShowInfo (int itemNumber) {
        infoNameItem.text = lstUpgradeItem[itemNumber].nameItem;
        infoIconItem.sprite = lstUpgradeItem[itemNumber].buttonItem.gameObject.GetComponent<Image> ().sprite;
        infoPriceGems.text = lstUpgradeItem[itemNumber].priceGems.ToString ();
        infoStarRequired.text = lstUpgradeItem[itemNumber].starRequired.ToString ();
        infoDesc.text = lstUpgradeItem[itemNumber].desc;

        // The child at index 2 of each button marks the selection: it is cleared on all buttons,
        // then set on the chosen one.
        for (int i = 0; i < lstUpgradeItem.Length; i++) {
            lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (2).gameObject.SetActive (false);
        }

        lstUpgradeItem[itemNumber].buttonItem.gameObject.transform.GetChild (2).gameObject.SetActive (true);

        // Everything starts hidden so states left by the previously shown item do not carry over.
        buttonBuy.gameObject.SetActive (false);
        buttonComplete.gameObject.SetActive (false);
        requiredToUnlock.gameObject.SetActive (false);

        // For the item's skill type, buy appears only for the next level (stored level plus one),
        // and the locked marker for any level above the stored one. Example: stored level 1 gives
        // an item of level 2 both buy and the marker, level 3 only the marker, level 1 neither. A
        // type outside these six leaves both hidden.
        if (lstUpgradeItem[itemNumber].skillType == UpgradeItem.SkillType.Barrack) {
            if ((int) lstUpgradeItem[itemNumber].levelSkill == DataManager.instance.progress.levelBarrack + 1) {
                buttonBuy.gameObject.SetActive (true);
            }
            if ((int) lstUpgradeItem[itemNumber].levelSkill > DataManager.instance.progress.levelBarrack) {
                requiredToUnlock.gameObject.SetActive (true);
            }
        } else if (lstUpgradeItem[itemNumber].skillType == UpgradeItem.SkillType.Archer) {
            if ((int) lstUpgradeItem[itemNumber].levelSkill == DataManager.instance.progress.levelArcher + 1) {
                buttonBuy.gameObject.SetActive (true);
            }
            if ((int) lstUpgradeItem[itemNumber].levelSkill > DataManager.instance.progress.levelArcher) {
                requiredToUnlock.gameObject.SetActive (true);
            }
        } else if (lstUpgradeItem[itemNumber].skillType == UpgradeItem.SkillType.Cannon) {
            if ((int) lstUpgradeItem[itemNumber].levelSkill == DataManager.instance.progress.levelCannon + 1) {
                buttonBuy.gameObject.SetActive (true);
            }
            if ((int) lstUpgradeItem[itemNumber].levelSkill > DataManager.instance.progress.levelCannon) {
                requiredToUnlock.gameObject.SetActive (true);
            }
        } else if (lstUpgradeItem[itemNumber].skillType == UpgradeItem.SkillType.Mage) {
            if ((int) lstUpgradeItem[itemNumber].levelSkill == DataManager.instance.progress.levelMage + 1) {
                buttonBuy.gameObject.SetActive (true);
            }
            if ((int) lstUpgradeItem[itemNumber].levelSkill > DataManager.instance.progress.levelMage) {
                requiredToUnlock.gameObject.SetActive (true);
            }
        } else if (lstUpgradeItem[itemNumber].skillType == UpgradeItem.SkillType.FireStorm) {
            if ((int) lstUpgradeItem[itemNumber].levelSkill == DataManager.instance.progress.levelSpellFireStorm + 1) {
                buttonBuy.gameObject.SetActive (true);
            }
            if ((int) lstUpgradeItem[itemNumber].levelSkill > DataManager.instance.progress.levelSpellFireStorm) {
                requiredToUnlock.gameObject.SetActive (true);
            }
        } else if (lstUpgradeItem[itemNumber].skillType == UpgradeItem.SkillType.DarkSword) {
            if ((int) lstUpgradeItem[itemNumber].levelSkill == DataManager.instance.progress.levelSpellDarkSword + 1) {
                buttonBuy.gameObject.SetActive (true);
            }
            if ((int) lstUpgradeItem[itemNumber].levelSkill > DataManager.instance.progress.levelSpellDarkSword) {
                requiredToUnlock.gameObject.SetActive (true);
            }
        }

        // The item of the running upgrade shows only the complete button, whose listener is
        // rebuilt here so it skips the item currently shown.
        if (PlayerPrefs.GetInt ("ActiveUpgrade", 100) == itemNumber) {
            requiredToUnlock.gameObject.SetActive (false);
            buttonBuy.gameObject.SetActive (false);
            buttonComplete.gameObject.SetActive (true);

            buttonComplete.onClick.RemoveAllListeners ();
            buttonComplete.onClick.AddListener (() => SkipFinishUpgrade (itemNumber));
        }

        // The star requirement is checked last, so too few stars hide buy and show the marker even
        // for the next level or the running item.
        if (lstUpgradeItem[itemNumber].starRequired > jmlStar) {
            requiredToUnlock.gameObject.SetActive (true);
            buttonBuy.gameObject.SetActive (false);
        }

        Debug.Log ("Delete Buy Item 2");

        // Old listeners are removed first so a click buys only the item now shown, not every item
        // viewed before.
        buttonBuy.onClick.RemoveAllListeners ();
        buttonBuy.onClick.AddListener (() => BuyItem (itemNumber));

        // The price label shows the skip price; priceGems is shown separately in infoPriceGems.
        labelPrice.text = lstUpgradeItem[itemNumber].priceSkipTime.ToString ();
    }

    /// <summary>
    /// Checks only the gem balance and whether another upgrade runs; level and star rules are
    /// enforced only by ShowInfo hiding buttonBuy.
    /// </summary>
    void BuyItem (int itemNumber) {
        Debug.Log ("Delete Buy Item");

        int gems = DataManager.instance.progress.Gems;
        if (gems >= lstUpgradeItem[itemNumber].priceGems) {
            // 100 is the no-upgrade marker, so a second purchase is refused until FinishUpgrade
            // writes 100 back.
            if (PlayerPrefs.GetInt ("ActiveUpgrade", 100) == 100) {
                buttonComplete.gameObject.SetActive (true);

                buttonComplete.onClick.RemoveAllListeners ();
                buttonComplete.onClick.AddListener (() => SkipFinishUpgrade (itemNumber));

                buttonBuy.gameObject.SetActive (false);
                requiredToUnlock.gameObject.SetActive (false);
                labelPrice.text = lstUpgradeItem[itemNumber].priceSkipTime.ToString ();

                // Gems are spent and saved before the countdown starts.
                DataManager.instance.progress.Gems -= lstUpgradeItem[itemNumber].priceGems;
                DataManager.instance.SaveGameProgress ();

                EventManager.TriggerEvent ("LevelButtonRefresh", null, null);

                // SaveDate comes before reading the timer so CheckDate measures from this
                // purchase, leaving about upgradeTime seconds; writing timeOver 0 then lets Update
                // count down.
                SaveDate ();
                PlayerPrefs.SetInt ("timerStart", lstUpgradeItem[itemNumber].upgradeTime);
                timer = PlayerPrefs.GetInt ("timerStart");
                timer -= CheckDate ();
                PlayerPrefs.SetInt ("timeOver", 0);

                // Index, type and level are stored so the upgrade survives a restart; AutoShowinfo
                // reads them back.
                PlayerPrefs.SetInt ("ActiveUpgrade", itemNumber);

                itemTypeID = (int) lstUpgradeItem[itemNumber].skillType;
                PlayerPrefs.SetInt ("itemTypeID", itemTypeID);

                itemLevelID = (int) lstUpgradeItem[itemNumber].levelSkill;
                PlayerPrefs.SetInt ("itemLevelID", itemLevelID);

            } else {
                NotificationManager.Instance.ShowNotification ("Not yet!, Finish the last upgrade first");
            }
        } else {
            NotificationManager.Instance.ShowNotification ("Not enough gems");
        }
    }

    /// <summary>
    /// Writes the bought level into the progress field for the stored type; an itemTypeID matching
    /// none of the six types only logs a warning.
    /// </summary>
    void FinishUpgrade () {
        if (itemTypeID == (int) UpgradeItem.SkillType.Barrack) {
            DataManager.instance.progress.levelBarrack = itemLevelID;
        } else if (itemTypeID == (int) UpgradeItem.SkillType.Archer) {
            DataManager.instance.progress.levelArcher = itemLevelID;
        } else if (itemTypeID == (int) UpgradeItem.SkillType.Cannon) {
            DataManager.instance.progress.levelCannon = itemLevelID;
        } else if (itemTypeID == (int) UpgradeItem.SkillType.Mage) {
            DataManager.instance.progress.levelMage = itemLevelID;
        } else if (itemTypeID == (int) UpgradeItem.SkillType.FireStorm) {
            DataManager.instance.progress.levelSpellFireStorm = itemLevelID;
        } else if (itemTypeID == (int) UpgradeItem.SkillType.DarkSword) {
            DataManager.instance.progress.levelSpellDarkSword = itemLevelID;
        } else {
            Debug.LogWarning (" Error Upgrade ID type ");
        }

        // RefreshInventory runs after the level is written so the buttons show the new purchase,
        // then progress is saved.
        buttonComplete.gameObject.SetActive (false);
        RefreshInventory ();
        DataManager.instance.SaveGameProgress ();

        // Only a running upgrade gets the notification and the reset to 100; the in-memory
        // itemTypeID and itemLevelID fields keep their values.
        if (PlayerPrefs.GetInt ("ActiveUpgrade", 100) != 100) {
            Debug.Log ("Activeupgrade Finish upgrade 111 : " + PlayerPrefs.GetInt ("ActiveUpgrade", 100));

            NotificationManager.Instance.ShowNotification ("Upgrade Skill Finished");
            PlayerPrefs.SetInt ("ActiveUpgrade", 100);
            PlayerPrefs.SetInt ("itemTypeID", 0);
            PlayerPrefs.SetInt ("itemLevelID", 0);

            // Saving the moment again moves the reference point that CheckDate measures from.
            SaveDate ();
        }
    }

    /// <summary>
    /// Pays priceSkipTime and sets the timer to 1 second, so Update reaches zero about a second
    /// later and FinishUpgrade applies the level. This ends the upgrade only while the stored
    /// timeOver is 0, since otherwise Update does not count down.
    /// </summary>
    void SkipFinishUpgrade (int itemNumber) {
        int gems = DataManager.instance.progress.Gems;
        Debug.Log ("Jumlah gems = " + gems);
        Debug.Log ("Price skip time = " + lstUpgradeItem[itemNumber].priceSkipTime);
        if (gems >= lstUpgradeItem[itemNumber].priceSkipTime) {
            buttonComplete.gameObject.SetActive (false);
            DataManager.instance.progress.Gems -= lstUpgradeItem[itemNumber].priceSkipTime;
            DataManager.instance.SaveGameProgress ();

            timer = 1;
            EventManager.TriggerEvent ("LevelButtonRefresh", null, null);
        } else {
            NotificationManager.Instance.ShowNotification ("Not enough gems");
        }
    }

    /// <summary>
    /// Wires each item button and fills its star label; the counter rises with the foreach so item
    /// i gets index i.
    /// </summary>
    void AddListenerBtnInfo () {
        int itemNumber = 0;
        foreach (UpgradeItem u in lstUpgradeItem) {
            // The index goes through a separate method so each lambda captures its own parameter
            // copy; capturing itemNumber directly would leave every listener reading its final
            // value.
            AddListener (itemNumber);

            // Child 0 is hidden and child 1 gets the star requirement as text; RefreshInventory
            // later toggles both by state.
            u.buttonItem.gameObject.transform.GetChild (0).gameObject.SetActive (false);
            u.buttonItem.gameObject.transform.GetChild (1).GetComponent<Text> ().text = lstUpgradeItem[itemNumber].starRequired.ToString ();

            itemNumber++;
        }
    }

    void AddListener (int i) {
        lstUpgradeItem[i].buttonItem.onClick.AddListener (() => ShowInfo (i));
    }

    /// <summary>
    /// Recomputes every item button's state from saved levels and total stars. Each item starts in
    /// the locked state and is promoted in steps, so the last state method applied wins.
    /// </summary>
    void RefreshInventory () {
        int barrackLevel = DataManager.instance.progress.levelBarrack;
        int archerLevel = DataManager.instance.progress.levelArcher;
        int cannonLevel = DataManager.instance.progress.levelCannon;
        int mageLevel = DataManager.instance.progress.levelMage;
        int fireStormLevel = DataManager.instance.progress.levelSpellFireStorm;
        int darkSwordLevel = DataManager.instance.progress.levelSpellDarkSword;
        jmlGems = DataManager.instance.progress.Gems;

        // Reset before summing so repeated calls do not accumulate; an empty openedLevelsStar
        // gives 0 stars.
        jmlStar = 0;
        foreach (var i in DataManager.instance.progress.openedLevelsStar) {
            jmlStar += i;
        }

        for (int a = 0; a < lstUpgradeItem.Length; a++) {
            ItemSkillTreeDisablePurchase (a);

            // Enough stars promote the item to the child-4 state. Within its skill type, an item
            // of level N then becomes purchasable when the stored level is at least N-1, and
            // purchased when it is at least N. Example: stored Barrack level 2 marks One and Two
            // purchased, Three purchasable, and leaves Four in the child-4 state.
            if (lstUpgradeItem[a].starRequired <= jmlStar) {
                ItemSkillTreeCanPurchaseDisable (a);
                if (lstUpgradeItem[a].skillType == UpgradeItem.SkillType.Barrack) {
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.One) {
                        // Level One needs no earlier level, so any stored level of 0 or more makes
                        // it purchasable.
                        if (barrackLevel >= 0) {
                            ItemSkillTreeCanPurchase (a);
                            if (barrackLevel >= 1) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Two) {
                        if (barrackLevel >= 1) {
                            ItemSkillTreeCanPurchase (a);
                            if (barrackLevel >= 2) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Three) {
                        if (barrackLevel >= 2) {
                            ItemSkillTreeCanPurchase (a);
                            if (barrackLevel >= 3) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Four) {
                        if (barrackLevel >= 3) {
                            ItemSkillTreeCanPurchase (a);
                            if (barrackLevel >= 4) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                }

                if (lstUpgradeItem[a].skillType == UpgradeItem.SkillType.Archer) {
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.One) {
                        if (archerLevel >= 0) {
                            ItemSkillTreeCanPurchase (a);
                            if (archerLevel >= 1) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Two) {
                        if (archerLevel >= 1) {
                            ItemSkillTreeCanPurchase (a);
                            if (archerLevel >= 2) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Three) {
                        if (archerLevel >= 2) {
                            ItemSkillTreeCanPurchase (a);
                            if (archerLevel >= 3) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Four) {
                        if (archerLevel >= 3) {
                            ItemSkillTreeCanPurchase (a);
                            if (archerLevel >= 4) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                }

                if (lstUpgradeItem[a].skillType == UpgradeItem.SkillType.Cannon) {
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.One) {
                        if (cannonLevel >= 0) {
                            ItemSkillTreeCanPurchase (a);
                            if (cannonLevel >= 1) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Two) {
                        if (cannonLevel >= 1) {
                            ItemSkillTreeCanPurchase (a);
                            if (cannonLevel >= 2) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Three) {
                        if (cannonLevel >= 2) {
                            ItemSkillTreeCanPurchase (a);
                            if (cannonLevel >= 3) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Four) {
                        if (cannonLevel >= 3) {
                            ItemSkillTreeCanPurchase (a);
                            if (cannonLevel >= 4) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                }

                if (lstUpgradeItem[a].skillType == UpgradeItem.SkillType.Mage) {
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.One) {
                        if (mageLevel >= 0) {
                            ItemSkillTreeCanPurchase (a);
                            if (mageLevel >= 1) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Two) {
                        if (mageLevel >= 1) {
                            ItemSkillTreeCanPurchase (a);
                            if (mageLevel >= 2) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Three) {
                        if (mageLevel >= 2) {
                            ItemSkillTreeCanPurchase (a);
                            if (mageLevel >= 3) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Four) {
                        if (mageLevel >= 3) {
                            ItemSkillTreeCanPurchase (a);
                            if (mageLevel >= 4) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                }

                if (lstUpgradeItem[a].skillType == UpgradeItem.SkillType.FireStorm) {
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.One) {
                        if (fireStormLevel >= 0) {
                            ItemSkillTreeCanPurchase (a);
                            if (fireStormLevel >= 1) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Two) {
                        if (fireStormLevel >= 1) {
                            ItemSkillTreeCanPurchase (a);
                            if (fireStormLevel >= 2) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Three) {
                        if (fireStormLevel >= 2) {
                            ItemSkillTreeCanPurchase (a);
                            if (fireStormLevel >= 3) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Four) {
                        if (fireStormLevel >= 3) {
                            ItemSkillTreeCanPurchase (a);
                            if (fireStormLevel >= 4) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                }

                if (lstUpgradeItem[a].skillType == UpgradeItem.SkillType.DarkSword) {
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.One) {
                        if (darkSwordLevel >= 0) {
                            ItemSkillTreeCanPurchase (a);
                            if (darkSwordLevel >= 1) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Two) {
                        if (darkSwordLevel >= 1) {
                            ItemSkillTreeCanPurchase (a);
                            if (darkSwordLevel >= 2) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Three) {
                        if (darkSwordLevel >= 2) {
                            ItemSkillTreeCanPurchase (a);
                            if (darkSwordLevel >= 3) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                    if (lstUpgradeItem[a].levelSkill == UpgradeItem.LevelSkill.Four) {
                        if (darkSwordLevel >= 3) {
                            ItemSkillTreeCanPurchase (a);
                            if (darkSwordLevel >= 4) {
                                ItemSkillTreePurchased (a);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Purchased state: only child 3 is shown. None of the four state methods touches child 2, so
    /// the selection marker set by ShowInfo survives a refresh.
    /// </summary>
    void ItemSkillTreePurchased (int i) {
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (0).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (1).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (3).gameObject.SetActive (true);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (4).gameObject.SetActive (false);
    }

    /// <summary>
    /// Purchasable state: children 0, 1, 3 and 4 are all hidden.
    /// </summary>
    void ItemSkillTreeCanPurchase (int i) {
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (0).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (1).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (3).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (4).gameObject.SetActive (false);
    }

    /// <summary>
    /// Stars are met but the level is not yet reachable: only child 4 is shown.
    /// </summary>
    void ItemSkillTreeCanPurchaseDisable (int i) {
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (0).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (1).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (3).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (4).gameObject.SetActive (true);
    }

    /// <summary>
    /// Locked by stars: children 0 and 1 are shown, child 1 holding the star requirement text set
    /// in AddListenerBtnInfo.
    /// </summary>
    void ItemSkillTreeDisablePurchase (int i) {
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (0).gameObject.SetActive (true);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (1).gameObject.SetActive (true);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (3).gameObject.SetActive (false);
        lstUpgradeItem[i].buttonItem.gameObject.transform.GetChild (4).gameObject.SetActive (false);
    }

}
