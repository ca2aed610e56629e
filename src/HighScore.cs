/*
 * Runs the high-score screen: decides whether a finished game's score earns a place, collects the
 * player's name, inserts the entry into the top-five tables and shows them. HighScoreEntry stores
 * the score in static state and shows either name entry or the matching table. The continue button
 * then either commits the name (through EnterTimedScore or EnterPointsScore, redrawing the table
 * with the new row in bold, notifying the HallOfFame scene and saving) or, once the table is
 * showing, cross-fades back to the Frontend scene. A table is chosen by TimedGame, the static
 * singlePlayer flag and Difficulty 0 to 2; each is a five-entry score array with a parallel name
 * array that the insertion code keeps in descending order. Widgets use the Frontend scene's fonts,
 * while the system fonts from InitializeWidget are kept aside for Japanese.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace FlickHockey
{
	public partial class HighScore : Scene
	{
		/// <summary>
		/// Language index the options store for Japanese. It is compared with both ChangeLanguage's
		/// argument and optionsData.Language, so it must match the index the options screen stores.
		/// </summary>
		private const int LanguageJapanese = (int)UILanguage.Japanese;
		
		/// <summary>
		/// One saved font per widget. BackupFonts fills these once in the constructor, and only
		/// RestoreFonts reads them.
		/// </summary>
		private UIFont continueButtonTextFont;
		private UIFont highScoreTitleFont;
		private UIFont position1numFont;
		private UIFont position2numFont;
		private UIFont position3numFont;
		private UIFont position4numFont;
		private UIFont position5numFont;
		private UIFont position1nameFont;
		private UIFont position2nameFont;
		private UIFont position3nameFont;
		private UIFont position4nameFont;
		private UIFont position5nameFont;
		private UIFont position1valueFont;
		private UIFont position2valueFont;
		private UIFont position3valueFont;
		private UIFont position4valueFont;
		private UIFont position5valueFont;
		private UIFont currentScoreDisplayFont;
		private UIFont nameEntryBoxFont;
		
		/// <summary>
		/// Order matters here. The widgets must exist before BackupFonts reads their fonts, and
		/// BackupFonts must run before OverrideFonts or it would save the Frontend fonts instead of
		/// the system ones. The scene therefore always starts with Frontend fonts, and only
		/// ChangeLanguage switches to the system set.
		/// </summary>
		public HighScore()
		{
			InitializeWidget();
			
			BackupFonts();
			
			OverrideFonts();
			
			// The same handler both commits a name and leaves the scene, choosing by whether
			// NameEntryBox is visible.
			ContinueButton.ButtonAction += this.HandleContinueButtonButtonAction;
		}
		
		/// <summary>
		/// Keeps the fonts set by InitializeWidget so that RestoreFonts can put them back when the
		/// language is Japanese.
		/// </summary>
		private void BackupFonts()
		{
			continueButtonTextFont = ContinueButton.TextFont;
	   		
			highScoreTitleFont = HighScoreTitle.Font;
			
			position1numFont = position1num.Font;
			position2numFont = position2num.Font;
			position3numFont = position3num.Font;
			position4numFont = position4num.Font;
			position5numFont = position5num.Font;		
			
			position1nameFont = position1name.Font;
			position2nameFont = position2name.Font;
			position3nameFont = position3name.Font;
			position4nameFont = position4name.Font;
			position5nameFont = position5name.Font;
			
			position1valueFont = position1value.Font;
			position2valueFont = position2value.Font;
			position3valueFont = position3value.Font;
			position4valueFont = position4value.Font;
			position5valueFont = position5value.Font;
			
			currentScoreDisplayFont = CurrentScoreDisplay.Font;
			nameEntryBoxFont = NameEntryBox.Font;
		}
		
		/// <summary>
		/// Assigns the Frontend scene's fonts to every widget, calling AppMain.FrontendScene() for
		/// each one, so that scene and its font fields must exist before this runs from the
		/// constructor. The row labels and the name box all share openSans24, while the title,
		/// button and score label each get their own font.
		/// </summary>
		private void OverrideFonts()
		{
			ContinueButton.TextFont = AppMain.FrontendScene().openSansBold26;		
			HighScoreTitle.Font = AppMain.FrontendScene().openSansBold40;
			position1num.Font = AppMain.FrontendScene().openSans24;
			position2num.Font = AppMain.FrontendScene().openSans24;
			position3num.Font = AppMain.FrontendScene().openSans24;
			position4num.Font = AppMain.FrontendScene().openSans24;
			position5num.Font = AppMain.FrontendScene().openSans24;			
			position1name.Font = AppMain.FrontendScene().openSans24;
			position2name.Font = AppMain.FrontendScene().openSans24;
			position3name.Font = AppMain.FrontendScene().openSans24;
			position4name.Font = AppMain.FrontendScene().openSans24;
			position5name.Font = AppMain.FrontendScene().openSans24;			
			position1value.Font = AppMain.FrontendScene().openSans24;
			position2value.Font = AppMain.FrontendScene().openSans24;
			position3value.Font = AppMain.FrontendScene().openSans24;
			position4value.Font = AppMain.FrontendScene().openSans24;
			position5value.Font = AppMain.FrontendScene().openSans24;			
			CurrentScoreDisplay.Font = AppMain.FrontendScene().openSansBold26;
			NameEntryBox.Font = AppMain.FrontendScene().openSans24;
		}
		
		/// <summary>
		/// Puts back the fonts BackupFonts saved. DisplayTimedScores and DisplayPointsScores always
		/// assign Frontend fonts to the rows, so after this the rows keep the system fonts only
		/// until the next table is shown.
		/// </summary>
		private void RestoreFonts()
		{
			ContinueButton.TextFont = continueButtonTextFont;	
			HighScoreTitle.Font = highScoreTitleFont;
			position1num.Font = position1numFont;
			position2num.Font = position2numFont;
			position3num.Font = position3numFont;
			position4num.Font = position4numFont;
			position5num.Font = position5numFont;			
			position1name.Font = position1nameFont;
			position2name.Font = position2nameFont;
			position3name.Font = position3nameFont;
			position4name.Font = position4nameFont;
			position5name.Font = position5nameFont;			
			position1value.Font = position1valueFont;
			position2value.Font = position2valueFont;
			position3value.Font = position3valueFont;
			position4value.Font = position4valueFont;
			position5value.Font = position5valueFont;			
			CurrentScoreDisplay.Font = currentScoreDisplayFont;
			NameEntryBox.Font = nameEntryBoxFont;
		}	
		
		/// <summary>
		/// Japanese uses the original system fonts; every other language uses the Frontend fonts.
		/// UpdateLanguage then resets the title and row labels, so a table that is already showing
		/// loses its titled heading and names until it is displayed again.
		/// </summary>
		public void ChangeLanguage(int languageIndex)
		{			
			if(languageIndex == LanguageJapanese)
			{
				RestoreFonts();
			}
			else
			{
				OverrideFonts();	
			}
			
			UpdateLanguage();
		}

		#region highscores
		/// <summary>
		/// These fields are static, so they are shared by every HighScore instance and by the
		/// static Enter and Sort methods. m_winningScore is set by HighScoreEntry and read at name
		/// entry and commit, m_name is set by the continue handler, and m_position is written only
		/// by SortHighScore.
		/// </summary>
		private static int m_winningScore = 0;
		private static int m_position = 0;
		private static string m_name = "";
		/// <summary>
		/// Public static flag that selects the single-player tables (split by difficulty) instead
		/// of the PVP tables. HighScoreEntry, the Display methods and the Enter methods all read
		/// it, so it must not change between the end of a game and the continue press.
		/// </summary>
		public static bool singlePlayer = false;
		
		/// <summary>
		/// Instance property over the static field, so setting it on one HighScore changes the flag
		/// for every instance and for the static methods.
		/// </summary>
		public bool SinglePlayer
		{
			get
			{
				return singlePlayer;
			}
			set
			{
				singlePlayer = value;
			}
		}
		
		/// <summary>
		/// Called after a game ends. It stores winningScore for the later steps, picks the table
		/// for the current mode and compares the score with that table's fifth entry (index 4).
		/// Only a strictly greater score qualifies: with a fifth place of 120, a score of 120 shows
		/// the table without a highlight and 121 opens name entry. In single-player, a Difficulty
		/// outside 0 to 2 matches no case and the screen is left as it was.
		/// </summary>
		public void HighScoreEntry(int playerId, int winningScore)
		{			
			m_winningScore = winningScore;
			
			int score = winningScore;
	
			if(AppMain.loadSaveManager.optionsData.TimedGame)
			{
				if(singlePlayer)
				{	
					switch (AppMain.loadSaveManager.optionsData.Difficulty)
					{
					case 0:
						if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[4]) // 5th
						{
							DisplayNameEntry(playerId);
						}
						else
						{
							// -1 matches no row index, so the table is shown with no row in bold.
							DisplayTimedScores(-1);	
						}
						break;
					case 1:
						if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[4]) // 5th
						{
							DisplayNameEntry(playerId);
						}
						else
						{
							DisplayTimedScores(-1);	
						}
						break;
					case 2:
						if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresHard[4]) // 5th
						{
							DisplayNameEntry(playerId);
						}
						else
						{
							DisplayTimedScores(-1);	
						}
						break;
					}
				}
				else
				{
					// PVP has one table per game type and ignores Difficulty.
					if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[4]) // 5th
					{
						DisplayNameEntry(playerId);
					}
					else
					{
						DisplayTimedScores(-1);	
					}					
				}
			}
			else
			{
				if(singlePlayer)
				{	
					switch (AppMain.loadSaveManager.optionsData.Difficulty)
					{
					case 0:
						if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[4]) // 5th
						{
							DisplayNameEntry(playerId);
						}
						else
						{
							DisplayPointsScores(-1);	
						}
						break;
					case 1:
						if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[4]) // 5th
						{
							DisplayNameEntry(playerId);
						}
						else
						{
							DisplayPointsScores(-1);	
						}
						break;
					case 2:
						if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresHard[4]) // 5th
						{
							DisplayNameEntry(playerId);
						}
						else
						{
							DisplayPointsScores(-1);	
						}
						break;
					}
				}
				else
				{
					if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[4]) // 5th
					{
						DisplayNameEntry(playerId);
					}
					else
					{
						DisplayPointsScores(-1);	
					}					
				}
			}
		}
		
		/// <summary>
		/// Switches to the table view and fills it from the timed table for the current mode,
		/// formatting each value through ConvertTimedScoreToString. highlightIndex picks the row
		/// drawn in openSansBold24, and -1 or any value outside 0 to 4 leaves every row in
		/// openSans24. For example, EnterTimedScore returning 2 bolds the third row. Each table
		/// array must hold at least five entries.
		/// </summary>
		public void DisplayTimedScores(int highlightIndex)
		{
			position1num.Visible = position1name.Visible = position1value.Visible = true;
			position2num.Visible = position2name.Visible = position2value.Visible = true;
			position3num.Visible = position3name.Visible = position3value.Visible = true;
			position4num.Visible = position4name.Visible = position4value.Visible = true;
			position5num.Visible = position5name.Visible = position5value.Visible = true;
			
			NameEntryBox.Visible = CurrentScoreDisplay.Visible = false;
			
			position1name.Font = AppMain.FrontendScene().openSansBold26;

			// Each column array is indexed by row, so index i matches the position the Enter
			// methods return.
			Label[] playerLabel = new Label[]{position1name, position2name, position3name, position4name, position5name};
			Label[] numLabel = new Label[]{position1num, position2num, position3num, position4num, position5num};
			Label[] scoreLabel = new Label[]{position1value, position2value, position3value, position4value, position5value};

			for(int i = 0; i < 5; i++)
			{			
				if(i != highlightIndex)
				{
					playerLabel[i].Font = AppMain.FrontendScene().openSans24;	
					numLabel[i].Font = AppMain.FrontendScene().openSans24;	
					scoreLabel[i].Font = AppMain.FrontendScene().openSans24;	
				}
				else
				{
					playerLabel[i].Font = AppMain.FrontendScene().openSansBold24;	
					numLabel[i].Font = AppMain.FrontendScene().openSansBold24;	
					scoreLabel[i].Font = AppMain.FrontendScene().openSansBold24;	
				}
				
			}
			
			// The title is built from the ID_HALLOFFAME text, " - ", the game type and the mode in
			// parentheses. In single-player, a Difficulty outside 0 to 2 leaves names, values and
			// title as they were.
			if(singlePlayer)
			{
				switch (AppMain.loadSaveManager.optionsData.Difficulty)
				{
				case 0:
					position1name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[0];
					position2name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[1];
					position3name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[2];
					position4name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[3];
					position5name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[4];
					
					position1value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[0]);
					position2value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[1]);
					position3value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[2]);
					position4value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[3]);
					position5value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[4]);
					
					HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get(UIStringID.ID_EASY) + ")" ;
					break;
				case 1:
					position1name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[0];
					position2name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[1];
					position3name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[2];
					position4name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[3];
					position5name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[4];
					
					position1value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[0]);
					position2value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[1]);
					position3value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[2]);
					position4value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[3]);
					position5value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[4]);
					
					HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get(UIStringID.ID_MEDIUM) + ")" ;
					break;
				case 2:
					position1name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesHard[0];
					position2name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesHard[1];
					position3name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesHard[2];
					position4name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesHard[3];
					position5name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesHard[4];
					
					position1value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[0]);
					position2value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[1]);
					position3value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[2]);
					position4value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[3]);
					position5value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[4]);
					
					HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get(UIStringID.ID_HARD) + ")" ;
					break;
				}
			}
			else // PVP
			{
				position1name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[0];
				position2name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[1];
				position3name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[2];
				position4name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[3];
				position5name.Text = AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[4];
				
				position1value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[0]);
				position2value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[1]);
				position3value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[2]);
				position4value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[3]);
				position5value.Text = AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[4]);
				
				HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get(UIStringID.ID_PVP) + ")" ;
			}
		}
		
		/// <summary>
		/// Same steps as DisplayTimedScores, but it reads the point tables and formats values
		/// through ConvertPointsScoreToString. The two methods mirror each other, so a change to
		/// one usually needs the same change in the other.
		/// </summary>
		public void DisplayPointsScores(int highlightIndex)
		{
			position1num.Visible = position1name.Visible = position1value.Visible = true;
			position2num.Visible = position2name.Visible = position2value.Visible = true;
			position3num.Visible = position3name.Visible = position3value.Visible = true;
			position4num.Visible = position4name.Visible = position4value.Visible = true;
			position5num.Visible = position5name.Visible = position5value.Visible = true;
			
			NameEntryBox.Visible = CurrentScoreDisplay.Visible = false;
			
			position1name.Font = AppMain.FrontendScene().openSansBold26;

			Label[] playerLabel = new Label[]{position1name, position2name, position3name, position4name, position5name};
			Label[] numLabel = new Label[]{position1num, position2num, position3num, position4num, position5num};
			Label[] scoreLabel = new Label[]{position1value, position2value, position3value, position4value, position5value};
			
			for(int i = 0; i < 5; i++)
			{			
				if(i != highlightIndex)
				{
					playerLabel[i].Font = AppMain.FrontendScene().openSans24;	
					numLabel[i].Font = AppMain.FrontendScene().openSans24;	
					scoreLabel[i].Font = AppMain.FrontendScene().openSans24;	
				}
				else
				{
					playerLabel[i].Font = AppMain.FrontendScene().openSansBold24;	
					numLabel[i].Font = AppMain.FrontendScene().openSansBold24;	
					scoreLabel[i].Font = AppMain.FrontendScene().openSansBold24;	
				}
				
			}
			
			if(singlePlayer)
			{
				switch (AppMain.loadSaveManager.optionsData.Difficulty)
				{
				case 0:
					position1name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[0];
					position2name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[1];
					position3name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[2];
					position4name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[3];
					position5name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[4];
					
					position1value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[0]);
					position2value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[1]);
					position3value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[2]);
					position4value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[3]);
					position5value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[4]);
					
					HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get(UIStringID.ID_EASY) + ")" ;
					break;
				case 1:
					position1name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[0];
					position2name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[1];
					position3name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[2];
					position4name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[3];
					position5name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[4];
					
					position1value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[0]);
					position2value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[1]);
					position3value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[2]);
					position4value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[3]);
					position5value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[4]);
					
					HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get(UIStringID.ID_MEDIUM) + ")" ;
					break;
				case 2:
					position1name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesHard[0];
					position2name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesHard[1];
					position3name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesHard[2];
					position4name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesHard[3];
					position5name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesHard[4];
					
					position1value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[0]);
					position2value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[1]);
					position3value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[2]);
					position4value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[3]);
					position5value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[4]);
					
					HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get(UIStringID.ID_HARD) + ")" ;
					break;
				}
			}
			else // PVP
			{
				position1name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[0];
				position2name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[1];
				position3name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[2];
				position4name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[3];
				position5name.Text = AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[4];
				
				position1value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[0]);
				position2value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[1]);
				position3value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[2]);
				position4value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[3]);
				position5value.Text = AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[4]);
				
				HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HALLOFFAME) + " - " + UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get(UIStringID.ID_PVP) + ")" ;
			}
		}
		
		/// <summary>
		/// Hides all fifteen row labels and shows the name box and current score, which sit in the
		/// rows' area. The title becomes a two-line prompt built from ID_NAMEENTRY1, the player
		/// number plus one, ID_NAMEENTRY2, a line break and ID_NAMEENTRY3, so playerId 0 appears as
		/// 1. The score line reads m_winningScore, so HighScoreEntry must have set it first.
		/// </summary>
		public void DisplayNameEntry(int playerId)
		{
			position1num.Visible = position1name.Visible = position1value.Visible = false;
			position2num.Visible = position2name.Visible = position2value.Visible = false;
			position3num.Visible = position3name.Visible = position3value.Visible = false;
			position4num.Visible = position4name.Visible = position4value.Visible = false;
			position5num.Visible = position5name.Visible = position5value.Visible = false;
			
			NameEntryBox.Visible = CurrentScoreDisplay.Visible = true;
	
			string msg = "{0} {1} {2}\n{3}";
			string winningScoreMsg = String.Format(msg, UIStringTable.Get(UIStringID.ID_NAMEENTRY1), (playerId + 1), UIStringTable.Get(UIStringID.ID_NAMEENTRY2), UIStringTable.Get(UIStringID.ID_NAMEENTRY3));
			
			// In Japanese the title font is replaced with a new 48-point system font. Nothing in
			// this method puts it back.
			if(AppMain.loadSaveManager.optionsData.Language == LanguageJapanese)
			{
				HighScoreTitle.Font = new UIFont(FontAlias.System, 48, FontStyle.Regular);
			}
			
			HighScoreTitle.Text = winningScoreMsg;
			
			string currentScoreMsg;
			currentScoreMsg = UIStringTable.Get(UIStringID.ID_SCORE);
			// The format follows TimedGame as read now; it matches the table HighScoreEntry
			// compared against only if the option has not changed in between.
			if(AppMain.loadSaveManager.optionsData.TimedGame)
			{
				CurrentScoreDisplay.Text = currentScoreMsg + ": " + AppMain.Game().ConvertTimedScoreToString(m_winningScore);
			}
			else
			{
				CurrentScoreDisplay.Text = currentScoreMsg + ": " + AppMain.Game().ConvertPointsScoreToString(m_winningScore);
			}
		}
		
		/// <summary>
		/// Inserts score and name into the point table for the current mode and returns the new
		/// index (0 to 4), or -1 when the score beats no entry. It stops at the first entry the
		/// score is strictly greater than, so an equal score lands below existing ones; the rows
		/// below shift down one and the old fifth is dropped. Example: [500, 400, 300, 200, 100]
		/// with 350 stops at i = 2, copies 200 to index 4 and 300 to 3, writes 350 at 2, giving
		/// [500, 400, 350, 300, 200] and returning 2. Only memory changes; the caller saves.
		/// </summary>
		public static int EnterPointsScore(int score, string name)
		{		
			int position = -1;
			if(singlePlayer)
			{	
				switch (AppMain.loadSaveManager.optionsData.Difficulty)
				{
				case 0:
					for(int i = 0; i < 5; i++)
					{
						if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[i])
						{
							int j;
							// Copying from the bottom up (j from 3 down to i) moves each entry
							// before it is overwritten. At i = 4 this loop does not run and only
							// the last slot is replaced, and names move with their scores so the
							// two arrays stay paired.
							for (j=3;j>=i;j--)
							{
								AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[j];
								AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[j];
							}
							AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[i] = score;
							AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[i] = name;
							
							position = i;
							
							// Leaving the search after the first insertion enters the score
							// exactly once.
							break;
						}
					}
					break;
				
				case 1:
					for(int i = 0; i < 5; i++)
					{
						if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[i])
						{
							int j;
							for (j=3;j>=i;j--)
							{
								AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[j];
								AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[j];
							}
							AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[i] = score;
							AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[i] = name;

							position = i;
							
							break;
						}
					}
					break;
					
				case 2:
					for(int i = 0; i < 5; i++)
					{
						if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresHard[i])
						{
							int j;
							for (j=3;j>=i;j--)
							{
								AppMain.loadSaveManager.highScoreData.m_pointScoresHard[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointScoresHard[j];
								AppMain.loadSaveManager.highScoreData.m_pointNamesHard[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointNamesHard[j];
							}
							AppMain.loadSaveManager.highScoreData.m_pointScoresHard[i] = score;
							AppMain.loadSaveManager.highScoreData.m_pointNamesHard[i] = name;
							
							position = i;
							
							break;
						}
					}
					break;
				}
			}
			else // PVP
			{
				for(int i = 0; i < 5; i++)
				{
					if(score > AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[i])
					{
						int j;
						for (j=3;j>=i;j--)
						{
							AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[j];
							AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[j + 1] = AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[j];
						}
						AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[i] = score;
						AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[i] = name;
	
						position = i;
						
						break;
					}
				}
			}
	
			return position;
		}
		
		/// <summary>
		/// Same insertion as EnterPointsScore, applied to the timed tables. A timed score also
		/// ranks higher when it is numerically larger, the same strict comparison HighScoreEntry
		/// uses to decide on name entry.
		/// </summary>
		public static int EnterTimedScore(int score, string name)
		{				
			int position = -1;
			if(singlePlayer)
			{	
				switch (AppMain.loadSaveManager.optionsData.Difficulty)
				{
				case 0:
					for(int i = 0; i < 5; i++)
					{
						if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[i])
						{
							int j;
							for (j=3;j>=i;j--)
							{
								AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[j];
								AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[j];
							}
							AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[i] = score;
							AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[i] = name;
								
							position = i;
							
							break;
						}
					}
					break;
				
				case 1:
					for(int i = 0; i < 5; i++)
					{
						if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[i])
						{
							int j;
							for (j=3;j>=i;j--)
							{
								AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[j];
								AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[j];
							}
							AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[i] = score;
							AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[i] = name;
							
							position = i;
							
							break;
						}
					}
					break;
					
				case 2:
					for(int i = 0; i < 5; i++)
					{
						if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresHard[i])
						{
							int j;
							for (j=3;j>=i;j--)
							{
								AppMain.loadSaveManager.highScoreData.m_timedScoresHard[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedScoresHard[j];
								AppMain.loadSaveManager.highScoreData.m_timedNamesHard[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedNamesHard[j];
							}
							AppMain.loadSaveManager.highScoreData.m_timedScoresHard[i] = score;
							AppMain.loadSaveManager.highScoreData.m_timedNamesHard[i] = name;
							
							position = i;
							
							break;
						}
					}
					break;
				}
			}
			else // PVP
			{
				for(int i = 0; i < 5; i++)
				{
					if(score > AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[i])
					{
						int j;
						for (j=3;j>=i;j--)
						{
							AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[j];
							AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[j + 1] = AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[j];
						}
						AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[i] = score;
						AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[i] = name;
	
						position = i;
						
						break;
					}
				}
			}
			return position;
		}
		
		/// <summary>
		/// Inserts m_winningScore and m_name into the Easy tables only, timed or points by
		/// TimedGame, whatever singlePlayer and Difficulty are. It scans indices 0 to 3 and never
		/// touches index 4. At the first slot the carried score beats, it stores that slot in
		/// m_position, then walks down to index 3, writing the carried pair and picking up the pair
		/// it displaces in score and name.
		/// </summary>
		public static void SortHighScore()
		{
			int score = m_winningScore;
			int tempScore = 0;
			string tempName = "";
			string name = m_name;
			
			if(AppMain.loadSaveManager.optionsData.TimedGame)
			{		
				for (int i=0;i<4;i++)
				{
					if (score>AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[i])
					{
						m_position=i;
						
						for (int j=i;j<4;j++)
						{
							tempName=AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[j];
							tempScore=AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[j];
							
							AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[j]=name;
							AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[j]=score;
							
							name=tempName;
							score=tempScore;
						}
					}
				}
			}
			else
			{		
				for (int i=0;i<4;i++)
				{
					if (score>AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[i])
					{
						m_position=i;
						
						for (int j=i;j<4;j++)
						{
							tempName=AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[j];
							tempScore=AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[j];
							
							AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[j]=score;
							AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[j]=name;
							
							name=tempName;
							score=tempScore;
						}
					}
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Two-step button. While the name box is visible, a press commits the entry: the name is
		/// inserted, the table is redrawn with the new row bold, the HallOfFame scene is told which
		/// table changed and the tables are saved. That redraw hides the name box, so the next
		/// press takes the else branch and returns to Frontend; when the score did not qualify, the
		/// first press already goes there.
		/// </summary>
		private void HandleContinueButtonButtonAction(object sender, TouchEventArgs e)
		{
			if(NameEntryBox.Visible)
			{
				ion.AudioSystem.Play((int)SoundId.kClick, false, 1f);
				
				m_name = NameEntryBox.Text;
				
				// An empty entry falls back to DefaultText, which UpdateLanguage sets to
				// Anonymous.
				if(m_name == "")
				{
					m_name = NameEntryBox.DefaultText;
				}
				
				if(AppMain.loadSaveManager.optionsData.TimedGame)
				{
					// The returned index drives the highlight. If the score no longer beats any
					// entry (for example, the options changed since HighScoreEntry), it is -1 and
					// no row is bolded.
					int position = HighScore.EnterTimedScore(HighScore.m_winningScore, HighScore.m_name);
					this.DisplayTimedScores(position);
					HallOfFame hallOfFame = AppMain.HallOfFameScene();
					hallOfFame.TimedScoresChanged();
				}
				else
				{
					int position = HighScore.EnterPointsScore(HighScore.m_winningScore, HighScore.m_name);
					this.DisplayPointsScores(position);
					HallOfFame hallOfFame = AppMain.HallOfFameScene();
					hallOfFame.PointsScoresChanged();
				}
				
				// Saving comes after the in-memory insert made in either branch above, so the
				// saved file holds the new entry.
				AppMain.LoadSaveMgr.SaveHighScores();
			}
			else
			{
				ion.AudioSystem.Play((int)SoundId.kClick, false, 1f);
				
				Frontend scene = AppMain.FrontendScene();
				// A 750 ms cross-fade. NextSceneFront = false draws the incoming Frontend scene
				// behind the outgoing high-score scene during the fade.
				CrossFadeTransition transition = new CrossFadeTransition(750, CrossFadeTransitionInterpolator.AcceleratedIncreaseDeceleratedDecrease);
				transition.NextSceneFront = false;
				UISystem.SetScene(scene, transition);
			}
		}


	}
}
