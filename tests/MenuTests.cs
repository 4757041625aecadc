/*
 * Drives the menu, loading and selection screens as a player would. Each test opens scenes, taps
 * buttons by object name and advances frames or seconds. It then checks which pages are active,
 * what PlayerPrefs hold, which requests reached U3dPlugin and which sound lines were logged.
 * PlayerPrefs and U3dPlugin.replies persist across Open calls within a test, so a test can set a
 * reply or stored value and reopen the menu to see its effect.
 */
using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1-11 of JOBS.md: the menu (2_Menu) and its 1_Splash loading screen, played through the
/// example's scenes.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// OnlyShown requires any page missing from its arguments to be inactive, so a new page object
	/// must have its name added here to be checked.
	/// </summary>
	static readonly string[] Pages = { "Home", "Settings", "More", "WeaponStore", "Info", "QuitConfirm", "CoinStore" };

	/// <summary>Only these menu pages are shown.</summary>
	static void OnlyShown(params string[] pages)
	{
		// OnlyShown("WeaponStore", "Info") passes only when those two are active and the other
		// five are not; the page name is the failure message.
		foreach (string page in Pages)
			Assert.True(pages.Contains(page) == Shown(page), page);
	}

	static string Look(string button)
	{
		return Find(button).GetComponent<Image>().sprite.name;
	}

	string[] Sounds()
	{
		return log.Where(l => l.StartsWith("[sound] ")).ToArray();
	}

	// Job 1
	[Fact]
	public void PagesSwapAndTheBlockedCoinStoreStaysShut()
	{
		Open(Scenes.Menu);
		OnlyShown("Home");
		Tap("Settings");
		OnlyShown("Settings");
		Tap("SettingsBack");
		Tap("More");
		OnlyShown("More");
		Tap("MoreBack");
		OnlyShown("Home");
		Tap("Store");
		OnlyShown("WeaponStore");
		Tap("WeaponInfo");
		OnlyShown("WeaponStore", "Info");
		Tap("InfoClose");
		Tap("StoreCoins");
		OnlyShown("CoinStore");
		Tap("CoinBack");
		OnlyShown("Home");
		Tap("Quit");
		OnlyShown("QuitConfirm");
		Tap("QuitNo");
		OnlyShown("Home");

		// A reply's first comma field is its state. State 1 for request 3 blocks the coin store,
		// so CoinStore leaves Home in place and StoreCoins keeps the weapon store.
		U3dPlugin.replies["3"] = "1,0,0,0";
		Open(Scenes.Menu);
		Tap("CoinStore");
		OnlyShown("Home");
		Tap("Store");
		Assert.False(Enabled("BuyM4") || Enabled("BuySniper"));
		Tap("StoreCoins");
		OnlyShown("WeaponStore");

		// OpenStore at 1 opens the menu on the weapon store and is cleared once used. With Sniper
		// at 1, StoreBack then loads 6_Mission3 instead of returning Home.
		PlayerPrefs.SetInt("OpenStore", 1);
		PlayerPrefs.SetInt("Sniper", 1);
		Open(Scenes.Menu);
		OnlyShown("WeaponStore");
		Assert.Equal(0, PlayerPrefs.GetInt("OpenStore"));
		Tap("StoreBack");
		Wait(0.2f);
		Assert.Equal("6_Mission3", Host.SceneName);
	}

	// Job 2
	[Fact]
	public void SoundAndMusicTogglesAreKeptAndGateClickSounds()
	{
		Open(Scenes.Menu);
		Tap("Settings");
		// With GameSound unset, and so read as 0, the Sound sprite is SoundOff after a frame, and
		// the Settings tap made no sound.
		Host.Frame(1 / 30f);
		Assert.Equal("SoundOff", Look("Sound"));
		Assert.Empty(Sounds());
		Tap("Sound");
		Tap("Music");
		Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameMusic"));
		// The Sound tap's own click is heard along with the Music tap's.
		Assert.Equal(new[] { "[sound] ButtonClick on MenuManager", "[sound] ButtonClick on MenuManager" }, Sounds());

		Open(Scenes.Menu);
		Tap("Settings");
		Host.Frame(1 / 30f);
		Assert.Equal("SoundOn", Look("Sound"));
		Assert.Equal("MusicOn", Look("Music"));
		Tap("SettingsBack");
		Tap("Store");
		Tap("BuyM4");
		Assert.Equal("[sound] WeaponClick on MenuManager", Sounds().Last());

		Open(Scenes.Selection);
		Tap("M1");
		Assert.StartsWith("[sound] MissionUnlocked at", Sounds().Last());
		Tap("M8");
		Assert.StartsWith("[sound] MissionLocked at", Sounds().Last());
		Tap("M1_Close");
		Assert.StartsWith("[sound] ButtonClick at", Sounds().Last());

		Open(Scenes.Menu);
		Tap("Settings");
		Tap("Sound");
		Assert.Equal("SoundOff", Look("Sound"));
		int heard = Sounds().Length;
		Tap("SettingsBack");
		Assert.Equal(heard, Sounds().Length);
	}

	// Job 3
	[Fact]
	public void CashShowsTotalCash()
	{
		PlayerPrefs.SetInt("TOTAL_CASH", 1234);
		Open(Scenes.Menu);
		Assert.Equal("1234", TextOf("Cash"));
		PlayerPrefs.SetInt("TOTAL_CASH", 5678);
		Host.Frame(1 / 30f);
		Assert.Equal("5678", TextOf("Cash"));

		// In the mission the Cash text keeps the value it had on entry and ignores later
		// TOTAL_CASH changes.
		Play(1, 0);
		Assert.Equal("5678", TextOf("Cash"));
		PlayerPrefs.SetInt("TOTAL_CASH", 9);
		Host.Frame(1 / 30f);
		Assert.Equal("5678", TextOf("Cash"));
	}

	// Job 4
	[Fact]
	public void DailyBagPaysOnceADay()
	{
		System.DateTime now = System.DateTime.Now;
		string today = now.Year + "|" + now.Month + "|" + now.Day;
		Open(Scenes.Selection);
		// No reply or paid flag is set, yet the selection screen's daily bag pays 50000 at once
		// and stores today's date.
		Tap("Bag");
		Tap("DailyBag");
		Assert.Equal(50000, Cash);
		Assert.Equal(today, PlayerPrefs.GetString("GlodsBagsOne"));
		Assert.True(Shown("DailyBagTaken"));
		Assert.Equal("恭喜您获得50000金币", TextOf("Tip"));

		Open(Scenes.Menu);
		Tap("CoinStore");
		Assert.False(Enabled("DailyBag"));
		Tap("DailyBagTaken");
		Assert.True(Shown("GetOnceText"));
		Wait(5.1f);
		Assert.False(Shown("GetOnceText"));

		// An old stored date reopens the bag on the next visit; paying again brings the total to
		// 100000 and shows the same tip.
		PlayerPrefs.SetString("GlodsBagsOne", "2000|1|1");
		Tap("CoinBack");
		Tap("CoinStore");
		Assert.False(Shown("DailyBagTaken"));
		Tap("DailyBag");
		Assert.Equal(100000, Cash);
		Assert.Equal(today, PlayerPrefs.GetString("GlodsBagsOne"));
		Assert.False(Enabled("DailyBag"));
		Assert.True(Shown("DailyBagTaken"));
		Assert.Equal("恭喜您获得50000金币", TextOf("Tip"));
		Tap("CoinBack");
		Tap("CoinStore");
		Assert.False(Enabled("DailyBag"));
	}

	// Job 5: the video bag (50) and the no-video bag (0).
	[Theory]
	[InlineData("50", "1")]
	[InlineData("50", "3")]
	[InlineData("0", "1")]
	[InlineData("0", "3")]
	public void FreeCoinBagPaysAndCountsDown(string id, string state)
	{
		Open(Scenes.Menu);
		Assert.False(Shown("FreeBag"));
		U3dPlugin.replies[id] = state + ",0,0,0";
		Open(Scenes.Menu);
		Assert.True(Shown("FreeBag") && Shown("FreeBag1"));
		U3dPlugin.paid = true;
		Tap("FreeBag");
		Assert.Equal(id + ",strNull,strNull", U3dPlugin.requests.Last());
		Host.Frame(1 / 30f);
		Assert.Equal(10000, Cash);
		Assert.Equal("恭喜您获得10000金币", TextOf("Tip"));
		// Setting num to 60 with isStartTime on starts the cooldown. During it FreeTime is at full
		// scale and all three free buttons are disabled.
		Assert.Equal(60, Sdk.num);
		Assert.True(Sdk.isStartTime);
		Host.Frame(1 / 30f);
		Assert.Equal(Vector3.one, Find("FreeTime").transform.localScale);
		Assert.False(Enabled("FreeBag") || Enabled("FreeBag1") || Enabled("FreeCoins"));

		// Zeroing num ends the cooldown: on the next frame the buttons are re-enabled, isStartTime
		// is cleared, the text shows 0 and FreeTime is scaled to zero.
		Sdk.num = 0;
		Host.Frame(1 / 30f);
		Assert.True(Enabled("FreeBag") && Enabled("FreeBag1") && Enabled("FreeCoins"));
		Assert.False(Sdk.isStartTime);
		Assert.Equal("0", TextOf("FreeTime"));
		Assert.Equal(Vector3.zero, Find("FreeTime").transform.localScale);
	}

	// Job 6
	[Fact]
	public void CoinBagsOneAndTwoPayOnTheServiceReply()
	{
		// With state 2, both bags pay one frame after their request: 100000, then 50000, for
		// 150000 in all. Unlike in Job 4, DailyBag sends request 3 instead of paying at once.
		U3dPlugin.replies["3"] = "2,0,0,0";
		U3dPlugin.replies["4"] = "2,0,0,0";
		Open(Scenes.Menu);
		U3dPlugin.paid = true;
		Tap("BagTwo");
		Tap("BagTwoBuy");
		Assert.Equal("4,strNull,strNull", U3dPlugin.requests.Last());
		Host.Frame(1 / 30f);
		Assert.Equal(100000, Cash);
		Assert.False(Shown("BagTwoPanel"));

		Tap("CoinStore");
		Tap("DailyBag");
		Assert.Equal("3,strNull,strNull", U3dPlugin.requests.Last());
		Host.Frame(1 / 30f);
		Assert.Equal(150000, Cash);
		Assert.False(Shown("BagOnePanel"));
	}

	// Job 7
	[Fact]
	public void RewardedVideoPaysAndReturnsToTheWeaponStore()
	{
		Open(Scenes.Menu);
		Tap("Store");
		Tap("WeaponInfo");
		PlayerPrefs.SetInt("RewardedVideoStatus", 1);
		Host.Frame(1 / 30f);
		Assert.Equal(10000, Cash);
		OnlyShown("WeaponStore");
		Assert.Equal(0, PlayerPrefs.GetInt("RewardedVideoStatus"));
	}

	// Job 8
	[Fact]
	public void QuitAsksThenHandsQuittingToTheService()
	{
		Open(Scenes.Menu);
		Tap("Quit");
		Assert.False(Host.QuitRequested);
		Tap("QuitYes");
		Assert.Equal("111,strNull,strNull", U3dPlugin.requests.Last());
		// Two Application.Quit lines are expected, so Quit is reached twice on this path.
		Assert.Equal(2, log.Count(l => l == "Application.Quit"));
		Assert.True(Host.QuitRequested);
	}

	// Job 9: with the service's loading ad on and off.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PlayGoesThroughTheLoadingScreen(bool ad)
	{
		if (ad)
			U3dPlugin.replies["113"] = "1,0,0,0";
		Open(Scenes.Menu);
		Tap("Play");
		Assert.True(Shown("Fade"));
		for (int i = 0; i < 60 && Host.SceneName == Scenes.Menu; i++)
			Host.Frame(1 / 30f);
		Assert.Equal(Scenes.Splash, Host.SceneName);
		Assert.True(Shown("Loading"));
		Wait(0.2f);
		Assert.Equal(Scenes.Selection, Host.SceneName);
		Assert.Equal(ad, U3dPlugin.requests.Contains("113,strNull,strNull"));
		if (!ad)
			return;

		// A loading ad that ends after the 10-second fallback: loading finishes once.
		int finished = 0;
		Sdk.Loading(() => finished++);
		U3dPlugin.Reset();
		// By 10.5 s the fallback has already finished loading, so the late 113 reply must leave
		// the count at 1.
		Wait(10.5f);
		Sdk.SDKCallU3D("113|0");
		Assert.Equal(1, finished);
	}

	// Job 10
	[Theory]
	[InlineData("2", "客服电话：4000000000")]
	[InlineData("3", "客服电话：4000000000")]
	[InlineData("1", " ")]
	public void CustomerServiceLineFollowsTheServiceState(string state, string line)
	{
		U3dPlugin.replies["100"] = state + ",0,0,0";
		Open(Scenes.Menu);
		Assert.Equal(line, TextOf("Kefu"));
	}

	// Job 11
	[Fact]
	public void AdsShowOnMenuSelectionPauseAndSuccess()
	{
		// With state 1, 104 shows the menu ad at once; 106, with field 1 at 50, shows one after 50
		// s; 108 with state 3 shows one on selection, and 105 shows one on pause.
		U3dPlugin.replies["104"] = "1,0,0,0";
		U3dPlugin.replies["106"] = "1,50,0,0";
		U3dPlugin.replies["108"] = "3,0,0,0";
		U3dPlugin.replies["105"] = "1,0,0,0";
		Open(Scenes.Menu);
		Assert.Contains("104,strNull,strNull", U3dPlugin.requests);
		Wait(49.5f);
		Assert.DoesNotContain("106,strNull,strNull", U3dPlugin.requests);
		// When the 106 ad shows, time is paused at scale 0 and restored on the next frame.
		for (int i = 0; i < 60 && !U3dPlugin.requests.Contains("106,strNull,strNull"); i++)
			Host.Frame(1 / 30f);
		Assert.Equal(0f, Time.timeScale);
		Host.Frame(1 / 30f);
		Assert.Equal(1f, Time.timeScale);

		Open(Scenes.Selection);
		Assert.Contains("108,strNull,strNull", U3dPlugin.requests);
		Play(1, 0);
		Tap("Pause");
		Assert.Equal("105,strNull,strNull", U3dPlugin.requests.Last());
		Host.Frame(1 / 30f);
		Tap("Resume");
		U3dPlugin.replies["114"] = "1,0,0,0";
		Do("shoot Enemy1");
		Do("shoot Enemy2");
		Wait(10);
		Assert.Equal(MissionManager.MissionState.MissionCompleted, Mission.CurrentMissionState);
		Assert.Contains("114,strNull,strNull", U3dPlugin.requests);
	}
}
