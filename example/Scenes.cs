/*
 * Builds the game's scenes in code when the engine asks for one by name. Open registers Build as
 * Host's scene builder, loads a scene and runs two frames. Build clears the three shared lists and
 * hands off to the splash, menu, selection or mission builder. Each builder creates named objects,
 * adds the game's components, fills their public fields, and wires buttons to handler methods
 * through Btn in click order. Panels, Marks and Places are refilled on every build and read by
 * Commands.Show. The mission builder varies one layout by mission number: the helicopter ride, two
 * or three soldiers, and an optional villain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the game in code, as the Unity scenes would hold it: objects named and
/// tagged as the scripts look them up, every public field a script uses wired, buttons calling
/// the handlers the scene wires.
/// </summary>
public static class Scenes
{
	/// <summary>The pages and pop-ups of the scene last built, for the screen's listing.</summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();

	/// <summary>Images that tell something when shown: locks, glows, markers.</summary>
	public static readonly List<GameObject> Marks = new List<GameObject>();

	/// <summary>Places of a mission the player can walk to (pickups, the destination point).</summary>
	public static readonly List<GameObject> Places = new List<GameObject>();

	/// <summary>
	/// Build compares the requested name to these exactly, so a differently spelt name ends in the
	/// "nothing built" log.
	/// </summary>
	public const string Splash = "1_Splash";
	public const string Menu = "2_Menu";
	public const string Selection = "3_MissionSelection";

	/// <summary>Scene name of mission n (1 to 7): 4_Mission1 ... 10_Mission7.</summary>
	public static string Mission(int n)
	{
		// There is no range check: Mission(0) gives "3_Mission0", which is not the selection
		// scene. Callers pass 1 to 7.
		return (n + 3) + "_Mission" + n;
	}

	/// <summary>
	/// Sets this class as the engine's scene builder and loads the scene: the first frame ends
	/// with the build, the second runs its Start and Update.
	/// </summary>
	public static void Open(string name)
	{
		// The builder is registered on every call so the hook is in place before LoadScene asks
		// for it. Program calls this once before its first show, so the menu is already built and
		// started when it is first described.
		Host.SceneBuilder = Build;
		SceneManager.LoadScene(name);
		Host.Frame(1 / 30f);
		Host.Frame(1 / 30f);
	}

	/// <summary>
	/// Clearing the lists first keeps objects from the previous scene out of Show's listing. An
	/// unknown name still clears the lists, logs, and leaves the scene empty.
	/// </summary>
	public static void Build(string name)
	{
		Panels.Clear();
		Marks.Clear();
		Places.Clear();
		if (name == Splash)
		{
			BuildSplash();
			return;
		}
		if (name == Menu)
		{
			BuildMenu();
			return;
		}
		if (name == Selection)
		{
			BuildSelection();
			return;
		}
		// Mission names are matched by building each of the seven names in turn, so only
		// "4_Mission1" to "10_Mission7" reach BuildMission.
		for (int n = 1; n <= 7; n++)
		{
			if (name == Mission(n))
			{
				BuildMission(n);
				return;
			}
		}
		Debug.Log("Scenes: there is no scene named " + name + ", nothing built");
	}

	#region Helpers

	/// <summary>
	/// Setting transform.parent keeps an object's world position. Without resetting the local
	/// position and rotation, a child would land offset from its parent instead of at the parent's
	/// origin. A root object keeps the default transform.
	/// </summary>
	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		return go;
	}

	/// <summary>
	/// The position is local to the parent, or world when the parent is null. Mission props are
	/// built as roots, so their coordinates are world positions.
	/// </summary>
	static GameObject At(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The panel is added to Panels before SetActive, so inactive pages are listed too, and Show
	/// can tell which of them are open at the moment.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, bool active)
	{
		GameObject go = Obj(name, parent);
		// The sprite is named after the panel, so Show prints no bracketed sprite name for it
		// unless a script swaps the sprite.
		go.AddComponent<Image>().sprite = new Sprite { name = name };
		Panels.Add(go);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(string name, GameObject parent)
	{
		Image i = Obj(name, parent).AddComponent<Image>();
		i.sprite = new Sprite { name = name };
		return i;
	}

	static GameObject Mark(GameObject go)
	{
		Marks.Add(go);
		return go;
	}

	/// <summary>
	/// Listeners are added in argument order, and UnityEvent calls them in the order added. For
	/// example, Play plays the click sound before loadMissionSelectionAfter runs. With no actions,
	/// the button has no listeners yet, and the caller adds them once the script that owns the
	/// handler exists.
	/// </summary>
	static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>().sprite = new Sprite { name = name };
		Button b = go.AddComponent<Button>();
		foreach (UnityAction a in onClick)
		{
			b.onClick.AddListener(a);
		}
		return b;
	}

	/// <summary>
	/// Only cameras built with main set to true get the MainCamera tag, the tag Unity's Camera.main
	/// looks up. Every scene builds exactly one such camera.
	/// </summary>
	static Camera Cam(string name, GameObject parent, bool main)
	{
		GameObject go = Obj(name, parent);
		if (main)
		{
			go.tag = "MainCamera";
		}
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// The cash label starts at "0" and CashDisplay writes into it. The menu and selection screens
	/// pass InUpdate, and the mission HUD passes AtStart.
	/// </summary>
	static CashDisplay Cash(GameObject parent, CashDisplay.processOptions when)
	{
		Text t = Label("Cash", parent, "0");
		CashDisplay c = t.gameObject.AddComponent<CashDisplay>();
		c.mTextField = t;
		c.updateCash = when;
		return c;
	}

	static Animator Anim(GameObject go)
	{
		return go.AddComponent<Animator>();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	#endregion

	#region 1_Splash

	/// <summary>
	/// The smallest scene: a camera, a canvas with background and loading text, and SplashLoading
	/// on an object of its own.
	/// </summary>
	static void BuildSplash()
	{
		Cam("Main Camera", null, true);
		GameObject canvas = Obj("Canvas", null);
		Picture("Background", canvas);
		Label("Loading", canvas, "Loading...");
		Obj("SplashLoading", null).AddComponent<SplashLoading>();
	}

	#endregion

	#region 2_Menu

	/// <summary>
	/// A single MenuManager object carries MenuManager_2, ShopManager and an AudioSource, and every
	/// page is a panel under one canvas with only Home active at first. Both managers get
	/// references to the same store and coin pages, and the store buttons call the matching method
	/// on each of them.
	/// </summary>
	static void BuildMenu()
	{
		Cam("Main Camera", null, true);
		GameObject manager = Obj("MenuManager", null);
		MenuManager_2 mm = manager.AddComponent<MenuManager_2>();
		ShopManager shop = manager.AddComponent<ShopManager>();
		manager.AddComponent<AudioSource>();
		mm.buttonClickAudio = Clip("ButtonClick");
		mm.pButtonClickAudio = Clip("WeaponClick");

		GameObject canvas = Obj("Canvas", null);
		canvas.AddComponent<Test>();
		Cash(canvas, CashDisplay.processOptions.InUpdate);
		mm.time = Label("FreeTime", canvas, "60");
		// The free-time label stays active for the scripts that write to it, but being scaled to
		// zero keeps it out of Show's texts.
		mm.time.transform.localScale = Vector3.zero;

		GameObject home = Panel("Home", canvas, true);
		GameObject settings = Panel("Settings", canvas, false);
		GameObject more = Panel("More", canvas, false);
		GameObject store = Panel("WeaponStore", canvas, false);
		GameObject info = Panel("Info", canvas, false);
		GameObject quit = Panel("QuitConfirm", canvas, false);
		GameObject coins = Panel("CoinStore", canvas, false);
		GameObject bagTwoPanel = Panel("BagTwoPanel", canvas, false);
		GameObject tipPanel = Panel("TipPanel", canvas, false);
		mm.tiShi = Label("Tip", tipPanel, "");
		GameObject fade = Panel("Fade", canvas, false);
		mm.homeObjects = home;
		mm.settingsObjects = settings;
		mm.moreObjects = more;
		mm.weaponStoreObjects = store;
		mm.infoObjects = info;
		mm.quitObjects = quit;
		mm.cashInappObjects = coins;
		mm.GlodsBagsTwoPanel = bagTwoPanel;
		mm.GlodsBagsFreePanel = tipPanel;
		mm.fadeOutImage = fade;

		// Home page.
		Btn("Play", home, mm.playButtonClickSound, () => mm.loadMissionSelectionAfter(0.5f));
		Btn("Settings", home, mm.playButtonClickSound, mm.onSettingButtonClick);
		Btn("More", home, mm.playButtonClickSound, mm.onMoreButtonClick);
		// Store calls MenuManager_2's store method before ShopManager's, after the click sound.
		Btn("Store", home, mm.playButtonClickSound, mm.onWeaponStoreButtonClick, shop.onWeaponStoreButtonClick);
		Btn("CoinStore", home, mm.playButtonClickSound, mm.openInappStore);
		Btn("Quit", home, mm.playButtonClickSound, mm.onQuitButtonClick);
		Btn("Share", home, mm.playButtonClickSound, mm.onShareButtonClick);
		Btn("Like", home, mm.playButtonClickSound, mm.onLikeButtonClick);
		// Both free-bag buttons start inactive. Their references go to MenuManager_2's fields, so
		// the script can switch them on.
		mm.GlodsBagsFreeIco = Btn("FreeBag", home, mm.playButtonClickSound, mm.GetGlodsBagsFree).gameObject;
		mm.GlodsBagsFreeIco.SetActive(false);
		mm.GlodsBagsFreeIco1 = Btn("FreeBag1", home, mm.playButtonClickSound, mm.GetGlodsBagsFree).gameObject;
		mm.GlodsBagsFreeIco1.SetActive(false);
		mm.GlodsBagsTwo = Btn("BagTwo", home, mm.playButtonClickSound, () => mm.ShowWindow(bagTwoPanel)).gameObject;
		mm.GlodsBagsTwo.SetActive(false);
		// GiftIcon is registered as a mark, so Show reports it whenever it is active.
		mm.ico = Mark(Picture("GiftIcon", home).gameObject);
		Text kefuText = Label("Kefu", home, "");
		// The kefu component sits on the empty Kefu label.
		kefuText.gameObject.AddComponent<kefu>();

		// Settings page.
		Button sound = Btn("Sound", settings);
		// The button is built with no actions because SoundButton has to be added before its
		// onMyClick can be attached. The toggle therefore runs before the click sound. Music below
		// is built the same way.
		SoundButton soundScript = sound.gameObject.AddComponent<SoundButton>();
		soundScript.soundOnImage = new Sprite { name = "SoundOn" };
		soundScript.soundOffImage = new Sprite { name = "SoundOff" };
		sound.onClick.AddListener(soundScript.onMyClick);
		sound.onClick.AddListener(mm.playButtonClickSound);
		Button music = Btn("Music", settings);
		MusicButton musicScript = music.gameObject.AddComponent<MusicButton>();
		musicScript.musicOnImage = new Sprite { name = "MusicOn" };
		musicScript.musicOffImage = new Sprite { name = "MusicOff" };
		music.onClick.AddListener(musicScript.onMyClick);
		music.onClick.AddListener(mm.playButtonClickSound);
		// SettingsBack, MoreBack, QuitNo and CoinBack all return through showHomeObjects.
		Btn("SettingsBack", settings, mm.playButtonClickSound, mm.showHomeObjects);

		// More page.
		Btn("Game1", more, mm.playButtonClickSound, mm.openAdGame1Link);
		// The More page only opens links through MenuManager_2's handlers.
		Btn("Game2", more, mm.playButtonClickSound, mm.openAdGame2Link);
		Btn("MoreGames", more, mm.playButtonClickSound, mm.openMoreLink);
		Btn("MoreBack", more, mm.playButtonClickSound, mm.showHomeObjects);

		// Weapon store: buying weapons has no script here, the buttons only click.
		Button buyM4 = Btn("BuyM4", store, mm.ButtonSound_play);
		// The two buy buttons play ButtonSound_play and nothing else.
		Button buySniper = Btn("BuySniper", store, mm.ButtonSound_play);
		// The same two buttons go both to MenuManager_2.buys and to ShopManager's buy and buy2
		// fields.
		mm.buys = new Button[] { buyM4, buySniper };
		shop.buy = buyM4;
		shop.buy2 = buySniper;
		Btn("WeaponInfo", store, mm.playButtonClickSound, mm.onInfoButtonClick);
		Btn("FreeCash", store, mm.playButtonClickSound, mm.showRewardedVideoForCash);
		Btn("StoreCoins", store, mm.playButtonClickSound, shop.openInappStore);
		// StoreBack calls ShopManager's showHomeObjects before MenuManager_2's.
		Btn("StoreBack", store, mm.playButtonClickSound, shop.showHomeObjects, mm.showHomeObjects);
		// CashReceive sits on the store panel, with both managers and the store's description
		// label wired in.
		CashReceive receive = store.AddComponent<CashReceive>();
		receive.m_ManagerScript = mm;
		receive.shopManager = shop;
		receive.inappDiscriptionText = Label("StoreText", store, "Watch a video to get 10000 cash");

		// Weapon info, shown over the store.
		Label("InfoText", info, "M4: assault rifle. Sniper: long range rifle.");
		// InfoClose goes back through onWeaponStoreButtonClick, so closing the info page returns
		// to the store, not to Home.
		Btn("InfoClose", info, mm.playButtonClickSound, mm.onWeaponStoreButtonClick);

		// Quit confirmation: the service is told, then the game quits.
		Btn("QuitYes", quit, mm.playButtonClickSound, () => Singleton<UnityCallSDK>.Instance.QuitGame(), mm.quitApplication);
		Btn("QuitNo", quit, mm.playButtonClickSound, mm.showHomeObjects);

		// Coin store.
		GameObject bagOnePanel = Obj("BagOnePanel", coins);
		// BagOnePanel is a plain object, not a Panel, so it is not in Show's open list. The daily
		// bag button lives inside it.
		mm.GlodsBagsOnePanel = bagOnePanel;
		mm.GlodsBagsOne = Btn("DailyBag", bagOnePanel, mm.playButtonClickSound, mm.GetGlodsBagsOne).gameObject;
		mm.GlodsBagsOne.SetActive(false);
		// DailyBagTaken is parented to the coin page, not to BagOnePanel, so hiding BagOnePanel
		// does not hide it.
		mm.GlodsBagsOne1 = Btn("DailyBagTaken", coins, mm.playButtonClickSound, mm.ShowGetOnce).gameObject;
		mm.GlodsBagsOne1.SetActive(false);
		// The once-a-day text is stored as its GameObject and starts inactive.
		mm.text = Label("GetOnceText", coins, "The daily bag can be taken once a day").gameObject;
		mm.text.SetActive(false);
		mm.GlodsBagsFree = Btn("FreeCoins", coins, mm.playButtonClickSound, mm.GetGlodsBagsFree).gameObject;
		Btn("CoinBack", coins, mm.playButtonClickSound, mm.showHomeObjects);
		// ShopManager gets the same store, coin and tip panels and the same two daily-bag buttons
		// that MenuManager_2 holds.
		shop.weaponStoreObjects = store;
		shop.cashInappObjects = coins;
		shop.tiShiPanel = tipPanel;
		shop.GlodsBagsOne = mm.GlodsBagsOne;
		shop.GlodsBagsOne1 = mm.GlodsBagsOne1;

		// Coin bag two offer.
		Btn("BagTwoBuy", bagTwoPanel, mm.playButtonClickSound, mm.GetGlodsBagsTwo);
		// BagTwoClose hides its panel directly, without going through a manager.
		Btn("BagTwoClose", bagTwoPanel, mm.playButtonClickSound, () => bagTwoPanel.SetActive(false));
	}

	#endregion

	#region 3_MissionSelection

	/// <summary>
	/// Builds seven map buttons, M1 to M7. Each has a lock manager, a lock image mark, a hidden
	/// glow mark and a dialog holding three stage buttons. An eighth map uses a different lock
	/// manager, and GetGlods runs the coin offers. Dialogs open through CloseDialogs.openDialog
	/// with the map number.
	/// </summary>
	static void BuildSelection()
	{
		Cam("Main Camera", null, true);
		GameObject manager = Obj("MissionSelectionManager", null);
		MissionSelectionManager msm = manager.AddComponent<MissionSelectionManager>();
		GetGlods glods = manager.AddComponent<GetGlods>();
		msm.buttonClickAudio = Clip("ButtonClick");

		GameObject canvas = Obj("Canvas", null);
		Cash(canvas, CashDisplay.processOptions.InUpdate);
		glods.time = Label("FreeTime", canvas, "60");
		// As in the menu, the free-time label is zero-scaled so Show leaves it out while scripts
		// can still write to it.
		glods.time.transform.localScale = Vector3.zero;

		GameObject maps = Obj("Missions", canvas);
		// CloseDialogs and ChoseMapClick share the Missions object that parents all map buttons.
		CloseDialogs dialogs = maps.AddComponent<CloseDialogs>();
		ChoseMapClick chose = maps.AddComponent<ChoseMapClick>();
		GameObject dialogBox = Obj("Dialogs", canvas);
		GameObject sniperTip = Panel("SniperTip", canvas, false);
		Label("SniperTipText", sniperTip, "Mission 4 needs the sniper rifle");
		Btn("SniperTipClose", sniperTip, msm.playButtonClickSound, () => sniperTip.SetActive(false));
		dialogs.tiShiPanel = sniperTip;

		// The same panel is given as clickDisableImage and holds the loading bar and the
		// percentage label.
		GameObject loadingPanel = Panel("LoadingPanel", canvas, false);
		msm.clickDisableImage = loadingPanel;
		Image bar = Picture("LoadingBar", loadingPanel);
		// The loading bar starts empty.
		bar.fillAmount = 0;
		msm.loadingImage = new Image[] { bar };
		msm.loadingText = new Text[] { Label("LoadingPercent", loadingPanel, "0%") };
		GameObject fade = Panel("Fade", canvas, false);
		msm.fadeOutImage = fade;

		ButtonLockManager_3[] locks = new ButtonLockManager_3[7];
		GameObject[] glows = new GameObject[7];
		List<GameObject> mapButtons = new List<GameObject>();
		for (int n = 1; n <= 7; n++)
		{
			// n is copied into a local so each lambda captures its own value. The for-loop
			// variable is shared, so every listener would otherwise see its final value, 8.
			int number = n;
			string scene = Mission(n);
			Button map = Btn("M" + n, maps);
			ButtonLockManager_3 lockManager = map.gameObject.AddComponent<ButtonLockManager_3>();
			// For n = 1 these are "Is_Level1_Locked" and "Level1". The mission builder names
			// "Is_Level" + (n + 1) + "_Locked" as the next lock, so finishing mission 1 names
			// Is_Level2_Locked.
			lockManager.lockPrefrence = "Is_Level" + n + "_Locked";
			lockManager.level = "Level" + n;
			lockManager.unlockedMissionAudio = Clip("MissionUnlocked");
			lockManager.lockedMissionAudio = Clip("MissionLocked");
			lockManager.lockImage = Mark(Picture("M" + n + "_Lock", map.gameObject).gameObject);
			// A map click plays the lock manager's audio and then opens dialog number n.
			map.onClick.AddListener(lockManager.playButtonClickAudio);
			map.onClick.AddListener(() => dialogs.openDialog(number));
			// The glows are indexed n - 1, so M1's glow is glows[0]. They start hidden.
			glows[n - 1] = Mark(Picture("M" + n + "_Glow", map.gameObject).gameObject);
			glows[n - 1].SetActive(false);

			GameObject dialog = Obj("M" + n + "Dialog", dialogBox);
			// Each dialog gets an Animator, and Show treats a CurrentState of 1 as open.
			ImageAnimation_3 dialogAnimation = dialog.AddComponent<ImageAnimation_3>();
			dialogAnimation.mAnimator = Anim(dialog);
			lockManager.mDialogAnimationPlayer = dialogAnimation;
			lockManager.mStartButton = new Button[3];
			for (int stage = 0; stage < 3; stage++)
			{
				// stage is copied for the same capture reason as n, so the three buttons pass 0, 1
				// and 2 instead of 3.
				int index = stage;
				// The listener order is ChoseMapClick, then LoadLevel with the stage index, then
				// loadScene. Stage buttons start non-interactable, so Tap answers "is disabled"
				// until something enables them.
				Button start = Btn("M" + n + "_Stage" + (stage + 1), dialog, chose.OnClick, () => msm.LoadLevel(index), () => msm.loadScene(scene));
				start.interactable = false;
				lockManager.mStartButton[stage] = start;
			}
			// Each dialog's close button closes all dialogs, not only its own.
			Btn("M" + n + "_Close", dialog, msm.playButtonClickSound, dialogs.closeAllDialogs);
			locks[n - 1] = lockManager;
			mapButtons.Add(map.gameObject);
		}
		// The arrays are handed over only after the loop has filled all seven slots.
		dialogs.Missions_Btn = locks;
		dialogs.glowImages = glows;

		// The eighth map, kept from the single-button screen: open once all maps are opened; it
		// plays mission 7 at its hardest stage.
		Button bonus = Btn("M8", maps);
		// M8 swaps the sprite of its own image between these two. Since neither sprite name is
		// "M8", Show prints the button with the current sprite name in brackets.
		ButtonLockManager_2 bonusLock = bonus.gameObject.AddComponent<ButtonLockManager_2>();
		bonusLock.lockPrefrence = "Is_Level8_Locked";
		bonusLock.m_Image = bonus.GetComponent<Image>();
		bonusLock.normalSprite = new Sprite { name = "M8_Open" };
		bonusLock.lockSprite = new Sprite { name = "M8_Locked" };
		Image focus = Picture("M8_Focus", bonus.gameObject);
		ImageAnimation focusAnimation = focus.gameObject.AddComponent<ImageAnimation>();
		focusAnimation.mAnimator = Anim(focus.gameObject);
		bonusLock.m_FocusImage = focus;
		bonusLock.focusImageNormalSprite = new Sprite { name = "M8_FocusOpen" };
		bonusLock.focusImageLockSprite = new Sprite { name = "M8_FocusLocked" };
		bonusLock.mFocusAnimationPlayer = focusAnimation;
		bonusLock.unlockedMissionAudio = Clip("MissionUnlocked");
		bonusLock.lockedMissionAudio = Clip("MissionLocked");
		GameObject bonusDialog = Obj("M8Dialog", dialogBox);
		ImageAnimation bonusDialogAnimation = bonusDialog.AddComponent<ImageAnimation>();
		bonusDialogAnimation.mAnimator = Anim(bonusDialog);
		bonusLock.mDialogAnimationPlayer = bonusDialogAnimation;
		// Index 2 is the third stage, the same index the M7_Stage3 button passes.
		bonusLock.mPlayButton = Btn("M8_Play", bonusDialog, chose.OnClick, () => msm.LoadLevel(2), () => msm.loadScene(Mission(7)));
		Btn("M8_Close", bonusDialog, msm.playButtonClickSound, bonusLock.closeDialogAndFocus);
		// A click on M8 plays its audio, closes any open map dialog, and then opens its own dialog
		// and focus.
		bonus.onClick.AddListener(bonusLock.playButtonClickAudio);
		bonus.onClick.AddListener(dialogs.closeAllDialogs);
		bonus.onClick.AddListener(bonusLock.openDialogAndFocus);
		mapButtons.Add(bonus.gameObject);
		// ChoseMapClick gets all eight map buttons, M8 last.
		chose.btns = mapButtons.ToArray();

		// Back to the menu: with the fade through the manager, or at once through SelectionToMenu.
		Btn("Home", canvas, msm.playButtonClickSound, () => msm.loadScene(Menu));
		// GetBack carries only the click sound. SelectionToMenu sits on its parent TopBar.
		GameObject top = Obj("TopBar", canvas);
		top.AddComponent<SelectionToMenu>();
		Btn("GetBack", top, msm.playButtonClickSound);

		// Coins: free coins, daily bag, open all maps, lucky bag.
		GameObject freePanel = Panel("FreePanel", canvas, false);
		// The free, bag and tip panels all start inactive.
		GameObject bagPanel = Panel("BagPanel", canvas, false);
		GameObject tipPanel = Panel("TipPanel", canvas, false);
		glods.tiShi = Label("Tip", tipPanel, "");
		glods.tiShiPanel = tipPanel;
		// GetGlods and MissionSelectionManager share one tip panel and label.
		msm.tiShiPanel = tipPanel;
		glods.FreeGlods = freePanel;
		// FreeCoins and FreeCoins2 both open the free panel through ShowWindow. FreeCoins starts
		// hidden.
		glods.FreeGlodsIco = Btn("FreeCoins", canvas, msm.playButtonClickSound, () => glods.ShowWindow(freePanel)).gameObject;
		glods.FreeGlodsIco.SetActive(false);
		glods.FreeGlodsIco1 = Btn("FreeWatch", freePanel, msm.playButtonClickSound, glods.GetGlodFree).gameObject;
		Btn("FreeClose", freePanel, msm.playButtonClickSound, () => freePanel.SetActive(false));
		Btn("Bag", canvas, msm.playButtonClickSound, () => glods.ShowWindow(bagPanel));
		glods.GlodsBagsOne = Btn("DailyBag", bagPanel, msm.playButtonClickSound, glods.GetGlodsBagsOne).gameObject;
		glods.GlodsBagsOne1 = Btn("DailyBagTaken", bagPanel, msm.playButtonClickSound, glods.ShowGetOnce).gameObject;
		glods.GlodsBagsOne1.SetActive(false);
		glods.text = Label("GetOnceText", bagPanel, "The daily bag can be taken once a day").gameObject;
		glods.text.SetActive(false);
		glods.FreeGlodsIco2 = Btn("FreeCoins2", bagPanel, msm.playButtonClickSound, () => glods.ShowWindow(freePanel)).gameObject;
		Btn("BagClose", bagPanel, msm.playButtonClickSound, () => bagPanel.SetActive(false));
		// OpenAllMaps and LuckyBag call MissionSelectionManager, but their objects are handed to
		// GetGlods. Both start hidden.
		glods.openAllMaps = Btn("OpenAllMaps", canvas, msm.playButtonClickSound, msm.OpenAllMaps).gameObject;
		glods.openAllMaps.SetActive(false);
		glods.luckyBags = Btn("LuckyBag", canvas, msm.playButtonClickSound, msm.BuyLuckyGlods).gameObject;
		glods.luckyBags.SetActive(false);
	}

	#endregion

	#region Missions

	/// <summary>Villain kinds: none, the hacker (hasVillain Yes), the warrior and the steel villain.</summary>
	enum VillainKind
	{
		None,
		Hacker,
		Warrior,
		Steel
	}

	/// <summary>
	/// The mission number picks the variant. Only mission 1 gets the helicopter ride, missions 1
	/// and 2 get two soldiers and the others three, and missions 4, 6 and 7 get the warrior, steel
	/// and hacker villain. For example, mission 4 has three soldiers plus the warrior, so
	/// totalEnemies is 4. Mission 7 has three soldiers and the hacker, so totalEnemies is 3 and
	/// hasVillain is Yes.
	/// </summary>
	static void BuildMission(int n)
	{
		string scene = Mission(n);
		bool ride = n == 1;
		int soldiers = n <= 2 ? 2 : 3;
		VillainKind villainKind = n == 4 ? VillainKind.Warrior : n == 6 ? VillainKind.Steel : n == 7 ? VillainKind.Hacker : VillainKind.None;

		// Player: FPS Main is the root the mission manager hides and shows.
		GameObject fpsMain = At("FPS Main", null, 0, ride ? 3 : 0, 0);
		// The player sits under FPS Main, which is raised to height 3 in the ride so it matches
		// the flight path's height.
		GameObject player = Obj("Player", fpsMain);
		player.tag = "Player";
		FPSPlayer health = player.AddComponent<FPSPlayer>();
		InputControl input = player.AddComponent<InputControl>();
		// A sphere of radius 0.5 on the player is what the trigger zones of sights, pickups and
		// the ambush can meet.
		SphereCollider body = player.AddComponent<SphereCollider>();
		body.radius = 0.5f;
		Camera mainCamera = Cam("Main Camera", player, true);
		mainCamera.gameObject.AddComponent<FogLayer>();
		CameraZoom zoom = mainCamera.gameObject.AddComponent<CameraZoom>();
		zoom.myCamera = mainCamera;
		// The death camera sits 3 up and 3 behind the player and starts inactive.
		GameObject deathCamera = Cam("Death Camera", player, false).gameObject;
		deathCamera.transform.localPosition = new Vector3(0, 3, -3);
		deathCamera.AddComponent<PlayerDeathCamera>();
		deathCamera.SetActive(false);
		GameObject weapons = Obj("Weapons", player);
		GameObject pistol = Obj("M1911", weapons);
		WeaponBehavior pistolAmmo = pistol.AddComponent<WeaponBehavior>();
		// The pistol starts with 7 loaded and 999 in reserve, the M4 with 30 and 90. The knife has
		// no WeaponBehavior.
		pistolAmmo.bulletsLeft = 7;
		pistolAmmo.ammo = 999;
		GameObject knife = Obj("Knife", weapons);
		GameObject rifle = Obj("M4", weapons);
		WeaponBehavior rifleAmmo = rifle.AddComponent<WeaponBehavior>();
		rifleAmmo.bulletsLeft = 30;
		rifleAmmo.ammo = 90;

		GameObject controller = Obj("Mission Controller", null);
		controller.tag = "MissionManager";
		MissionManager mm = controller.AddComponent<MissionManager>();
		// For mission 7 this names Is_Level8_Locked, the lock key of the M8 map on the selection
		// screen.
		mm.nextMissionToUnlockPref = "Is_Level" + (n + 1) + "_Locked";
		mm.PlayerRevival = MissionManager.CanRevive.Enabled;
		mm.fps_player = player;
		// The player respawns at the origin.
		mm.playerRespawnPosition = Vector3.zero;
		mm.isMission1 = ride;
		// GamePlayEnabler sits on the controller and holds the same manager.
		controller.AddComponent<GamePlayEnabler>().mManger = mm;

		if (ride)
		{
			// The helicopter ride: the player and the helicopter fly the same path side by side.
			hoMove playerMove = fpsMain.AddComponent<hoMove>();
			// Both paths are at height 3; the player's runs at x 0 and the helicopter's at x 3, so
			// they fly side by side.
			playerMove.waypoints = Path("Player Path", 0, 3);
			GameObject heli = At("Heli", null, 3, 3, 0);
			hoMove heliMove = heli.AddComponent<hoMove>();
			heliMove.waypoints = Path("Heli Path", 3, 3);
			// The pause script holds both movers and is handed to the manager.
			Mission1HoMovePause pause = controller.AddComponent<Mission1HoMovePause>();
			pause.playerHoMoveScript = playerMove;
			pause.heliHoMoveScript = heliMove;
			mm.hoMoveControllerScript = pause;
		}

		// Cameras.
		GameObject entry = Cam("Entry Camera", null, false).gameObject;
		// The entry camera looks on from 12 up and 12 behind the origin.
		entry.transform.position = new Vector3(0, 12, -12);
		entry.AddComponent<BriefingCamera>();
		mm.entryCamera = entry;
		GameObject action = Cam("Action Camera", null, false).gameObject;
		ActionCamera actionScript = action.AddComponent<ActionCamera>();
		action.AddComponent<SmoothFollowCS>();
		actionScript.m_AnimationComponent = action.AddComponent<Animation>();
		// Two named clips are given to the action camera, along with the player's InputControl.
		actionScript.allAnimationClips = new AnimationClip[] { new AnimationClip { name = "ActionOrbit" }, new AnimationClip { name = "ActionZoom" } };
		actionScript.mInputControlScript = input;
		// The action camera starts inactive. The manager holds it along with the death camera.
		action.SetActive(false);
		mm.actionCamera = action;
		mm.deathCamera = deathCamera;
		GameObject minimapCamera = Cam("Minimap Camera", null, false).gameObject;
		// The minimap camera sits 40 above the origin and follows the player through CopyPosition.
		// Show leaves it out of the view line by its name.
		minimapCamera.transform.position = new Vector3(0, 40, 0);
		minimapCamera.AddComponent<CopyPosition>().target = player.transform;
		GameObject radar = Obj("Radar", null);
		MinimapDisplay minimap = radar.AddComponent<MinimapDisplay>();
		minimap.minimapTexture = new RenderTexture { name = "Minimap" };
		minimap.minimapMaterial = new Material { name = "Minimap" };
		mm.radar = radar;

		// Prefabs: the soldiers' muzzle flash and the steel villain's bullet.
		GameObject flash = Host.Prefab("Muzzle Flash");
		// The muzzle flash prefab gets a material tinted opaque white under _TintColor.
		Material flashMaterial = new Material { name = "MuzzleFlash" };
		flashMaterial.SetColor("_TintColor", new Color(1, 1, 1, 1));
		flash.AddComponent<MeshRenderer>().sharedMaterial = flashMaterial;
		flash.AddComponent<MuzzleFlash>();
		// The bullet prefab has a trigger collider of radius 0.2, a Rigidbody and a move force of
		// 500. Only the steel villain is given it.
		GameObject bullet = Host.Prefab("Bullet");
		bullet.AddComponent<MeshRenderer>().material = new Material { name = "Bullet" };
		bullet.AddComponent<Rigidbody>();
		SphereCollider bulletCollider = bullet.AddComponent<SphereCollider>();
		bulletCollider.isTrigger = true;
		bulletCollider.radius = 0.2f;
		bullet.AddComponent<RigidBodyForce>().moveForce = 500;

		// Soldiers: the first wakes the second; the second's death (or the ambush zone) brings
		// the third, a distant shooter at its post.
		List<Enemy> all = new List<Enemy>();
		// Enemy1 starts at (-4, 0, 18) and Enemy2 at (5, 0, 24), both with sight radius 9.
		Enemy first = Soldier("Enemy1", new Vector3(-4, 0, 18), mm, player, flash, false);
		Enemy second = Soldier("Enemy2", new Vector3(5, 0, 24), mm, player, flash, false);
		all.Add(first);
		all.Add(second);
		EnemySightingIntelligence firstSight = Sight(first, 9);
		firstSight.activateOthers = true;
		EnemySightingIntelligence secondSight = Sight(second, 9);
		// The EnemyActivator goes on Enemy1's Sight child and points at Enemy2's sighting script.
		firstSight.gameObject.AddComponent<EnemyActivator>().otherSightingScript = secondSight;
		EnemyActivatorOnDeath onDeath = second.gameObject.AddComponent<EnemyActivatorOnDeath>();
		// In three-soldier missions, Enemy3 starts inactive at (0, 0, 34). Either Enemy2's death
		// through MultiEnemyEnabler or the player entering the ambush zone of radius 3 at z 27
		// enables it.
		if (soldiers == 3)
		{
			Enemy third = Soldier("Enemy3", new Vector3(0, 0, 34), mm, player, flash, true);
			all.Add(third);
			Sight(third, 12);
			onDeath.actionType = EnemyActivatorOnDeath.actionOnDeath.EnableOther;
			second.gameObject.AddComponent<MultiEnemyEnabler>().enemies = new GameObject[] { third.gameObject };
			GameObject ambush = At("Ambush", null, 0, 0, 27);
			SphereCollider zone = ambush.AddComponent<SphereCollider>();
			zone.isTrigger = true;
			zone.radius = 3;
			ambush.AddComponent<MultiEnemyEnabler>().enemies = new GameObject[] { third.gameObject };
			// Enemy3 is deactivated only after all its wiring, so Show does not list it and Shoot
			// cannot find it until one of the enablers turns it on.
			third.gameObject.SetActive(false);
		}
		else
		{
			// With two soldiers the chain runs back the other way: Enemy2's death activates
			// Enemy1's sighting.
			onDeath.actionType = EnemyActivatorOnDeath.actionOnDeath.ActivateOther;
			second.gameObject.AddComponent<EnemyActivator>().otherSightingScript = firstSight;
		}
		// totalEnemies counts the soldiers; a shootable villain adds one below.
		mm.totalEnemies = soldiers;

		// Villain: the destination point shows when one enemy is left; reaching it brings the
		// villain with its camera, then the player stands at the fight position.
		if (villainKind != VillainKind.None)
		{
			// The villain stands at z 58 facing the fight position at z 50, which is where the
			// player is then placed.
			Vector3 fight = new Vector3(0, 0, 50);
			GameObject villain = Villain(villainKind, new Vector3(0, 0, 58), fight, mm, player, flash, bullet);
			if (villainKind == VillainKind.Hacker)
			{
				// The hacker has no Enemy component and is not counted. The warrior and steel
				// villains are soldiers and raise totalEnemies by one.
				mm.hasVillain = MissionManager.Villain.Yes;
			}
			else
			{
				mm.totalEnemies++;
			}
			mm.villain = villain;
			mm.playerFightPosition = fight;
			GameObject villainCamera = Cam("Villain Camera", null, false).gameObject;
			// The villain camera is placed at (4, 3, 52), turned toward the villain, and starts
			// inactive.
			villainCamera.transform.position = new Vector3(4, 3, 52);
			villainCamera.transform.LookAt(villain.transform.position);
			villainCamera.SetActive(false);
			mm.villainEntryCamera = villainCamera;
			// The destination at z 44 starts inactive. It is in Places, so Show lists it once it
			// becomes active.
			GameObject destination = At("Destination", null, 0, 0, 44);
			DestDist reach = destination.AddComponent<DestDist>();
			reach.playerObj = player;
			reach.mManager = mm;
			destination.SetActive(false);
			mm.destinationPoint = destination;
			Places.Add(destination);
			// M4Destinantion gets the manager and the destination on an object of its own.
			M4Destinantion showDestination = Obj("Destination Check", null).AddComponent<M4Destinantion>();
			showDestination.mManager = mm;
			showDestination.destination = destination;
		}

		// Pickups and props.
		GameObject healthPack = At("HealthPack", null, 12, 0, -6);
		// The health pack is tagged Blood, restores 100 and has a trigger of radius 1.
		healthPack.tag = "Blood";
		AddBlood blood = healthPack.AddComponent<AddBlood>();
		blood.blood = 100;
		SphereCollider packZone = healthPack.AddComponent<SphereCollider>();
		packZone.isTrigger = true;
		packZone.radius = 1;
		Places.Add(healthPack);
		// The M4 pickup is tagged Weapon. Its shown gun is a mark that starts hidden, and dd is
		// set to 3.
		GameObject gunPickup = At("M4 Pickup", null, -10, 0, 4);
		gunPickup.tag = "Weapon";
		GameObject shownGun = Mark(Obj("M4 Shown", gunPickup));
		shownGun.AddComponent<Rotat>();
		shownGun.SetActive(false);
		gunPickup.AddComponent<Weapon>().weapon = shownGun;
		gunPickup.AddComponent<PickUpWeapons>().dd = 3;
		Places.Add(gunPickup);
		// The crate gets one of three named materials through RandomMaterial.
		GameObject crate = At("Crate", null, 3, 0, 8);
		crate.AddComponent<MeshRenderer>();
		crate.AddComponent<RandomMaterial>().allMaterials = new Material[] { new Material { name = "Wood" }, new Material { name = "Metal" }, new Material { name = "Rust" } };

		// Canvas: HUD, pause, fail, complete, revive and the health pickup's windows.
		GameObject canvas = Obj("Canvas", null);
		// Every panel starts inactive, and the manager receives each one through its own field.
		mm.mainCanvas = canvas;
		GameObject hud = Panel("GamePlay", canvas, false);
		GameObject pausePanel = Panel("PausePanel", canvas, false);
		GameObject failPanel = Panel("FailPanel", canvas, false);
		GameObject completePanel = Panel("CompletePanel", canvas, false);
		GameObject revivingPanel = Panel("RevivingPanel", canvas, false);
		GameObject reviveTip = Panel("ReviveTip", canvas, false);
		GameObject bloodWindow = Panel("BloodWindow", canvas, false);
		GameObject bloodTip = Panel("BloodTip", canvas, false);
		mm.gamePlayObjects = hud;
		mm.pauseObjects = pausePanel;
		mm.missionFailObjects = failPanel;
		mm.missionCompleteObjects = completePanel;
		mm.revivingObjects = revivingPanel;
		mm.tiShiPanel = reviveTip;
		blood.bloodWindows = bloodWindow;
		blood.bloodTiShi = bloodTip;

		// HUD.
		Image bar = Picture("HealthBar", hud);
		// The health bar, percentage and value labels go to the manager's fields.
		mm.playerHealthForeGround = bar.gameObject;
		mm.healthPercentageTextView = Label("HealthPercent", hud, "100%");
		mm.helthValue = Label("HealthValue", hud, "HP");
		Cash(hud, CashDisplay.processOptions.AtStart);
		GameObject ammo = Obj("Ammo", hud);
		BulletsNum bullets = ammo.AddComponent<BulletsNum>();
		bullets.num = Label("AmmoNum", ammo, "");
		bullets.numAll = Label("AmmoAll", ammo, "");
		// The ammo display starts on the pistol. The three weapon buttons switch it through
		// GetWeapon.
		bullets.weapon = pistol;
		Btn("Pause", hud, mm.onPause);
		Button crouch = Btn("Crouch", hud);
		CrouchImageManager crouchImages = crouch.gameObject.AddComponent<CrouchImageManager>();
		crouchImages.crouchImage = new Sprite { name = "Crouch" };
		crouchImages.standImage = new Sprite { name = "Stand" };
		crouch.onClick.AddListener(crouchImages.changeButtonImage);
		Btn("WeaponPistol", hud, () => bullets.GetWeapon(pistol));
		Btn("WeaponKnife", hud, () => bullets.GetWeapon(knife));
		Btn("WeaponM4", hud, () => bullets.GetWeapon(rifle));

		// Pause.
		Btn("Resume", pausePanel, mm.onResume);
		// Restart and Retry reload the same mission by its scene name.
		Btn("PauseRestart", pausePanel, () => mm.loadScene(scene));
		Btn("PauseSelect", pausePanel, () => mm.loadScene(Selection));
		Btn("PauseHome", pausePanel, () => mm.loadScene(Menu));

		// Fail, with the revive offer the service turns on.
		Btn("Retry", failPanel, () => mm.loadScene(scene));
		Btn("FailSelect", failPanel, () => mm.loadScene(Selection));
		Btn("FailHome", failPanel, () => mm.loadScene(Menu));
		// GiveUp calls onDeath directly.
		Btn("GiveUp", failPanel, mm.onDeath);
		// WatchVideo opens the revive panel before asking for the rewarded video.
		Btn("WatchVideo", failPanel, () => revivingPanel.SetActive(true), mm.showRewardedVideoForHealth);
		// The Revive button starts inactive and holds the video icon mark, so Show lists the icon
		// once the button is shown.
		Button revive = Btn("Revive", failPanel, mm.Resurgence);
		mm.resurgence = revive.gameObject;
		mm.spris = Mark(Picture("ReviveVideoIcon", revive.gameObject).gameObject);
		revive.gameObject.SetActive(false);
		// ReviveUI_Manager sits on the revive panel, with the manager and its text label wired in.
		ReviveUI_Manager reviveUi = revivingPanel.AddComponent<ReviveUI_Manager>();
		reviveUi.m_ManagerScript = mm;
		reviveUi.befRevInnerText = Label("ReviveText", revivingPanel, "");
		Btn("ReviveWatch", revivingPanel, mm.showRewardedVideoForHealth);
		Btn("ReviveClose", revivingPanel, () => revivingPanel.SetActive(false));
		Label("ReviveTipText", reviveTip, "Revived! Tap OK to go on");
		Btn("ReviveTipOk", reviveTip, mm.ClosedTiShi);

		// Complete: the results, the reward, the lucky bag.
		GameObject results = Obj("Results", completePanel);
		// GameOverScript gets two panels of its own inside the complete page, both listed in
		// Panels.
		GameOverScript over = results.AddComponent<GameOverScript>();
		over.gameOverPanel = Panel("GameOverPanel", results, false);
		over.levelCompletePanel = Panel("LevelCompletePanel", results, false);
		GameObject rewardObject = Obj("Reward", completePanel);
		// The reward object is tagged Double, and its double button and doubled tip start hidden.
		rewardObject.tag = "Double";
		RewardCashDisplay reward = rewardObject.AddComponent<RewardCashDisplay>();
		reward.mText = Label("RewardText", rewardObject, "");
		reward.playerHealthScript = health;
		reward.DoubleIcon = Btn("Double", rewardObject, reward.DoubleGlods).gameObject;
		reward.DoubleIcon.SetActive(false);
		reward.doubleGlodsTiShi = Label("DoubleTip", rewardObject, "Reward doubled!").gameObject;
		reward.doubleGlodsTiShi.SetActive(false);
		// Collect runs OnActionUp("Next"), then SingleGlods, and then loads the selection scene,
		// so the reward call comes before the load.
		Btn("Collect", completePanel, () => over.OnActionUp("Next"), reward.SingleGlods, () => mm.loadScene(Selection));
		Btn("Replay", completePanel, () => over.OnActionUp("Replay"), () => mm.loadScene(scene));
		Btn("CompleteHome", completePanel, () => over.OnActionUp("Home"), () => mm.loadScene(Menu));
		// The lucky bag button starts hidden.
		mm.luckyBags = Btn("LuckyBag", completePanel, mm.BuyLuckyGlods).gameObject;
		mm.luckyBags.SetActive(false);

		// Health pickup windows.
		Label("BloodText", bloodWindow, "Watch a video to refill your health");
		// The health pickup's window buttons call AddBlood's handlers.
		Btn("BloodAdd", bloodWindow, blood.AddBloodClick);
		Btn("BloodClose", bloodWindow, blood.Closed);
		Label("BloodTipText", bloodTip, "Health refilled");
		Btn("BloodTipOk", bloodTip, blood.AddBloodSucced);
	}

	/// <summary>
	/// The path root sits at the origin, so the points are world positions. For the player path
	/// they are (0, 3, 0), (0, 3, 30) and (6, 3, 42), and for the helicopter (3, 3, 0), (3, 3, 30)
	/// and (9, 3, 42).
	/// </summary>
	static Transform[] Path(string name, float x, float y)
	{
		GameObject path = Obj(name, null);
		return new Transform[]
		{
			At("Point1", path, x, y, 0).transform,
			At("Point2", path, x, y, 30).transform,
			At("Point3", path, x + 6, y, 42).transform
		};
	}

	/// <summary>A soldier with its eyes, side rays, muzzle, gun, head text, blood and patrol.</summary>
	static Enemy Soldier(string name, Vector3 position, MissionManager mm, GameObject player, GameObject flash, bool distant)
	{
		// Built as a root at a world position. A distant soldier gets DistantAttack with
		// attackDistance 1 and only its post as destination. The others patrol between the post
		// and a point 4 further in x and z.
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<NavMeshAgent>();
		EnemyRightLeftMover mover = go.AddComponent<EnemyRightLeftMover>();
		SoldierAnimation animation = go.AddComponent<SoldierAnimation>();
		animation.myAnimator = Anim(go);
		mover.m_animationPlayer = animation;
		go.AddComponent<AudioSource>();
		Enemy e = go.AddComponent<Enemy>();
		e.m_animationPlayer = animation;
		e.deathSoundClips = new AudioClip[] { Clip("Death1"), Clip("Death2") };
		e.FPS_Player = player;
		e.attackLookAtTarget = player.transform;
		e.managerScript = mm;
		e.dropWeapon = true;
		e.destroyOnDeath = true;
		if (distant)
		{
			e.enemyAttackType = Enemy.attackType.DistantAttack;
			e.attackDistance = 1;
		}

		GameObject patrol = Obj(name + " Patrol", null);
		// The patrol object is a root at the origin, so Post and Round are world positions.
		Transform post = At("Post", patrol, position.x, position.y, position.z).transform;
		Transform round = At("Round", patrol, position.x + 4, position.y, position.z + 4).transform;
		e.AllDestinations = distant ? new Transform[] { post } : new Transform[] { post, round };

		e.m_raycastObject1 = Eye("Eye1", go, -0.15f, player);
		e.m_raycastObject2 = Eye("Eye2", go, 0.15f, player);
		e.m_raycastObjectCentre = Eye("EyeCentre", go, 0, player);
		e.sideRaycastObjects = new GameObject[6];
		// Three rays on each side, at z -0.4, 0 and 0.4, with the right ones at x 0.4 turned 90
		// degrees and the left ones at x -0.4 turned -90. The array holds right rays in slots 0 to
		// 2 and left rays in 3 to 5.
		for (int i = 0; i < 3; i++)
		{
			GameObject right = At("RightRay" + (i + 1), go, 0.4f, 0, 0.4f * (i - 1));
			right.transform.localEulerAngles = new Vector3(0, 90, 0);
			GameObject left = At("LeftRay" + (i + 1), go, -0.4f, 0, 0.4f * (i - 1));
			left.transform.localEulerAngles = new Vector3(0, -90, 0);
			e.sideRaycastObjects[i] = right;
			e.sideRaycastObjects[i + 3] = left;
		}

		// The muzzle sits 0.8 ahead and 0.3 to the right. It is given the shared flash prefab, the
		// manager and this soldier's Enemy.
		MuzzleFlashControl muzzle = At("Muzzle", go, 0.3f, 0, 0.8f).AddComponent<MuzzleFlashControl>();
		muzzle.m_animationComponent = animation;
		muzzle.muzzleFlashPrefab = flash;
		muzzle.m_MissionManagerScript = mm;
		muzzle.m_AI_Script = e;
		GameObject gun = At(name + " M4", go, 0.3f, 0, 0.5f);
		gun.AddComponent<WeaponDrop>();
		e.M4GunRef = gun;

		// The head canvas floats 2 above the soldier at scale 0.01, with its HEAD SHOT text
		// hidden.
		GameObject head = At("HeadCanvas", go, 0, 2, 0);
		head.AddComponent<WorldSpaceCanvas>().scale = 0.01f;
		HeadShotText headShot = head.AddComponent<HeadShotText>();
		Text headText = Label("HeadShot", head, "HEAD SHOT!");
		headText.gameObject.SetActive(false);
		headShot.textObject = headText.gameObject;
		e.myHeadTextScript = headShot;
		// The blood plane sits 0.01 above the soldier's feet.
		GameObject bloodPlane = At("BloodPlane", go, 0, 0.01f, 0);
		bloodPlane.AddComponent<BloodPlane>();
		e.bloodPlane = bloodPlane;
		e.actionCamTarget = At("ActionCamTarget", go, 0, 1.5f, 0).transform;
		return e;
	}

	/// <summary>
	/// Each eye sits 0.3 ahead at the given x offset and aims at the player through LookAtObject,
	/// which starts disabled.
	/// </summary>
	static GameObject Eye(string name, GameObject enemy, float x, GameObject player)
	{
		GameObject eye = At(name, enemy, x, 0, 0.3f);
		LookAtObject look = eye.AddComponent<LookAtObject>();
		look.target = player.transform;
		look.enabled = false;
		return eye;
	}

	/// <summary>The enemy's sighting trigger: the player walking into it wakes the enemy.</summary>
	static EnemySightingIntelligence Sight(Enemy e, float radius)
	{
		// The sight is a child trigger sphere with the given radius, linked to its Enemy.
		GameObject sight = Obj("Sight", e.gameObject);
		SphereCollider zone = sight.AddComponent<SphereCollider>();
		zone.isTrigger = true;
		zone.radius = radius;
		EnemySightingIntelligence eyes = sight.AddComponent<EnemySightingIntelligence>();
		eyes.m_AIScript = e;
		return eyes;
	}

	/// <summary>
	/// The villain, shooting from its post while its animation state is Shoot. The warrior and the
	/// steel villain are also soldiers the player can shoot; the hacker is not.
	/// </summary>
	static GameObject Villain(VillainKind kind, Vector3 position, Vector3 face, MissionManager mm, GameObject player, GameObject flash, GameObject bullet)
	{
		// The hacker is a plain object with only an Animator and no Enemy, so Shoot cannot target
		// it. The warrior and steel villains are distant soldiers. All three turn to face the
		// fight position and fire from their own VillainMuzzle. The steel villain fires the bullet
		// prefab, and the others the muzzle flash.
		GameObject go;
		if (kind == VillainKind.Hacker)
		{
			go = new GameObject("Villain");
			go.transform.position = position;
			Anim(go);
		}
		else
		{
			go = Soldier("Villain", position, mm, player, flash, true).gameObject;
		}
		go.transform.LookAt(face);
		GameObject muzzle = At("VillainMuzzle", go, 0.3f, 0, 0.8f);
		if (kind == VillainKind.Hacker)
		{
			HackerAnimation animation = go.AddComponent<HackerAnimation>();
			animation.myAnimator = go.GetComponent<Animator>();
			animation.hackerCurrentAnimationState = HackerAnimation.hackerAnimation.Shoot;
			MuzzleFlashControl_Viillain1 fire = muzzle.AddComponent<MuzzleFlashControl_Viillain1>();
			fire.m_animationComponent = animation;
			fire.muzzleFlashPrefab = flash;
			fire.m_MissionManagerScript = mm;
		}
		else if (kind == VillainKind.Warrior)
		{
			WarriorAnimation animation = go.AddComponent<WarriorAnimation>();
			animation.myAnimator = go.GetComponent<Animator>();
			animation.warriorCurrentAnimationState = WarriorAnimation.warriorAnimation.Shoot;
			MuzzleFlashControl_Viillain2 fire = muzzle.AddComponent<MuzzleFlashControl_Viillain2>();
			fire.m_animationComponent = animation;
			fire.muzzleFlashPrefab = flash;
			fire.m_MissionManagerScript = mm;
		}
		else
		{
			SteelAnimation animation = go.AddComponent<SteelAnimation>();
			animation.myAnimator = go.GetComponent<Animator>();
			animation.steelCurrentAnimationState = SteelAnimation.steelAnimation.Shoot;
			MuzzleFlashControl_Viillain3 fire = muzzle.AddComponent<MuzzleFlashControl_Viillain3>();
			fire.m_animationComponent = animation;
			fire.muzzleFlashPrefab = bullet;
			fire.m_MissionManagerScript = mm;
		}
		// The villain stays inactive after building, so Show and Shoot see nothing of it until it
		// is activated.
		go.SetActive(false);
		return go;
	}

	#endregion
}
