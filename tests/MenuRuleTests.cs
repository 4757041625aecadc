using System;
using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the menu's jobs rest on: the daily bag's date reset, the service's reply codes and
/// request arguments, the rewarded-video status and the banner timers.
/// </summary>
public class MenuRuleTests : GameTest
{
	// The stored date differs from today in its year, month or day; through the home page's
	// coin store (MenuManager_2) and the weapon store's (ShopManager).
	[Theory]
	[InlineData("CoinStore", 0, 0, 0, false)]
	[InlineData("CoinStore", 0, 0, 1, true)]
	[InlineData("CoinStore", 0, 1, 0, true)]
	[InlineData("CoinStore", 1, 0, 0, true)]
	[InlineData("StoreCoins", 0, 0, 0, false)]
	[InlineData("StoreCoins", 0, 0, 1, true)]
	[InlineData("StoreCoins", 0, 1, 0, true)]
	[InlineData("StoreCoins", 1, 0, 0, true)]
	public void DailyBagReopensOnANewDate(string button, int year, int month, int day, bool open)
	{
		DateTime now = DateTime.Now;
		PlayerPrefs.SetString("GlodsBagsOne", (now.Year - year) + "|" + (month == 0 ? now.Month : now.Month % 12 + 1) + "|" + (day == 0 ? now.Day : now.Day % 28 + 1));
		PlayerPrefs.SetInt("GlodsBagsOneClick", 1);
		Open(Scenes.Menu);
		if (button == "StoreCoins")
			Tap("Store");
		Tap(button);
		Assert.Equal(open, Enabled("DailyBag"));
		Assert.Equal(!open, Shown("DailyBagTaken"));
		Assert.Equal(open ? 0 : 1, PlayerPrefs.GetInt("GlodsBagsOneClick"));
	}

	// A reply runs the action its code (the part before '|') stands for, whatever follows.
	[Theory]
	[InlineData("3|0", 50000)]
	[InlineData("4|0", 100000)]
	[InlineData("50|0", 10000)]
	[InlineData("0|0", 10000)]
	[InlineData("4", 100000)]
	[InlineData("4|0|1", 100000)]
	[InlineData("40|0", 0)]
	[InlineData("|4", 0)]
	[InlineData("", 0)]
	[InlineData(null, 0)]
	public void ServiceReplyRunsTheActionOfItsCode(string message, int cash)
	{
		Open(Scenes.Menu);
		MenuManager_2 menu = Find("MenuManager").GetComponent<MenuManager_2>();
		Sdk.GetGlodsBagsOneCallBack(menu.GetGlodsBagsOneSuccessed);
		Sdk.GetGlodsBagsTwoCallBack(menu.GetGlodsBagsTwoSuccessed);
		Sdk.GetGlodsBagsFreeCallBack(menu.GetGlodsBagsFreeSuccessed);
		Sdk.SDKCallU3D(message);
		Sdk.num = 0;
		Assert.Equal(cash, Cash);
	}

	// Only the first two arguments reach the service; a missing one, or all with more than two, is "strNull".
	[Theory]
	[InlineData(0, "101,strNull,strNull")]
	[InlineData(1, "101,7,strNull")]
	[InlineData(2, "101,7,x")]
	[InlineData(3, "101,strNull,strNull")]
	public void RequestCarriesItsFirstTwoArguments(int count, string request)
	{
		UnityCallSDK.U3dCallSDK("101", new object[] { 7, "x", 2 }.Take(count).ToArray());
		Assert.Equal(new[] { request }, U3dPlugin.requests);
	}

	// Other statuses wait; 5 returns to the store without paying; one status per store visit.
	[Fact]
	public void RewardedVideoStatusIsHandledOncePerStoreVisit()
	{
		Open(Scenes.Menu);
		Tap("Store");
		Tap("WeaponInfo");
		PlayerPrefs.SetInt("RewardedVideoStatus", 2);
		Host.Frame(1 / 30f);
		Assert.True(Shown("Info"));
		PlayerPrefs.SetInt("RewardedVideoStatus", 5);
		Host.Frame(1 / 30f);
		Assert.False(Shown("Info"));
		Assert.True(Shown("WeaponStore"));
		Assert.Equal(0, PlayerPrefs.GetInt("RewardedVideoStatus"));
		Assert.Equal(0, Cash);

		PlayerPrefs.SetInt("RewardedVideoStatus", 1);
		Host.Frame(1 / 30f);
		Assert.Equal(0, Cash);
		Tap("StoreBack");
		Tap("Store");
		Host.Frame(1 / 30f);
		Assert.Equal(10000, Cash);
		PlayerPrefs.SetInt("RewardedVideoStatus", 1);
		Host.Frame(1 / 30f);
		Assert.Equal(10000, Cash);
	}

	int Banners(string id)
	{
		return U3dPlugin.requests.Count(r => r == id + ",strNull,strNull");
	}

	// Refresh every 30 s (field 1); a close (150) stops it and reopens after 60 s (field 3).
	[Fact]
	public void BannerRefreshesAndReopensAfterAClose()
	{
		U3dPlugin.replies["126"] = "1,30,0,60";
		Open(Scenes.Menu);
		Assert.Equal(1, Banners("126"));
		Wait(29);
		Assert.Equal(1, Banners("126"));
		Wait(2);
		Assert.Equal(2, Banners("126"));
		Sdk.SDKCallU3D("150|0");
		Wait(58);
		Assert.Equal(2, Banners("126"));
		Wait(3);
		Assert.Equal(3, Banners("126"));
		Wait(30);
		Assert.Equal(4, Banners("126"));
	}

	[Fact]
	public void BannerWithoutIntervalsIsNotReopened()
	{
		U3dPlugin.replies["129"] = "3,0,0,0";
		Open(Scenes.Menu);
		Wait(5);
		Sdk.SDKCallU3D("150|0");
		Wait(5);
		Assert.Equal(1, Banners("129"));
	}
}
