/*
 * Drives the built program through scripted taps, touches and waits, then reads the printed scenes
 * to check menu behaviour. The tests cover pausing and quitting with both button sets, options
 * that are saved and reloaded on the next start, and name entry into the Hall of Fame. They also
 * check turning its eight pages and the credits, and that a chosen language reaches every scene
 * and the next start. Several tests run the program twice without clearing /Documents, so the
 * second run sees what the first one saved. Tests that change saved state clear it at the end so
 * later tests start from defaults.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FlickHockey.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Joins the script parts in the given order into one script.
		/// </summary>
		static string[] Script(params IEnumerable<string>[] parts)
		{
			return parts.SelectMany(part => part).ToArray();
		}

		// A two-player match that player 1 wins 1-0: player 2 takes paddle 1 aside and player 1
		// flicks the puck into player 2's goal, then the minute runs out.
		static readonly string[] kTwoPlayerWin = {
			"tap MultiPlayerButton", "wait 150", "touch 2 700 400", "wait 30",
			"touch 1 75 240", "wait 5", "touch 1 134 240", "wait 1", "release 1", "wait 5", "release 2", "wait 4000" };

		// Turns the Hall of Fame to the next page with a swipe to the left.
		static readonly string[] kNextPage = { "touch 1 700 200", "wait 2", "touch 1 300 200", "wait 2", "release 1", "wait 2" };

		[Fact]
		public void PauseStopsTheMatchAndQuitReturnsToTheTitle()
		{
			Device.ClearDocuments();
			// The single-player match gets a flick before the pause, so the frozen scene is
			// compared while the puck may be moving. The same steps are then repeated on the
			// two-player match's Alt buttons.
			var shows = Device.Shows(Device.Run(
				"wait 30", "tap SinglePlayerButton", "wait 200",
				"touch 1 427 400", "wait 10", "touch 1 427 300", "wait 2", "release 1",
				"tap PauseButton", "wait 2", "show", "wait 30", "show",
				"tap PlayButton", "wait 2", "show", "tap PauseButton", "tap QuitButton", "wait 60", "show", "wait 60", "show",
				"tap MultiPlayerButton", "wait 200", "tap PauseButtonAlt", "wait 2", "show",
				"tap PlayButtonAlt", "wait 2", "show", "tap PauseButtonAlt", "tap QuitButtonAlt", "wait 2", "show"));

			// While paused, Play and Quit take the place of Pause.
			Assert.Equal("PlayButton", Device.Line(shows[0], "PlayButton"));
			Assert.Equal("QuitButton", Device.Line(shows[0], "QuitButton"));
			Assert.Null(Device.Line(shows[0], "PauseButton"));
			string Models(string show) => string.Join("\n", show.Split('\n').Where(l => l.Contains("model")));
			// The models printed 30 frames apart must match, so nothing moves while the game is
			// paused.
			Assert.Equal(Models(shows[0]), Models(shows[1]));

			Assert.Equal("PauseButton", Device.Line(shows[2], "PauseButton"));
			Assert.Null(Device.Line(shows[2], "PlayButton"));
			Assert.StartsWith("scene: Frontend", shows[3]);
			// Two title shows 60 frames apart must differ, so the title scene keeps drawing moving
			// models after Quit.
			Assert.NotEqual(Models(shows[3]), Models(shows[4]));

			Assert.Equal("PlayButtonAlt", Device.Line(shows[5], "PlayButtonAlt"));
			Assert.Equal("QuitButtonAlt", Device.Line(shows[5], "QuitButtonAlt"));
			Assert.Equal("PauseButtonAlt", Device.Line(shows[6], "PauseButtonAlt"));
			Assert.Null(Device.Line(shows[6], "QuitButtonAlt"));
			Assert.StartsWith("scene: Frontend", shows[7]);
		}

		[Fact]
		public void OptionsFollowTheControlsAndComeBackAfterARestart()
		{
			Device.ClearDocuments();
			// The three touches at y = 285 drag or tap the option sliders; the assertions below
			// fix the values they must land on.
			var shows = Device.Shows(Device.Run(
				"wait 30", "tap OptionsButton", "wait 5",
				"touch 1 130 285", "wait 2", "touch 1 280 285", "wait 2", "release 1",
				"touch 1 570 285", "wait 2", "touch 1 651 285", "wait 2", "release 1",
				"touch 1 392 285", "wait 2", "release 1",
				"tap ViewSelect2D", "tap TimedGameSelect", "tap EndSelectMid", "show", "tap BackButton", "wait 5"));
			Assert.Equal("DifficultySlider value=2", Device.Line(shows[0], "DifficultySlider"));
			Assert.StartsWith("DifficultyLabel \"Difficulty: Hard\"", Device.Line(shows[0], "DifficultyLabel"));
			Assert.StartsWith("PaddleOffsetLabel \"Paddle Offset 10\"", Device.Line(shows[0], "PaddleOffsetLabel"));
			Assert.StartsWith("VolumeLabel \"Volume 3\"", Device.Line(shows[0], "VolumeLabel"));
			Assert.Equal("ViewSelect2D checked", Device.Line(shows[0], "ViewSelect2D"));
			Assert.Equal("ViewSelect3D unchecked", Device.Line(shows[0], "ViewSelect3D"));
			Assert.StartsWith("EndLabel \"Minutes\"", Device.Line(shows[0], "EndLabel"));
			Assert.StartsWith("EndLabelMid \"2\"", Device.Line(shows[0], "EndLabelMid"));

			// /Documents is not cleared after the first run, so this start must load the options
			// it saved.
			shows = Device.Shows(Device.Run("wait 30", "tap OptionsButton", "wait 5", "show", "tap BackButton", "wait 5", "tap SinglePlayerButton", "wait 5", "show"));
			Assert.StartsWith("DifficultyLabel \"Difficulty: Hard\"", Device.Line(shows[0], "DifficultyLabel"));
			Assert.Equal("PaddleOffsetSlider value=10", Device.Line(shows[0], "PaddleOffsetSlider"));
			Assert.Equal("VolumeSlider value=3", Device.Line(shows[0], "VolumeSlider"));
			Assert.Equal("ViewSelect2D checked", Device.Line(shows[0], "ViewSelect2D"));
			Assert.Equal("TimedGameSelect checked", Device.Line(shows[0], "TimedGameSelect"));
			Assert.Equal("EndSelectMid checked", Device.Line(shows[0], "EndSelectMid"));
			// The match uses the 2D view's button set.
			Assert.Equal("PauseButtonAlt", Device.Line(shows[1], "PauseButtonAlt"));
			// Clears the saved options so that later tests don't start with the 2D view or Hard
			// difficulty.
			Device.ClearDocuments();
		}

		[Fact]
		public void AWinnerEntersANameIntoTheHallOfFame()
		{
			Device.ClearDocuments();
			// After the win, the script types the name, confirms and shows the table, then
			// continues to the title. It then opens the Hall of Fame and swipes seven times, from
			// page 1 to page 8, before the last show.
			var shows = Device.Shows(Device.Run(Script(Device.kTimedOneMinute, kTwoPlayerWin,
				new[] { "type Ada", "tap NameEntryBox", "tap ContinueButton", "wait 3", "show", "tap ContinueButton", "wait 3", "show",
					"tap OptionsButton", "wait 3", "tap HighScoresButton", "wait 3" },
				Enumerable.Repeat(kNextPage, 7).SelectMany(page => page), new[] { "show" })));

			// Timed PvP table, first place, in bold.
			Assert.StartsWith("HighScoreTitle \"HALL OF FAME - Timed (PvP)\"", Device.Line(shows[0], "HighScoreTitle"));
			// The bold opensansb font marks the new entry; the row under it uses the regular font.
			Assert.Equal("position1name \"Ada\" [opensansb 24]", Device.Line(shows[0], "position1name"));
			Assert.Equal("position1value \"1 - 0 (1 Minutes)\" [opensansb 24]", Device.Line(shows[0], "position1value"));
			Assert.Equal("position2name \"Blue Harbor Games\" [opensans 24]", Device.Line(shows[0], "position2name"));
			Assert.StartsWith("scene: Frontend", shows[1]);
			// The Hall of Fame's last page, Timed (PvP), has it too, and it was saved.
			Assert.Contains("PagePanel_1 page 8/8", shows[2]);
			Assert.StartsWith("position1name \"Ada\"", Device.Line(shows[2], "position1name"));
			// A fresh manager reads the high-score file back from /Documents to prove the entry
			// was written.
			LoadSaveMgr saved = new LoadSaveMgr();
			saved.LoadHighScores();
			Assert.Equal("Ada", saved.highScoreData.m_timedNamesPVP[0]);

			// An empty name gives the box's default name, in second place.
			shows = Device.Shows(Device.Run(Script(Device.kTimedOneMinute, kTwoPlayerWin, new[] { "tap ContinueButton", "wait 3", "show" })));
			// Ada's 1 - 0 from the first run is still saved, so the nameless entry with the same
			// score is expected in second place, still marked bold.
			Assert.StartsWith("position2name \"Anonymous\" [opensansb 24]", Device.Line(shows[0], "position2name"));
			Device.ClearDocuments();
		}

		[Fact]
		public void TheHallOfFameTurnsThroughItsEightTables()
		{
			Device.ClearDocuments();
			// The script shows page 1, swipes left and shows, swipes right and shows, swipes left
			// eight times and shows, then presses Back and shows.
			var shows = Device.Shows(Device.Run(Script(
				new[] { "wait 30", "tap OptionsButton", "wait 3", "tap HighScoresButton", "wait 3", "show" }, kNextPage,
				new[] { "show", "touch 1 300 200", "wait 2", "touch 1 700 200", "wait 2", "release 1", "wait 2", "show" },
				Enumerable.Repeat(kNextPage, 8).SelectMany(page => page), new[] { "show", "tap BackButton", "wait 3", "show" })));

			Assert.StartsWith("PagePanel_1 page 1/8", Device.Line(shows[0], "PagePanel_1"));
			Assert.StartsWith("PageNameLabel \"Points (Easy)\"", Device.Line(shows[0], "PageNameLabel"));
			// On a cleared save the table holds only default entries, with no time on a 0 - 0
			// score.
			Assert.StartsWith("position1value \"0 - 0\"", Device.Line(shows[0], "position1value"));
			Assert.StartsWith("PageNameLabel \"Points (Medium)\"", Device.Line(shows[1], "PageNameLabel"));
			// The swipe to the right turns back from Points (Medium) to Points (Easy).
			Assert.StartsWith("PageNameLabel \"Points (Easy)\"", Device.Line(shows[2], "PageNameLabel"));
			// Eight left swipes from page 1 would pass page 8 if turning were unbounded; the page
			// must stop at 8 of 8.
			Assert.StartsWith("PagePanel_1 page 8/8", Device.Line(shows[3], "PagePanel_1"));
			Assert.StartsWith("PageNameLabel \"Timed (PvP)\"", Device.Line(shows[3], "PageNameLabel"));
			Assert.StartsWith("scene: OptionsMenu", shows[4]);
		}

		[Fact]
		public void CreditsShowAndGoBack()
		{
			var shows = Device.Shows(Device.Run("wait 30", "tap OptionsButton", "wait 3", "tap CreditsButton", "wait 3", "show", "tap BackButton", "wait 3", "show"));
			Assert.StartsWith("scene: Credits", shows[0]);
			Assert.StartsWith("Label_1 \"CREDITS\"", Device.Line(shows[0], "Label_1"));
			Assert.StartsWith("Label_9 \"Sound Content provided by AudioSparx\"", Device.Line(shows[0], "Label_9"));
			Assert.StartsWith("BackButton \"Back\"", Device.Line(shows[0], "BackButton"));
			Assert.StartsWith("scene: OptionsMenu", shows[1]);
		}

		[Fact]
		public void TheChosenLanguageReachesEverySceneAndTheNextStart()
		{
			Device.ClearDocuments();
			var shows = Device.Shows(Device.Run("wait 30", "tap LanguageButton", "wait 3", "show", "tap GermanButton", "wait 3", "show",
				"tap OptionsButton", "wait 3", "show", "tap CreditsButton", "wait 3", "show"));
			// The language screen is expected to print six buttons whose text is "_".
			Assert.Equal(6, shows[0].Split('\n').Count(line => line.Contains("Button \"_\"")));
			Assert.StartsWith("SinglePlayerButton \"1 Spieler\" [opensansb 26]", Device.Line(shows[1], "SinglePlayerButton"));
			Assert.Equal("LanguageImageBox [FlagSmall_german.png]", Device.Line(shows[1], "LanguageImageBox"));
			Assert.StartsWith("PageNameLabel \"OPTIONEN\"", Device.Line(shows[2], "PageNameLabel"));
			Assert.StartsWith("Label_1 \"MITWIRKENDE\"", Device.Line(shows[3], "Label_1"));

			// Japanese gets the system fonts, the Hall of Fame's pages included; the choice is
			// applied at the next start.
			Device.Run("wait 30", "tap LanguageButton", "wait 3", "tap JapaneseButton", "wait 3");
			// A new process, so the language here can only come from the previous run's save.
			shows = Device.Shows(Device.Run("wait 30", "show", "tap OptionsButton", "wait 3", "tap HighScoresButton", "wait 3", "show"));
			Assert.Equal("LanguageImageBox [FlagSmall_japanese.png]", Device.Line(shows[0], "LanguageImageBox"));
			Assert.StartsWith("OptionsButton \"オプション\" [System 25]", Device.Line(shows[0], "OptionsButton"));
			Assert.Equal("BackButton \"戻る\" [System 25]", Device.Line(shows[1], "BackButton"));
			Assert.EndsWith("[System 25]", Device.Line(shows[1], "PageNameLabel"));
			// The Hall of Fame rows also switch to the System font at size 24.
			Assert.StartsWith("position1name \"Blue Harbor Games\" [System 24]", Device.Line(shows[1], "position1name"));
			// Clears the saved Japanese choice so later tests see English labels.
			Device.ClearDocuments();
		}
	}
}
