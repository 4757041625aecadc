/*
 * Opens the selection scene with chosen preferences and checks the locks, stage buttons, map
 * dialogs, loading bar and plugin purchases. Preferences are set before Open, because the asserts
 * made right after it depend on them. Plugin replies are seeded in U3dPlugin.replies, and
 * U3dPlugin.paid is set before the tap that should succeed. Dialog reads an animator parameter,
 * which the asserts treat as 1 for open and 2 for closed.
 */
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 12-17: the mission selection screen, 3_MissionSelection.</summary>
public class SelectionTests : GameTest
{
	static int Dialog(string name)
	{
		return Find(name).GetComponent<Animator>().GetInteger("CurrentState");
	}

	/// <summary>
	/// Each frame is one thirtieth of a second.
	/// </summary>
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Frame(1 / 30f);
	}

	[Fact]
	public void FirstVisitOpensOnlyMissionOneAtItsFirstStage()
	{
		Open(Scenes.Selection);
		Assert.False(Shown("M1_Lock"));
		Assert.True(Enabled("M1_Stage1"));
		Assert.False(Enabled("M1_Stage2"));
		// Missions 2 to 7 show a lock and a disabled first stage; mission 8 instead shows a locked
		// sprite and a disabled play button.
		for (int n = 2; n <= 7; n++)
		{
			Assert.True(Shown("M" + n + "_Lock"));
			Assert.False(Enabled("M" + n + "_Stage1"));
		}
		Assert.Equal("M8_Locked", Find("M8").GetComponent<Image>().sprite.name);
		Assert.False(Enabled("M8_Play"));
	}

	[Fact]
	public void MapOpensItsDialogAndGlowAndMissionFourNeedsTheSniper()
	{
		Open(Scenes.Selection);
		Tap("M1");
		Assert.Equal(1, Dialog("M1Dialog"));
		Assert.True(Shown("M1_Glow"));
		Tap("M2");
		Assert.Equal(2, Dialog("M1Dialog"));
		Assert.Equal(1, Dialog("M2Dialog"));
		Assert.False(Shown("M1_Glow"));
		Assert.True(Shown("M2_Glow"));
		Tap("M4");
		// Without the Sniper preference, tapping mission 4 shows a tip instead of opening its
		// dialog.
		Assert.True(Shown("SniperTip"));
		Assert.NotEqual(1, Dialog("M4Dialog"));
		PlayerPrefs.SetInt("Sniper", 1);
		Tap("M4");
		Assert.Equal(1, Dialog("M4Dialog"));
		Tap("M4_Close");
		Assert.Equal(2, Dialog("M4Dialog"));
		Assert.False(Shown("M4_Glow"));
		Tap("M1");
		Tap("M1_Stage1");
		// Choosing a stage hides all eight map buttons.
		for (int n = 1; n <= 8; n++)
			Assert.False(Shown("M" + n));
	}

	[Fact]
	public void StageStartsItsMissionOnceBehindTheLoadingBar()
	{
		PlayerPrefs.SetInt("Level1", 2);
		Open(Scenes.Selection);
		Tap("M1");
		// Stage2 maps to the zero-based level 1, which Home then starts.
		Tap("M1_Stage2");
		Tap("Home");
		Assert.Equal(1, MissionSelectionManager.level);
		Assert.True(Shown("LoadingPanel"));
		Frames(2);
		// After two frames the fill is 0.324 and the text shows the whole percent, 32; a third
		// frame reaches 64%.
		Assert.Equal("32%", TextOf("LoadingPercent"));
		Assert.Equal(0.324f, Find("LoadingBar").GetComponent<Image>().fillAmount, 3);
		Frames(1);
		Assert.Equal("64%", TextOf("LoadingPercent"));
		Assert.False(Shown("Fade"));
		Wait(1);
		Assert.Equal(Scenes.Mission(1), Host.SceneName);
		Assert.Equal(1000f, Find("Player").GetComponent<FPSPlayer>().maximumHitPoints);

		Open(Scenes.Selection);
		// With no stage chosen, Home fades out and reaches the menu after about one second.
		Tap("Home");
		Assert.True(Shown("Fade"));
		Wait(0.5f);
		Assert.Equal(Scenes.Selection, Host.SceneName);
		Wait(0.5f);
		Assert.Equal(Scenes.Menu, Host.SceneName);
	}

	[Fact]
	public void OpenAllMapsUnlocksEveryMapOnThePaidReply()
	{
		U3dPlugin.replies["1"] = "2";
		Open(Scenes.Selection);
		Tap("OpenAllMaps");
		Frames(2);
		Assert.Contains("1,strNull,strNull", U3dPlugin.requests);
		// Without a paid reply, nothing unlocks.
		Assert.True(Shown("M2_Lock"));
		U3dPlugin.paid = true;
		Tap("OpenAllMaps");
		Frames(3);
		Assert.Equal(1, PlayerPrefs.GetInt("OpenAllMaps"));
		for (int n = 2; n <= 8; n++)
			Assert.Equal(1, PlayerPrefs.GetInt("Is_Level" + n + "_Locked"));
		Assert.False(Shown("M2_Lock"));
		Assert.True(Enabled("M7_Stage3"));
		Assert.True(Enabled("M8_Play"));
		Assert.False(Shown("OpenAllMaps"));
	}

	[Fact]
	public void LuckyBagPaysOnThePaidReplyAndHides()
	{
		PlayerPrefs.SetInt("OpenAllMaps", 1);
		U3dPlugin.replies["2"] = "2";
		Open(Scenes.Selection);
		U3dPlugin.paid = true;
		Tap("LuckyBag");
		Frames(1);
		Assert.Contains("2,strNull,strNull", U3dPlugin.requests);
		Assert.Equal(100000, Cash);
		Assert.False(Shown("LuckyBag"));
	}

	[Fact]
	public void GetBackReturnsToTheMenu()
	{
		Open(Scenes.Selection);
		Tap("GetBack");
		Frames(2);
		Assert.Equal(Scenes.Menu, Host.SceneName);
		Assert.True(Shown("Home"));
	}

	/// <summary>
	/// Rows give the lock flag, Level2, OpenAllMaps and the expected number of open stages. Row (1,
	/// 1, 1, 3): OpenAllMaps opens all three stages although Level2 is 1. Row (0, 3, 0, 0): a
	/// locked map opens none despite a Level2 of 3.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 0, 0)]
	[InlineData(1, 1, 0, 1)]
	[InlineData(1, 2, 0, 2)]
	[InlineData(1, 3, 0, 3)]
	[InlineData(1, 1, 1, 3)]
	[InlineData(0, 3, 0, 0)]
	public void StageButtonsOpenUpToTheLevelCountOrAllWithOpenAllMaps(int unlocked, int level, int openAll, int open)
	{
		PlayerPrefs.SetInt("Is_Level2_Locked", unlocked);
		PlayerPrefs.SetInt("Level2", level);
		PlayerPrefs.SetInt("OpenAllMaps", openAll);
		Open(Scenes.Selection);
		Assert.Equal(unlocked == 0 && openAll == 0, Shown("M2_Lock"));
		for (int i = 1; i <= 3; i++)
			Assert.Equal(i <= open, Enabled("M2_Stage" + i));
	}
}
