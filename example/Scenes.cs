// The host's part: the build list, each scene built in code as the Unity editor would load it from its
// scene file, with fields set as in the inspector and blank placeholder art. Prefabs are templates
// kept under an inactive holder, so they run nothing until copied.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Engine.Load runs the action stored under a scene's name; Host.Main starts Splash when it is
/// given no name.
/// </summary>
public static class Scenes {
	public static void Register () {
		Engine.scenes["Splash"] = Splash;
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Shop"] = Shop;
		Engine.scenes["SkillTree"] = SkillTree;
		Engine.scenes["Level"] = Level;
	}

	static void Splash () {
		Splashscreen splash = Add<Splashscreen> ("Splashscreen");
		splash.sceneName = "Menu";
		splash.delayTime = 2f;
	}

	/// <summary>
	/// Each Level object gets LevelRequired 1 to 5 and a Button, so Host lists it as a button and a
	/// click on it goes through onClick while it is interactable.
	/// </summary>
	static void Menu () {
		Add<DataManager> ("DataManager");
		Add<InternetStats> ("InternetStats");
		for (int level = 1; level <= 5; level++) {
			KatalogLock levelLock = Add<KatalogLock> ("Level" + level);
			levelLock.LevelRequired = level;
			levelLock.gameObject.AddComponent<Button> ();
		}
	}

	static void Shop () {
		Add<DataManager> ("DataManager");
		Add<NotificationManager> ("NotificationManager").notificationLbl = Add<Text> ("Notification");
		ShopManager shop = Add<ShopManager> ("ShopManager");
		string[] names = { "Gold", "DefeatAttempts", "Mage", "Archer", "Cannon" };
		for (int i = 0; i < names.Length; i++) {
			// Host clicks by object name, so each info button gets its own, such as GoldInfo; the
			// five Price labels share one name, and GameObject.Find returns only the first active
			// one.
			Button info = Add<Button> (names[i] + "Info", shop.transform);
			// Writes by index, so lstInventoryItem must already hold five slots once ShopManager
			// is added; prices run 10, 20, 30, 40 and 50 from Gold to Cannon.
			shop.lstInventoryItem[i] = new InventoryItem {
				name = names[i], price = 10 * (i + 1), desc = "One more " + names[i] + " item for the levels.",
				buttonInfo = info, priceLblInfo = Add<Text> ("Price", info.transform),
				invenImage = Make (names[i] + "Image", shop.transform), invenLbl = Add<Text> (names[i] + "Count", shop.transform)
			};
		}
		shop.nameLbl = Add<Text> ("ItemName", shop.transform);
		shop.descLbl = Add<Text> ("ItemDesc", shop.transform);
		shop.priceLbl = Add<Text> ("ItemPrice", shop.transform);
		shop.buttonBuy = Add<Button> ("Buy", shop.transform);

		UpgradeTimeCounter counter = Add<UpgradeTimeCounter> ("FreeGift");
		counter.saveLocation = "FreeGiftDate";
		counter.time = 10f;
		counter.timeLabel = Add<Text> ("Clock", counter.transform);
		counter.buttonReset = Add<Button> ("Reset", counter.transform);
		counter.buttonReset.onClick.AddListener (counter.ResetClock);
		counter.onTimeFinished = new UnityEvent ();
	}

	static void SkillTree () {
		Add<DataManager> ("DataManager");
		Add<NotificationManager> ("NotificationManager").notificationLbl = Add<Text> ("Notification");
		SkillTreeManager tree = Add<SkillTreeManager> ("SkillTreeManager");
		tree.saveLocation = "SkillTreeDate";
		var items = new (string name, UpgradeItem.SkillType type, UpgradeItem.LevelSkill level, int stars)[] {
			("Barrack1", UpgradeItem.SkillType.Barrack, UpgradeItem.LevelSkill.One, 0),
			("Archer1", UpgradeItem.SkillType.Archer, UpgradeItem.LevelSkill.One, 0),
			("Archer2", UpgradeItem.SkillType.Archer, UpgradeItem.LevelSkill.Two, 3),
			("Cannon1", UpgradeItem.SkillType.Cannon, UpgradeItem.LevelSkill.One, 0),
			("Mage1", UpgradeItem.SkillType.Mage, UpgradeItem.LevelSkill.One, 0),
			("FireStorm1", UpgradeItem.SkillType.FireStorm, UpgradeItem.LevelSkill.One, 6),
			("DarkSword1", UpgradeItem.SkillType.DarkSword, UpgradeItem.LevelSkill.One, 9)
		};
		// Select is lazy, and ToArray runs it here, so the seven item buttons become the tree's
		// first children, in list order, before the Info objects below.
		tree.lstUpgradeItem = items.Select (item => {
			Button button = Add<Button> (item.name, tree.transform);
			button.gameObject.AddComponent<Image> ().sprite = new Sprite ();
			// Children in the order that SkillTreeManager indexes: lock, star label, highlight,
			// purchased, stars met.
			Make ("Lock", button.transform);
			Add<Text> ("Stars", button.transform);
			Make ("Selected", button.transform);
			Make ("Purchased", button.transform);
			Make ("StarsMet", button.transform);
			// Enums print by name, so Archer2's desc reads "Upgrades Archer to level Two.";
			// priceGems is 50 for every item.
			return new UpgradeItem {
				nameItem = item.name, priceGems = 50, upgradeTime = 3, priceSkipTime = 20, starRequired = item.stars,
				skillType = item.type, levelSkill = item.level, buttonItem = button, desc = "Upgrades " + item.type + " to level " + item.level + "."
			};
		}).ToArray ();
		tree.infoNameItem = Add<Text> ("InfoName", tree.transform);
		tree.infoIconItem = Add<Image> ("InfoIcon", tree.transform);
		tree.infoPriceGems = Add<Text> ("InfoPrice", tree.transform);
		tree.infoStarRequired = Add<Text> ("InfoStars", tree.transform);
		tree.infoDesc = Add<Text> ("InfoDesc", tree.transform);
		tree.buttonBuy = Add<Button> ("Buy", tree.transform);
		tree.buttonComplete = Add<Button> ("Complete", tree.transform);
		// SkipPrice is a child of Complete, so Host's printout hides it whenever Complete is
		// inactive.
		tree.labelPrice = Add<Text> ("SkipPrice", tree.buttonComplete.transform);
		tree.labelTime = Add<Text> ("Time", tree.transform);
		tree.requiredToUnlock = Make ("RequiredToUnlock", tree.transform);
	}

	static void Level () {
		GameObject prefabs = Make ("Prefabs", null);
		prefabs.SetActive (false);
		TeleportEffect teleport = Add<TeleportEffect> ("Teleport", prefabs.transform);
		// TeleportFx is a sibling under Prefabs, not a child of Teleport, so a copy of Teleport
		// still points at this template: Engine.Clone remaps only references into the copied tree.
		teleport.fxPrefab = Make ("TeleportFx", prefabs.transform);
		SpecialStrikeEffect strike = Add<SpecialStrikeEffect> ("SpecialStrike", prefabs.transform);
		strike.bulletPrefab = Make ("Bullet", prefabs.transform);

		LevelManager level = Add<LevelManager> ("LevelManager");
		// These icons sit under the inactive holder, so GameObject.Find and Host's printout skip
		// them until they are copied.
		level.allowedSpells.Add (Add<UserActionIcon> ("FireStormSpell", prefabs.transform).gameObject);
		level.allowedSpells.Add (Add<UserActionIcon> ("DarkSwordSpell", prefabs.transform).gameObject);
		SpellsManager spells = Add<SpellsManager> ("SpellsManager");
		spells.spellsFolder = Make ("Spells", null).transform;
		Add<UserActionIcon> ("OldSpell", spells.spellsFolder);

		Pathway path = Add<Pathway> ("Path");
		float[,] points = { { 0, 0 }, { 4, 0 }, { 4, 4 }, { 8, 4 } };
		for (int i = 0; i < points.GetLength (0); i++) {
			Add<Waypoint> ("Waypoint" + i, path.transform).transform.position = new Vector3 (points[i, 0], points[i, 1], 0);
		}

		AiStatePatrol enemy = Add<AiStatePatrol> ("Enemy");
		// Read from ProjectSettings/TagManager.asset beside the program; -1 when no layer there is
		// named Enemy.
		enemy.gameObject.layer = LayerMask.NameToLayer ("Enemy");
		enemy.gameObject.AddComponent<CircleCollider2D> ().radius = 0.3f;
		enemy.path = path;
		// Starting at the origin on Waypoint0, the enemy moves speed times Time.deltaTime, 1/128
		// per Host step of 1/64, so it reaches Waypoint1 at (4,0) after 512 frames, 8 seconds, and
		// the end at (8,4) after 24 seconds.
		enemy.destination = path.transform.GetChild (1).GetComponent<Waypoint> ();
		enemy.speed = 0.5f;

		Tower tower = Add<Tower> ("Tower");
		tower.transform.position = new Vector3 (2, 0.5f, 0);
		tower.transform.localScale = new Vector3 (2, 2, 1);
		// Physics2D.OverlapCircle multiplies the radius by the larger absolute scale, so the reach
		// is 2; TowerActionSkill.Clicked hands this collider to the spawned effect.
		tower.gameObject.AddComponent<CircleCollider2D> ().radius = 1f;
		AttackRanged archer = Add<AttackRanged> ("Archer", tower.transform);
		archer.transform.position = new Vector3 (2, 1.5f, 0);
		archer.arrowPrefab = Make ("Arrow", prefabs.transform);
		TowerAction (tower, "TeleportAction", teleport);
		TowerAction (tower, "StrikeAction", strike);
	}

	/// <summary>
	/// The action is a child of the tower so that GetComponentInParent finds it; having no Button,
	/// it is clicked by Host through OnMouseUpAsButton, which UserActionIcon turns into a
	/// UserUiClick event for the TowerAction on the same object.
	/// </summary>
	static void TowerAction (Tower tower, string name, TowerSkillEffect effect) {
		TowerActionSkill action = Add<TowerActionSkill> (name, tower.transform);
		action.effectPrefab = effect;
		action.enabledIcon = Make ("Icon", action.transform);
		action.gameObject.AddComponent<UserActionIcon> ();
	}

	/// <summary>
	/// A new object is at the world origin and SetParent keeps that, so children of the tower at
	/// (2,0.5) stay at world (0,0) unless moved, as Archer is.
	/// </summary>
	static GameObject Make (string name, Transform parent) {
		GameObject obj = new GameObject (name);
		obj.transform.SetParent (parent);
		return obj;
	}

	/// <summary>
	/// AddComponent triggers Engine.Refresh, but Refresh returns while a scene is being built, so
	/// Awake and OnEnable wait until Load has run the whole builder, after every field set here is
	/// in place.
	/// </summary>
	static T Add<T> (string name, Transform parent = null) where T : Component {
		return Make (name, parent).AddComponent<T> ();
	}
}
