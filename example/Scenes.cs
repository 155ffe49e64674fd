/*
 * Builds each scene's object tree in code when the scene loads. Every object comes from obj, which
 * parents it and sets it shown or hidden before anything is added; small helpers then add a Text,
 * Image, Button, collider or IAP button. Components are linked by assigning their public fields
 * directly. Many panels start hidden so that controllers can switch them on with SetActive.
 * mainMenu gathers every controller on one SharedContent and builds its tracks through track once
 * the Levels object exists.
 */
using System.Linq;
using System.Reflection;
using GVNativeIAP;
using IxviDor;
using RoadDirections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code: the objects, their components and the values the
/// inspector would hold, with blank placeholder art named after its use.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Builds the splash scene with the plugin managers and the cash shop; nextScene goes to the
	/// SplashScreen, and Host.start fills it from the first command-line argument or MainMenu.
	/// </summary>
	public static void splash (string nextScene) {
		obj ("Splash").AddComponent<SplashScreen> ().nextScene = nextScene;
		GameObject plugins = obj ("Plugins");
		plugins.AddComponent<GVAllPluginsDonotDestroy> ();
		GVAdsManager ads = obj ("Ads", plugins).AddComponent<GVAdsManager> ();
		ads._bannerAdUnits = new string[] { "banner_unit" };
		ads._interstitialAdUnits = new string[] { "interstitial_unit", "interstitial_unit_2" };
		ads._rewardedVideoAdUnits = new string[] { "rewarded_unit", "rewarded_unit_2" };
		obj ("Analytics", plugins).AddComponent<GVAnalyticsManager> ();
		obj ("OneSignal", plugins).AddComponent<OneSignalInitialize> ();

		GameObject cashGo = obj ("CashBundles");
		cashBundlesManager cash = cashGo.AddComponent<cashBundlesManager> ();
		// The shop canvas starts hidden. cashBundlesManager holds it as its canvas and the
		// IN_APP_GameCont as its script, so both links are set before any shop call.
		GameObject shop = cash.canvasGameobject = obj ("CashShop", cashGo, false);
		IN_APP_GameCont inApp = cash.InAppScript = shop.AddComponent<IN_APP_GameCont> ();
		GameObject main = inApp.panelMain = obj ("ShopMain", shop);
		// Each entry's gameCashToGive is the coins granted, and its two texts are what the box
		// shows. Entry i pairs with Bundle i and product cash_bundle_i below, so index 1 gives
		// 1500 for $1.99.
		inApp.listCashes = new IN_APP_GameCont.cashD[] {
			new IN_APP_GameCont.cashD { gameCashToGive = 500, gameCashText = "500", actualCashText = "$0.99" },
			new IN_APP_GameCont.cashD { gameCashToGive = 1500, gameCashText = "1500", actualCashText = "$1.99" },
			new IN_APP_GameCont.cashD { gameCashToGive = 5000, gameCashText = "5000", actualCashText = "$4.99" },
		};
		inApp.pCashesBoxes = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Copies the counter so each closure keeps its own value; otherwise every lambda would
			// share i and see 3 when a box is clicked after the loop.
			int index = i;
			GameObject box = obj ("Bundle" + i, main);
			obj ("BundleIcon" + i, box);
			text ("BundleCash" + i, box);
			text ("BundlePrice" + i, box);
			inApp.pCashesBoxes [i] = box.transform;
			GVIAPButton iap = iapButton (box, "cash_bundle_" + i, () => inApp.giveReward_ofIAP (index), inApp.onFail);
			// Listeners run in the order they were added, so a click calls ButtonCashIAP before
			// the purchase, and a successful purchase then calls giveReward_ofIAP with the same
			// index.
			button (box, () => inApp.ButtonCashIAP (index), iap.purchaseProduct);
		}
		inApp.noAds_ID_IAP = "no_ads";
		inApp.ID_IAP_allVehicles = "all_vehicles";
		GVIAPButton noAds = iapButton (obj ("NoAds", main), inApp.noAds_ID_IAP, inApp.IAP_noAds_success, inApp.onFail);
		button (noAds.gameObject, inApp.zClixk_noAds, noAds.purchaseProduct);
		// Restore sells no single product, so it gets an empty id; it answers through onRestore,
		// wired next, rather than through the purchase events.
		GVIAPButton restore = iapButton (obj ("Restore", main), "", null, null);
		restore.onRestore.AddListener (inApp.IAP_restoreButton_success);
		button (restore.gameObject, inApp.zClixk_restore, restore.restorePurchases);
		// Unlike the bundles, these two get no Button, so no click starts their purchase; they are
		// reached only through IAP_unlockButtons or by name.
		inApp.IAP_unlockButtons = new GVIAPButton[] {
			iapButton (obj ("UnlockAll", shop), "unlock_all", inApp.giveReward_UNLOCK_ALL_ofIAP, inApp.onFail),
			iapButton (obj ("UnlockVehicles", shop), inApp.ID_IAP_allVehicles, () => inApp.giveReward_UNLOCK_ALL_Vehicles (0), inApp.onFail),
		};
		inApp.panelConfirmation = obj ("Confirmation", shop, false);
		inApp.confirmCash = text ("ConfirmCash", inApp.panelConfirmation);
		inApp.blackOut = obj ("Wait", shop, false);

		rewardsByVideos rewards = obj ("Rewards", main).AddComponent<rewardsByVideos> ();
		rewards.buttons = new GameObject[2];
		rewards.texts_ = new Text[2];
		for (int i = 0; i < 2; i++) {
			int index = i;
			rewards.buttons [i] = obj (i == 0 ? "ClaimBtn" : "VideosBtn", rewards.gameObject);
			// The Text sits on the button object itself, so the text screen shows it on the
			// button's own line.
			rewards.texts_ [i] = rewards.buttons [i].AddComponent<Text> ();
			button (rewards.buttons [i], () => rewards.functionVideo (index));
		}
	}

	/// <summary>
	/// Builds the menu scene: the sound manager, the menu's screens under one Canvas, the hidden
	/// bus kept as the game manager's vehicle, and the tracks.
	/// </summary>
	public static void mainMenu () {
		GameObject soundGo = obj ("SoundManager");
		// No field holds this first source, so it is the one that GetComponent<AudioSource> on
		// this object finds; the three after it are assigned by name.
		soundGo.AddComponent<AudioSource> ();
		GTSoundManager sound = soundGo.AddComponent<GTSoundManager> ();
		sound.audioSourceBG = soundGo.AddComponent<AudioSource> ();
		sound.audioSourceSuccess = soundGo.AddComponent<AudioSource> ();
		sound.audioSourceClockTicking = soundGo.AddComponent<AudioSource> ();
		// GetFields with no flags gives the public fields, static ones included. Every public
		// AudioClip field therefore gets a blank clip named after it, so a field turn gets a clip
		// named turn.
		foreach (FieldInfo f in typeof (GTSoundManager).GetFields ().Where (f => f.FieldType == typeof (AudioClip))) {
			f.SetValue (sound, new AudioClip { name = f.Name });
		}

		GameObject canvas = obj ("Canvas");
		// SharedContent is the hub: each controller below is stored on it and given it back as
		// sharedContent, and that is how one screen opens another.
		SharedContent shared = canvas.AddComponent<SharedContent> ();
		GameObject menuGo = obj ("MainMenu", canvas);
		MainMenuController menu = shared.mainMenu = menuGo.AddComponent<MainMenuController> ();
		menu.sharedContent = shared;
		menu.myCashText = text ("Cash", menuGo);
		menu.tuttorialPanel = obj ("Tutorial", menuGo, false);
		SettingExitController settings = menuGo.AddComponent<SettingExitController> ();
		settings.settingPanel = obj ("SettingPanel", menuGo, false);
		settings.musicOn = sprite ("musicOn");
		settings.musicOff = sprite ("musicOff");
		settings.soundOn = sprite ("soundOn");
		settings.soundOff = sprite ("soundOff");
		// Both icons start on the on sprite.
		settings.musicImg = image ("MusicIcon", settings.settingPanel, settings.musicOn).gameObject;
		settings.soundImg = image ("SoundIcon", settings.settingPanel, settings.soundOn).gameObject;
		settings.exitPanel = obj ("ExitPanel", menuGo, false);

		// This screen and the ones after it start hidden; the controllers swap them with
		// SetActive.
		GameModesController modes = shared.gameModes = obj ("GameModes", canvas, false).AddComponent<GameModesController> ();
		modes.sharedContent = shared;
		modes.freeModeImg = image ("FreeMode", modes.gameObject, sprite ("freeMode"));
		modes.chellangeModeImg = image ("ChallangeMode", modes.gameObject, sprite ("challangeMode"));
		modes.freeModeSpriteSelected = sprite ("freeModeSelected");
		modes.chellangeModeSpriteSelected = sprite ("challangeModeSelected");

		GameObject vehicalsGo = obj ("VehicalSelection", canvas, false);
		VehicalSelectionController vehicals = shared.vehicalSelection = vehicalsGo.AddComponent<VehicalSelectionController> ();
		vehicals.sharedContent = shared;
		// Vehicle 0 has price 0 and is unlocked from the start; vehicle 1 costs 100 coins. Both
		// lock images start active, and the picker's OnEnable hides Lock0 once the screen is
		// shown.
		vehicals.vehicals = new VehicalInfo[] {
			new VehicalInfo { maxSteeringAngle = 40, clutchInertia = 0.25f, maxSpeed = 120, lockImg = obj ("Lock0", vehicalsGo) },
			new VehicalInfo { maxSteeringAngle = 35, clutchInertia = 0.2f, maxSpeed = 140, price = 100, lockImg = obj ("Lock1", vehicalsGo) },
		};
		shared.trackSelection = obj ("TrackSelection", canvas, false).AddComponent<TrackSelectionController> ();
		shared.trackSelection.sharedContent = shared;

		GameObject gameplay = obj ("Gameplay", canvas, false);
		GameManager game = shared.gameManager = gameplay.AddComponent<GameManager> ();
		// GameplayUI is made with new, not added to an object; it gathers the gameplay screen's
		// objects and reaches the game manager through SharedContent.
		GameplayUI ui = shared.gameplayUI = new GameplayUI ();
		game.sharedContent = shared;
		ui.gameplayPanel = gameplay;
		ui.totalCoinsText = text ("Coins", gameplay).gameObject;
		GameObject timerGo = obj ("Timer", gameplay);
		timerGo.AddComponent<Image> ().sprite = sprite ("clock");
		game.timerScript = timerGo.AddComponent<FTimer> ();
		game.timerScript.timeText = text ("Time", timerGo);
		game.timeProgressScript = obj ("TimeBar", gameplay, false).AddComponent<TimeProgressController> ();
		game.timeProgressScript.fill = obj ("Fill", game.timeProgressScript.gameObject).GetComponent<RectTransform> ();
		// The fill is 200 wide and 20 high. Host.printScreen prints any non-zero width, so this is
		// how the bar appears on the text screen.
		game.timeProgressScript.fill.sizeDelta = new Vector2 (200, 20);
		game.progressbar = obj ("Progress", gameplay).AddComponent<ProgressBarController> ();
		game.progressbar.scrollbar = game.progressbar.gameObject.AddComponent<Scrollbar> ();
		// Each flash object hides itself a set time after it is shown: 0.9 s for the start
		// counter, 1.5 s for the faces and 1 s for the turn arrows.
		game.startCounterText = flash ("StartCounter", gameplay, 0.9f).AddComponent<Text> ();
		game.smileEmojie = flash ("Smile", gameplay, 1.5f);
		game.angryEmojie = flash ("Angry", gameplay, 1.5f);
		// The arrows are made once here and handed to every track's road directions, so all tracks
		// share them.
		GameObject leftArrow = flash ("LeftArrow", gameplay, 1);
		GameObject rightArrow = flash ("RightArrow", gameplay, 1);
		ui.pausePanel = obj ("PausePanel", gameplay, false);
		ui.trackCompletePanel = obj ("CompletePanel", gameplay, false);
		ui.trackCompleteRewardText = text ("Reward", ui.trackCompletePanel).gameObject;
		ui.lvlCmpCurrentText = text ("CurrentTime", ui.trackCompletePanel).gameObject;
		ui.lvlCmpBestText = text ("BestTime", ui.trackCompletePanel).gameObject;
		ui.trackFailPanel = obj ("FailPanel", gameplay, false);
		ui.lvlFailBestText = text ("FailBestTime", ui.trackFailPanel).gameObject;
		ui.watchVideoPanel = obj ("WatchVideoPanel", gameplay, false);
		button (obj ("PauseBtn", gameplay), game.pauseBtnClick);
		button (obj ("Resume", ui.pausePanel), game.resumeBtnClick);
		// Each of the three panels gets its own Restart and Home button, and all of them are wired
		// to the same two handlers.
		foreach (GameObject panel in new GameObject[] { ui.pausePanel, ui.trackCompletePanel, ui.trackFailPanel }) {
			button (obj ("Restart", panel), game.restartBtnClick);
			button (obj ("Home", panel), game.homeBtnClick);
		}
		button (obj ("WatchVideo", ui.watchVideoPanel), game.watchVideoContinue);
		game.rumgScript = obj ("RateUsPanel", canvas, false).AddComponent<RUMGController> ();
		// The panel is the controller's own object, so rateUsYes and rateUsNo hide the controller
		// along with it.
		game.rumgScript.rateUsPannel = game.rumgScript.gameObject;

		// The bus has no parent and stays hidden as a template; the RCC.SpawnRCC shown here
		// activates the copy it makes.
		GameObject bus = obj ("Bus", null, false);
		game.vehical = bus.AddComponent<RCC_CarControllerV3> ();
		ChangeBusMaterial paint = bus.AddComponent<ChangeBusMaterial> ();
		paint.useColor = true;
		paint.colors = new Color[] { new Color (1, 0.8f, 0), new Color (0.2f, 0.4f, 1) };
		paint.mats = new Material[] { new Material { name = "busBody" } };

		// levelsScript must be set before the tracks are built, because track parents each one
		// under game.levelsScript's object.
		game.levelsScript = obj ("Levels").AddComponent<Levels> ();
		// Track 0 has 150 seconds of challenge time and track 1 has 120.
		game.levelsScript.levelInfos = new LevelInfo[] {
			track (0, 150, game, leftArrow, rightArrow),
			track (1, 120, game, leftArrow, rightArrow),
		};
	}

	/// <summary>
	/// A track: its start, four road checkpoints from start to finish, a timed checkpoint, a left
	/// and a right turn, the finish and a traffic car.
	/// </summary>
	static LevelInfo track (int number, float challangeTime, GameManager game, GameObject leftArrow, GameObject rightArrow) {
		// The track root starts hidden, so Unity holds back Awake on the components added to it
		// until it is shown. By then distCheckpoints is filled, which FRoadDistCalController's
		// Awake needs to number them.
		GameObject env = obj ("Track" + number, game.levelsScript.gameObject, false);
		LevelInfo info = new LevelInfo { environment = env, challangeTime = challangeTime };
		// The start is solid, not a trigger, so touching it through Host.run sends a collision
		// rather than a trigger entry.
		info.startingPos = place ("Start", env, 0, 0, false).transform;
		info.roadDistCalScript = env.AddComponent<FRoadDistCalController> ();
		info.roadDistCalScript.gameManager = game;
		// Road points in road order. Legs of 300, 200 and 200 give a road of 700, so passing Road1
		// reports 300/700 (about 0.43), Road2 reports 500/700 (about 0.71), and Road3 completes
		// the progress.
		info.roadDistCalScript.distCheckpoints = new FRoadDistCheckpointInfo[] {
			place ("Road0", env, 0, 0).AddComponent<FRoadDistCheckpointInfo> (),
			place ("Road1", env, 0, 300).AddComponent<FRoadDistCheckpointInfo> (),
			place ("Road2", env, 200, 300).AddComponent<FRoadDistCheckpointInfo> (),
			place ("Road3", env, 200, 500).AddComponent<FRoadDistCheckpointInfo> (),
		};
		// Found by its Checkpoint tag, with checkpointTime 20; it lies on the first leg between
		// Road0 and Road1.
		GameObject checkpoint = place ("Checkpoint", env, 0, 250);
		checkpoint.tag = "Checkpoint";
		checkpoint.AddComponent<CheckpointInf> ().checkpointTime = 20;
		info.roadDirectionsScript = env.AddComponent<RoadDirectionsController> ();
		// Each list holds one point. VehicalRoadDirections hands every trigger the car enters to
		// the controller, which shows an arrow only for objects found in these arrays.
		info.roadDirectionsScript.leftTurns = new GameObject[] { place ("LeftTurn", env, 0, 290) };
		info.roadDirectionsScript.rightTurns = new GameObject[] { place ("RightTurn", env, 200, 290) };
		info.roadDirectionsScript.leftArrow = leftArrow;
		info.roadDirectionsScript.rightArrow = rightArrow;
		// The finish shares Road3's spot and is known by its Finish tag.
		place ("Finish", env, 200, 500).tag = "Finish";
		// The traffic car is solid and tagged Enemy, so touching it sends the player's car a
		// collision.
		GameObject traffic = place ("Traffic", env, 5, 100, false);
		traffic.tag = "Enemy";
		traffic.AddComponent<RCC_AICarController> ();
		traffic.AddComponent<TrafficCarReset> ();
		return info;
	}

	public static void demo () {
		GameObject demoGo = obj ("Demo");
		demoGo.AddComponent<GVAllPluginsDemo> ().totalCoins = text ("Coins", demoGo, "Total Coins: 0");
		GameObject iapGo = obj ("IAPExample");
		GVIAPExample example = iapGo.AddComponent<GVIAPExample> ();
		example.responseText = text ("Response", iapGo);
		// BuyBtn gets no Button, so its purchase runs only when it is called by name, as Host.run
		// does with the line BuyBtn purchaseProduct.
		GVIAPButton buy = iapButton (obj ("BuyBtn", iapGo), "demo_item", example.itemPurchaseSuccess, example.itemPurchaseFail);
		buy.onRestore.AddListener (example.callThisEventResponse);
	}

	/// <summary>
	/// A null parent leaves the object at the root. The object is hidden or shown before any
	/// component is added, so components on hidden objects wait for activation before their Awake
	/// runs.
	/// </summary>
	static GameObject obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// An empty value still prints as the name followed by a colon on the text screen.
	/// </summary>
	static Text text (string name, GameObject parent, string value = "") {
		Text t = obj (name, parent).AddComponent<Text> ();
		t.text = value;
		return t;
	}

	static Sprite sprite (string name) {
		return new Sprite { name = name };
	}

	static Image image (string name, GameObject parent, Sprite sprite) {
		Image i = obj (name, parent).AddComponent<Image> ();
		i.sprite = sprite;
		return i;
	}

	/// <summary>
	/// A hidden object that hides itself again a while after each time it is shown.
	/// </summary>
	static GameObject flash (string name, GameObject parent, float seconds) {
		GameObject go = obj (name, parent, false);
		go.AddComponent<DisableObjectAfterTime> ().disableAfter = seconds;
		return go;
	}

	/// <summary>
	/// An object on the track that the car can meet: a trigger unless it is solid.
	/// </summary>
	static GameObject place (string name, GameObject parent, float x, float z, bool isTrigger = true) {
		// y is 0, and x and z are local to the parent. Every place carries a Collider, so the
		// car's OnTriggerEnter or OnCollisionEnter handler receives it.
		GameObject go = obj (name, parent);
		go.transform.localPosition = new Vector3 (x, 0, z);
		go.AddComponent<Collider> ().isTrigger = isTrigger;
		return go;
	}

	/// <summary>
	/// Listeners are added in argument order and run in that order on each click.
	/// </summary>
	static void button (GameObject go, params UnityAction[] onClick) {
		Button b = go.AddComponent<Button> ();
		foreach (UnityAction call in onClick) {
			b.onClick.AddListener (call);
		}
	}

	/// <summary>
	/// Wires one product's success and failure to the given calls; the caller adds any restore
	/// listener itself.
	/// </summary>
	static GVIAPButton iapButton (GameObject go, string productId, UnityAction onSuccess, UnityAction onFail) {
		GVIAPButton iap = go.AddComponent<GVIAPButton> ();
		iap.productId = productId;
		iap.onPurchaseSuccess.AddListener (onSuccess);
		iap.onPurchaseFail.AddListener (onFail);
		return iap;
	}
}
