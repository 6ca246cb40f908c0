using Xunit;

[Collection("Game")]
public class StartTests
{
	[Fact]
	public void LaunchShowsTheMainMenu()
	{
		string screen = GameFixture.Run("wait 1", "screen");
		Assert.Contains("== DlgGameStart", screen);
	}
}
