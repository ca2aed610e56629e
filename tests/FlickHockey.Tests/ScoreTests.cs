using Xunit;

namespace FlickHockey.Tests
{
	public class ScoreTests
	{
		[Fact]
		public void PointsScoresDecodeGoalsAndTime()
		{
			Game game = new Game();
			// 7-3 after 120.5 s: goals << 24, margin << 16, 16383 - hundredths of a second.
			Assert.Equal("7 - 3 (120.5 secs)", game.ConvertPointsScoreToString((7 << 24) | (4 << 16) | (16383 - 12050)));
			Assert.Equal("7 - 3", game.ConvertPointsScoreToString((7 << 24) | (4 << 16)));
		}

		[Fact]
		public void TimedScoresDecodeGoalsAndMinutes()
		{
			Game game = new Game();
			// 5-3 in a 2-minute game: goals << 12, margin << 4, 4 - minutes.
			Assert.Equal("5 - 3 (2 Minutes)", game.ConvertTimedScoreToString((5 << 12) | (2 << 4) | (4 - 2)));
			Assert.Equal("5 - 3", game.ConvertTimedScoreToString((5 << 12) | (2 << 4)));
		}
	}
}
