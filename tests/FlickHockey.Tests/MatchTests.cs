using System.Linq;
using Xunit;

namespace FlickHockey.Tests
{
	public class MatchTests
	{
		[Fact]
		public void OnePlayerSteersPaddleZeroAgainstTheComputerToTheEnd()
		{
			Device.ClearDocuments();
			string output = Device.Run(Device.kTimedOneMinute.Concat(new[] {
				"tap SinglePlayerButton", "wait 5", "show", "wait 150",
				"touch 1 427 400", "wait 10", "show",
				"touch 1 300 400", "wait 10", "show",
				"touch 1 300 300", "wait 10", "release 1", "wait 4800", "show" }).ToArray());
			var shows = Device.Shows(output);

			// The 3D view's default button set.
			Assert.StartsWith("scene: InGameMenu", shows[0]);
			Assert.Equal("PauseButton", Device.Line(shows[0], "PauseButton"));
			Assert.Null(Device.Line(shows[0], "PauseButtonAlt"));

			// Paddle 0 goes to the table point under the finger: left on the screen is -x.
			float[] bottom = Device.ModelPosition(shows[1], "Paddle6.model");
			float[] left = Device.ModelPosition(shows[2], "Paddle6.model");
			Assert.InRange(bottom[0], -0.1f, 0.1f);
			Assert.InRange(bottom[2], 5.0f, 9.65f);
			Assert.InRange(left[0], -4.3f, -0.5f);
			Assert.Equal(bottom[2], left[2], 1);

			// The flick up through the puck hits it; the time runs out; the result is printed and
			// the high-score scene follows.
			string afterFlick = output.Substring(output.IndexOf("Paddle6", output.IndexOf(shows[2])));
			Assert.Contains("sound: /Application/assets/audio/paddlehit", afterFlick);
			int end = new[] { "player 1 Won", "player 2 Won", "Its a draw!!" }.Select(line => output.IndexOf(line)).Max();
			Assert.True(end > 0);
			Assert.True(output.IndexOf("scene: HighScore", end) > end);
			Assert.StartsWith("scene: HighScore", shows[3]);
		}

		[Fact]
		public void TwoPlayersSteerTheirPaddlesAndAGoalWins()
		{
			Device.ClearDocuments();
			string output = Device.Run(Device.kTimedOneMinute.Concat(new[] {
				"tap MultiPlayerButton", "wait 5", "show", "wait 145",
				// Player 2 (right half) takes paddle 1 aside; player 1 (left half) flicks the puck
				// straight into player 2's goal.
				"touch 2 700 400", "wait 30", "show",
				"touch 1 75 240", "wait 5", "touch 1 134 240", "wait 1", "release 1", "wait 5", "release 2",
				"wait 4000", "show" }).ToArray());
			var shows = Device.Shows(output);

			Assert.Equal("PauseButtonAlt", Device.Line(shows[0], "PauseButtonAlt"));
			Assert.Null(Device.Line(shows[0], "PauseButton"));
			float[] paddle1 = Device.ModelPosition(shows[1], "Paddle6.model", 1);
			Assert.InRange(paddle1[0], 2.0f, 4.3f);
			Assert.InRange(paddle1[2], -10.35f, -0.69f);

			Assert.Contains("sound: /Application/assets/audio/goal", output);
			Assert.Contains("player 1 Won", output);
			Assert.StartsWith("scene: HighScore", shows[2]);
			Assert.Contains("NameEntryBox", shows[2]);
			Assert.Contains("1 has a new high score", Device.Line(shows[2], "HighScoreTitle"));
		}
	}
}
