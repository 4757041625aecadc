using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void MenuOpens()
	{
		Open(Scenes.Menu);
		Assert.True(Shown("Home"));
		Play(1, 0);
		Assert.Equal(MissionManager.MissionState.Playing, Mission.CurrentMissionState);
	}
}
