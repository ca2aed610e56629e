using Xunit;

namespace FlickHockey.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheStartShowsTheTitleWithTheDemoPlaying()
		{
			Device.ClearDocuments();
			var shows = Device.Shows(Device.Run("wait 120", "show", "wait 300", "show"));
			Assert.Equal(2, shows.Count);
			Assert.StartsWith("scene: Frontend", shows[1]);
			Assert.StartsWith("SinglePlayerButton \"1 Player\"", Device.Line(shows[1], "SinglePlayerButton"));
			Assert.StartsWith("MultiPlayerButton \"2 Player\"", Device.Line(shows[1], "MultiPlayerButton"));
			Assert.StartsWith("OptionsButton \"Options\"", Device.Line(shows[1], "OptionsButton"));
			Assert.NotEqual(Device.ModelPosition(shows[0], "puck3.model"), Device.ModelPosition(shows[1], "puck3.model"));

			// A start with saved files reaches the title too.
			LoadSaveMgr saved = new LoadSaveMgr();
			saved.SaveState();
			saved.SaveHighScores();
			shows = Device.Shows(Device.Run("wait 60", "show"));
			Assert.StartsWith("scene: Frontend", shows[0]);
			Device.ClearDocuments();
		}
	}
}
