using UnityEngine;
using Xunit;

public class LifecycleTest : GameTest
{
	// The menu's Awake asks the service, its Start queries the free bag and schedules atHome,
	// its Update logs the bag flag each frame, and atHome runs one second later on scaled time.
	[Fact]
	public void MenuRunsAwakeStartUpdateThenItsInvokeOnScaledTime()
	{
		Open(Scenes.Menu);
		MenuManager_2 menu = Find("MenuManager").GetComponent<MenuManager_2>();
		int awake = log.IndexOf("101         检查");
		int start = log.IndexOf("abc + 查询 50");
		int update = log.IndexOf("0", start);
		Assert.True(awake >= 0 && awake < start && start < update);
		Assert.Equal(MenuManager_2.MenuState.Loading, menu.currentMenuState);
		Time.timeScale = 0;
		Wait(2);
		Assert.Equal(MenuManager_2.MenuState.Loading, menu.currentMenuState);
		Time.timeScale = 1;
		Wait(1.1f);
		Assert.Equal(MenuManager_2.MenuState.Home, menu.currentMenuState);
	}
}
