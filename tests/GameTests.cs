/*
 * Drives the game's scenes the way play does: each test loads a scene, clicks named objects, runs
 * frames of a given length, and then checks texts, button states, objects and the saved progress
 * in DataManager. The constructor clears the saved preferences, so each test starts without
 * progress. Start and Click put the setup and the input steps in a fixed order. The last test
 * checks EventManager directly, without loading a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene of the example's build list, clicks and runs frames as the start does.
/// </summary>
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test and saved
	/// progress from one test never reaches the next.
	/// </summary>
	public GameTests () {
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>Loads the scene; with setProgress, the progress is changed, saved and the scene loaded again.</summary>
	static void Start (string scene, Action<GameProgress> setProgress = null) {
		// The first load creates DataManager.instance, whose progress the setup callback then
		// changes.
		Engine.Load (scene);
		if (setProgress != null) {
			setProgress (DataManager.instance.progress);
			DataManager.instance.SaveGameProgress ();
			// Loading again after the save makes the scene start from the changed progress, as it
			// would after a restart.
			Engine.Load (scene);
		}
	}

	static void Click (string name) {
		Host.Click (GameObject.Find (name));
		// A zero-length frame after each click lets per-frame code react to the click without
		// moving any timer forward.
		Engine.Frame (0f);
	}

	static string Shown (string name) => GameObject.Find (name).GetComponent<Text> ().text;
	static GameProgress Progress => DataManager.instance.progress;

	[Fact]
	public void SplashLoadsMenuAfterItsDelay () {
		Start ("Splash");
		// At 1.5 seconds the splash is still shown; by 2.5 seconds the menu is loaded, so the
		// delay lies between the two.
		Engine.Frame (1.5f);
		Assert.Equal ("Splash", Engine.activeScene);
		Engine.Frame (1f);
		Assert.Equal ("Menu", Engine.activeScene);
	}

	[Fact]
	public void InternetStatsFollowsReachability () {
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Start ("Menu");
		Assert.True (InternetStats.Instance.Online);
		Application.internetReachability = NetworkReachability.NotReachable;
		InternetStats.Instance.CheckConnection ();
		Assert.False (InternetStats.Instance.Online);
	}

	[Fact]
	public void LevelButtonsUnlockUpToOneAfterTheOpenedLevels () {
		// With three opened levels the fourth button can be clicked and the fifth cannot.
		Start ("Menu", p => p.openedLevels.AddRange (new[] { 1, 2, 3 }));
		Assert.True (GameObject.Find ("Level4").GetComponent<Button> ().interactable);
		Assert.False (GameObject.Find ("Level5").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void ProgressAndBoughtGemsSurviveARestart () {
		Start ("Shop");
		ShopManager.instance.BuyGems (25);
		// The test never saves, so the 25 gems it finds after the reload show that BuyGems saves
		// the progress itself.
		Engine.Load ("Shop");
		Assert.Equal (25, Progress.Gems);
	}

	[Fact]
	public void ShopShowsAnItemAndBuysItWithEnoughGems () {
		Start ("Shop", p => p.Gems = 30);
		Click ("MageInfo");
		Assert.Equal (("Mage", "One more Mage item for the levels.", "30"), (Shown ("ItemName"), Shown ("ItemDesc"), Shown ("ItemPrice")));
		Click ("Buy");
		Assert.Equal (("1", "Mage Item Increased!"), (Shown ("MageCount"), Shown ("Notification")));
		Assert.NotNull (GameObject.Find ("MageImage"));
		Engine.Load ("Shop");
		// The price of 30 took all 30 gems.
		Assert.Equal ((0, 1), (Progress.Gems, Progress.itemAddDamageMage));

		// After the reload no item has been picked. With 0 gems the purchase is refused, and
		// itemAddGold stays at 0.
		Click ("Buy");
		Assert.Equal ("not enough gems", Shown ("Notification"));
		Assert.Equal ((0, 0), (Progress.Gems, Progress.itemAddGold));
	}

	/// <summary>Names of the item's active state children: Lock and Stars, Purchased or StarsMet; none when buyable.</summary>
	static string Marks (string item) {
		Transform button = GameObject.Find (item).transform;
		// Only the first five children are read, and Selected is skipped. The result is an empty
		// string when no mark is shown.
		return string.Join (" ", Enumerable.Range (0, 5).Select (button.GetChild).Where (c => c.gameObject.activeSelf && c.name != "Selected").Select (c => c.name));
	}

	[Fact]
	public void SkillTreeItemsShowStarsAndLevels () {
		// The two levels with three stars each give 6 stars in all, and levelCannon 1 marks
		// Cannon1 as bought.
		Start ("SkillTree", p => { p.openedLevelsStar.AddRange (new[] { 3, 3 }); p.levelCannon = 1; });
		Assert.Equal ("Lock Stars", Marks ("DarkSword1"));
		Assert.Equal ("", Marks ("FireStorm1"));
		Assert.Equal ("StarsMet", Marks ("Archer2"));
		Assert.Equal ("Purchased", Marks ("Cannon1"));
	}

	[Fact]
	public void SkillUpgradeRunsItsTimeOrIsCompletedForGems () {
		Start ("SkillTree", p => p.Gems = 200);
		Click ("Archer1");
		Click ("Buy");
		// 200 - 150 = 50 gems for the first level of Archer1.
		Assert.Equal (150, Progress.Gems);
		Assert.NotNull (GameObject.Find ("Complete"));
		Click ("Cannon1");
		Click ("Buy");
		// Only one upgrade can run at a time.
		Assert.Equal ("Not yet!, Finish the last upgrade first", Shown ("Notification"));
		Engine.Frame (2.5f);
		// After 2.5 seconds the upgrade is still running; after 3.5 seconds and a zero frame the
		// level has risen, so it takes between those times.
		Assert.Equal (0, Progress.levelArcher);
		Engine.Frame (1f);
		Engine.Frame (0f);
		Assert.Equal ((1, "Upgrade Skill Finished", "Purchased"), (Progress.levelArcher, Shown ("Notification"), Marks ("Archer1")));

		Click ("Cannon1");
		Click ("Buy");
		Click ("Complete");
		Engine.Frame (1f);
		Engine.Frame (0f);
		// Buying Cannon1 and completing it at once cost 150 - 80 = 70 gems.
		Assert.Equal ((80, 1), (Progress.Gems, Progress.levelCannon));
	}

	[Fact]
	public void SkillUpgradeGoesOnCountingAfterARestart () {
		Start ("SkillTree", p => p.Gems = 50);
		Click ("Archer1");
		Click ("Buy");
		// The game stays closed for a second.
		PlayerPrefs.SetString ("SkillTreeDate", DateTime.Now.AddSeconds (-1).ToBinary ().ToString ());
		Engine.Load ("SkillTree");
		Engine.Frame (0f);
		Assert.Equal ("00:00:01", Shown ("Time"));
		Assert.NotNull (GameObject.Find ("Complete"));
		// Two more seconds finish the upgrade.
		Engine.Frame (2f);
		Engine.Frame (0f);
		Assert.Equal (1, Progress.levelArcher);
	}

	[Fact]
	public void TimeCounterIsFreeUntilReset () {
		Start ("Shop");
		Engine.Frame (0f);
		Assert.Equal ("Free", Shown ("Clock"));
		Assert.True (GameObject.Find ("Reset").GetComponent<Button> ().interactable);
		Click ("Reset");
		Engine.Frame (1f);
		// One second after the reset the clock shows 00:00:08, and Reset stays off while the clock
		// counts.
		Assert.Equal ("00:00:08", Shown ("Clock"));
		Assert.False (GameObject.Find ("Reset").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void SpellsBarHoldsCopiesOfTheAllowedSpellsOnly () {
		Start ("Level");
		Engine.Frame (0f);
		Transform folder = GameObject.Find ("Spells").transform;
		// Clone names show these are copies of prefabs; the order is checked as well.
		Assert.Equal (new[] { "FireStormSpell(Clone)", "DarkSwordSpell(Clone)" }, Enumerable.Range (0, folder.childCount).Select (i => folder.GetChild (i).name));
	}

	static Vector2 EnemyPosition => GameObject.Find ("Enemy").transform.position;

	[Fact]
	public void TeleportMovesTheEnemyBackAlongItsPath () {
		Start ("Level");
		Engine.Frame (4f);
		Click ("TeleportAction");
		// After 4 seconds, the teleport puts the enemy at (1, 0). It then moves one unit in the
		// next 2 seconds, and no Teleport clone is left in the scene.
		Assert.Equal ((1f, 0f), (EnemyPosition.x, EnemyPosition.y));
		Assert.Null (GameObject.Find ("Teleport(Clone)"));
		Engine.Frame (2f);
		Assert.Equal ((2f, 0f), (EnemyPosition.x, EnemyPosition.y));
	}

	[Fact]
	public void SpecialStrikeFiresOneBulletAtTheEnemy () {
		Start ("Level");
		Click ("StrikeAction");
		// Single needs exactly one root whose name starts with Bullet or Arrow. The name check
		// that follows shows the strike used a prefab other than the archer's Arrow.
		Transform bullet = Engine.roots.Single (r => r.name.StartsWith ("Bullet") || r.name.StartsWith ("Arrow"));
		AttackRanged archer = UnityEngine.Object.FindObjectOfType<AttackRanged> ();
		Vector2 aim = EnemyPosition - (Vector2) archer.transform.position;
		Assert.Equal (("Bullet(Clone)", "Arrow"), (bullet.name, archer.arrowPrefab.name));
		// For a rotation about z alone, z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) gives θ.
		// That angle must match the direction to the enemy to 4 decimals.
		Assert.Equal (Mathf.Atan2 (aim.y, aim.x), 2 * Mathf.Atan2 (bullet.rotation.z, bullet.rotation.w), 4);
	}

	[Fact]
	public void TowerActionsNeedTheirIconShownAndAnEnemyInRange () {
		Start ("Level");
		// Child 0 is the action's icon. With it hidden, the click fires nothing.
		GameObject.Find ("StrikeAction").transform.GetChild (0).gameObject.SetActive (false);
		Click ("StrikeAction");
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		// Twenty one-second frames take the enemy past the tower's reach, so the teleport leaves
		// it where it was.
		for (int i = 0; i < 20; i++) {
			Engine.Frame (1f);
		}
		Vector2 before = EnemyPosition;
		Click ("TeleportAction");
		Assert.Equal (before, EnemyPosition);
		Assert.Null (GameObject.Find ("TeleportFx(Clone)"));
	}

	[Fact]
	public void OffsetPositionGoesBackAcrossWaypointsAndStopsAtTheFirst () {
		Start ("Level");
		Pathway path = UnityEngine.Object.FindObjectOfType<Pathway> ();
		Waypoint[] waypoints = path.GetComponentsInChildren<Waypoint> ();
		Waypoint destination = waypoints[2];
		// Going back 2 units from (4, 1) gives (3, 0) and sets the target back to waypoints[1].
		// Going back 5 more stops at waypoints[0] at (0, 0).
		Vector2 back = path.GetOffsetPosition (ref destination, new Vector2 (4, 1), 2f);
		Assert.Equal ((3f, 0f, waypoints[1]), (back.x, back.y, destination));
		back = path.GetOffsetPosition (ref destination, back, 5f);
		Assert.Equal ((0f, 0f, waypoints[0]), (back.x, back.y, destination));
	}

	[Fact]
	public void EventListenersGetObjectAndStringUntilTheyStop () {
		var got = new List<(GameObject, string)> ();
		UnityAction<GameObject, string> listener = (obj, param) => got.Add ((obj, param));
		GameObject sender = new GameObject ("Sender");
		EventManager.StartListening ("Test", listener);
		EventManager.TriggerEvent ("Test", sender, "first");
		EventManager.TriggerEvent ("Other", sender, "other");
		EventManager.StopListening ("Test", listener);
		EventManager.TriggerEvent ("Test", sender, "late");
		// Only "first" arrives: "Other" has no listener, and "late" is sent after StopListening.
		Assert.Equal (new[] { (sender, "first") }, got);
	}
}
