using System.Linq;
using Xunit;

namespace FlickHockey.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheStartShowsTheTitleWithTheDemoPlaying()
		{
			Device.ClearDocuments();
			var shows = Device.Shows(Device.Run("wait 120", "show", "wait 100", "show", "wait 100", "show", "wait 100", "show"));
			Assert.Equal(4, shows.Count);
			Assert.StartsWith("scene: Frontend", shows[1]);
			Assert.StartsWith("SinglePlayerButton \"1 Player\"", Device.Line(shows[1], "SinglePlayerButton"));
			Assert.StartsWith("MultiPlayerButton \"2 Player\"", Device.Line(shows[1], "MultiPlayerButton"));
			Assert.StartsWith("OptionsButton \"Options\"", Device.Line(shows[1], "OptionsButton"));
			// The puck is hidden while it drops in after a goal; where it is drawn, it moves.
			var pucks = shows.Select(show => Device.ModelPosition(show, "puck3.model")).Where(p => p != null).Select(p => string.Join(",", p));
			Assert.True(pucks.Distinct().Count() >= 2, string.Join("\n", shows));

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
