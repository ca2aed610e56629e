/*
 * Builds the widget tree for the high-score scene: a black panel at alpha 127/255 (about 0.5) over
 * the whole screen, a title, a continue button laid over an image, a name-entry box, a
 * current-score label and five rows of rank, name and value labels. InitializeWidget creates and
 * styles every widget, adds each one to RootWidget, then applies SetWidgetLayout and
 * UpdateLanguage, so those two methods assume the widgets already exist. SetWidgetLayout fixes
 * position, size, anchors and starting visibility for a portrait or landscape design size, and
 * UpdateLanguage sets the fixed texts. The value labels get no text here; the Display methods in
 * HighScore.cs fill them.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace FlickHockey
{
	partial class HighScore
	{
		Panel sceneBackgroundPanel;
		Label HighScoreTitle;
		ImageBox ContinueImageBox;
		Button ContinueButton;
		/// <summary>
		/// Text input for the player's name. Its DefaultText, set in UpdateLanguage, is what the
		/// continue handler stores when the player leaves the text empty.
		/// </summary>
		EditableText NameEntryBox;
		/// <summary>
		/// Shows the score just achieved during name entry. Every piece of shown code that changes
		/// its visibility sets NameEntryBox to the same value.
		/// </summary>
		Label CurrentScoreDisplay;
		/// <summary>
		/// The fifteen position labels form five rows of three columns: numN holds the rank text,
		/// nameN the player name and valueN the formatted score. HighScore.cs gathers each column
		/// into an array indexed 0 to 4 for rows 1 to 5.
		/// </summary>
		Label position1num;
		Label position2num;
		Label position3num;
		Label position4num;
		Label position5num;
		Label position1name;
		Label position2name;
		Label position3name;
		Label position4name;
		Label position5name;
		Label position1value;
		Label position2value;
		Label position3value;
		Label position4value;
		Label position5value;

		/// <summary>
		/// Records the orientation most recently applied by SetWidgetLayout. It is written only
		/// after every widget has been placed.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// The constructor calls this parameterless form, so the scene is always built in
		/// landscape: Horizontal falls into the default branch of SetWidgetLayout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Every widget is created before any is touched, because the styling, the AddChildLast
		/// calls, SetWidgetLayout and UpdateLanguage that follow all dereference these fields.
		/// Calling SetWidgetLayout or UpdateLanguage before this method would hit null fields.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			sceneBackgroundPanel = new Panel();
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			HighScoreTitle = new Label();
			HighScoreTitle.Name = "HighScoreTitle";
			ContinueImageBox = new ImageBox();
			ContinueImageBox.Name = "ContinueImageBox";
			ContinueButton = new Button();
			ContinueButton.Name = "ContinueButton";
			NameEntryBox = new EditableText();
			NameEntryBox.Name = "NameEntryBox";
			CurrentScoreDisplay = new Label();
			CurrentScoreDisplay.Name = "CurrentScoreDisplay";
			position1num = new Label();
			position1num.Name = "position1num";
			position2num = new Label();
			position2num.Name = "position2num";
			position3num = new Label();
			position3num.Name = "position3num";
			position4num = new Label();
			position4num.Name = "position4num";
			position5num = new Label();
			position5num.Name = "position5num";
			position1name = new Label();
			position1name.Name = "position1name";
			position2name = new Label();
			position2name.Name = "position2name";
			position3name = new Label();
			position3name.Name = "position3name";
			position4name = new Label();
			position4name.Name = "position4name";
			position5name = new Label();
			position5name.Name = "position5name";
			position1value = new Label();
			position1value.Name = "position1value";
			position2value = new Label();
			position2value.Name = "position2value";
			position3value = new Label();
			position3value.Name = "position3value";
			position4value = new Label();
			position4value.Name = "position4value";
			position5value = new Label();
			position5value.Name = "position5value";

			// sceneBackgroundPanel
			sceneBackgroundPanel.BackgroundColor = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f);

			// HighScoreTitle
			HighScoreTitle.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			// The system fonts set in this method are the ones BackupFonts saves. The constructor
			// swaps them for Frontend fonts right after creation, and only ChangeLanguage with the
			// Japanese index brings them back.
			HighScoreTitle.Font = new UIFont(FontAlias.System, 60, FontStyle.Bold);
			// Character line breaking lets text wider than the label wrap at any character instead
			// of only between words. Localized titles and the two-line name-entry prompt are
			// written into this label.
			HighScoreTitle.LineBreak = LineBreak.Character;
			HighScoreTitle.HorizontalAlignment = HorizontalAlignment.Center;
			HighScoreTitle.VerticalAlignment = VerticalAlignment.Top;

			// ContinueImageBox
			ContinueImageBox.Image = new ImageAsset("/Application/assets/bluebutton_168x64.png");
			// AspectInside fits the image inside the box while keeping its aspect ratio. In
			// landscape the box has the same 168x64 rectangle as ContinueButton.
			ContinueImageBox.ImageScaleType = ImageScaleType.AspectInside;

			// ContinueButton
			ContinueButton.TextColor = new UIColor(30f / 255f, 80f / 255f, 155f / 255f, 255f / 255f);
			ContinueButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			// The filter colour has alpha 0, so the button's own background is not seen. The
			// ContinueImageBox at the same rectangle, added to RootWidget just before the button,
			// gives it its look, and the button still raises the ButtonAction the constructor
			// subscribes to.
			ContinueButton.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

			// NameEntryBox
			NameEntryBox.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			NameEntryBox.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			NameEntryBox.LineBreak = LineBreak.Character;
			NameEntryBox.HorizontalAlignment = HorizontalAlignment.Center;

			// CurrentScoreDisplay
			CurrentScoreDisplay.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			CurrentScoreDisplay.Font = new UIFont(FontAlias.System, 32, FontStyle.Regular);
			CurrentScoreDisplay.LineBreak = LineBreak.Character;
			CurrentScoreDisplay.HorizontalAlignment = HorizontalAlignment.Center;

			// position1num
			position1num.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position1num.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position1num.LineBreak = LineBreak.Character;
			// Rank numbers are right-aligned so "1." to "5." end at the same x, next to the name
			// column. In landscape that is x 123, with a 24-pixel gap before the names at 147.
			position1num.HorizontalAlignment = HorizontalAlignment.Right;
			position1num.VerticalAlignment = VerticalAlignment.Top;

			// position2num
			position2num.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position2num.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position2num.LineBreak = LineBreak.Character;
			position2num.HorizontalAlignment = HorizontalAlignment.Right;
			position2num.VerticalAlignment = VerticalAlignment.Top;

			// position3num
			position3num.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position3num.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position3num.LineBreak = LineBreak.Character;
			position3num.HorizontalAlignment = HorizontalAlignment.Right;
			position3num.VerticalAlignment = VerticalAlignment.Top;

			// position4num
			position4num.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position4num.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position4num.LineBreak = LineBreak.Character;
			position4num.HorizontalAlignment = HorizontalAlignment.Right;
			position4num.VerticalAlignment = VerticalAlignment.Top;

			// position5num
			position5num.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position5num.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position5num.LineBreak = LineBreak.Character;
			position5num.HorizontalAlignment = HorizontalAlignment.Right;
			position5num.VerticalAlignment = VerticalAlignment.Top;

			// position1name
			position1name.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position1name.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position1name.LineBreak = LineBreak.Character;
			// Name and value labels set no horizontal alignment, so they keep the Label default.
			position1name.VerticalAlignment = VerticalAlignment.Top;

			// position2name
			position2name.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position2name.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position2name.LineBreak = LineBreak.Character;
			position2name.VerticalAlignment = VerticalAlignment.Top;

			// position3name
			position3name.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position3name.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position3name.LineBreak = LineBreak.Character;
			position3name.VerticalAlignment = VerticalAlignment.Top;

			// position4name
			position4name.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position4name.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position4name.LineBreak = LineBreak.Character;
			position4name.VerticalAlignment = VerticalAlignment.Top;

			// position5name
			position5name.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position5name.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position5name.LineBreak = LineBreak.Character;
			position5name.VerticalAlignment = VerticalAlignment.Top;

			// position1value
			position1value.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position1value.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position1value.LineBreak = LineBreak.Character;
			position1value.VerticalAlignment = VerticalAlignment.Top;

			// position2value
			position2value.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position2value.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position2value.LineBreak = LineBreak.Character;
			position2value.VerticalAlignment = VerticalAlignment.Top;

			// position3value
			position3value.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position3value.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position3value.LineBreak = LineBreak.Character;
			position3value.VerticalAlignment = VerticalAlignment.Top;

			// position4value
			position4value.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position4value.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position4value.LineBreak = LineBreak.Character;
			position4value.VerticalAlignment = VerticalAlignment.Top;

			// position5value
			position5value.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			position5value.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			position5value.LineBreak = LineBreak.Character;
			position5value.VerticalAlignment = VerticalAlignment.Top;

			// HighScore
			this.RootWidget.AddChildLast(sceneBackgroundPanel);
			this.RootWidget.AddChildLast(HighScoreTitle);
			this.RootWidget.AddChildLast(ContinueImageBox);
			this.RootWidget.AddChildLast(ContinueButton);
			this.RootWidget.AddChildLast(NameEntryBox);
			this.RootWidget.AddChildLast(CurrentScoreDisplay);
			this.RootWidget.AddChildLast(position1num);
			this.RootWidget.AddChildLast(position2num);
			this.RootWidget.AddChildLast(position3num);
			this.RootWidget.AddChildLast(position4num);
			this.RootWidget.AddChildLast(position5num);
			this.RootWidget.AddChildLast(position1name);
			this.RootWidget.AddChildLast(position2name);
			this.RootWidget.AddChildLast(position3name);
			this.RootWidget.AddChildLast(position4name);
			this.RootWidget.AddChildLast(position5name);
			this.RootWidget.AddChildLast(position1value);
			this.RootWidget.AddChildLast(position2value);
			this.RootWidget.AddChildLast(position3value);
			this.RootWidget.AddChildLast(position4value);
			this.RootWidget.AddChildLast(position5value);

			// Layout runs once every widget is attached and before UpdateLanguage. Besides
			// position and size it sets the design size and the starting Visible flags.
			SetWidgetLayout(orientation);

			// UpdateLanguage runs last so the new widgets get their texts. ChangeLanguage in
			// HighScore.cs calls it again when the language changes.
			UpdateLanguage();
		}

		/// <summary>
		/// Places every widget for one design size. Vertical gives a 480x854 portrait design, and
		/// any other value, including Horizontal, takes the default 854x480 landscape branch.
		/// Calling it again overwrites the Visible flags that the Display methods set, so the name
		/// box and score label return to their starting state for the chosen orientation.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
			case LayoutOrientation.Vertical:
				this.DesignWidth = 480;
				this.DesignHeight = 854;

				sceneBackgroundPanel.SetPosition(0, 0);
				sceneBackgroundPanel.SetSize(480, 854);
				// Anchoring all four sides keeps the dimming panel stretched over the whole scene
				// if the scene is resized from its design size.
				sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				sceneBackgroundPanel.Visible = true;

				HighScoreTitle.SetPosition(143, 46);
				HighScoreTitle.SetSize(214, 36);
				HighScoreTitle.Anchors = Anchors.None;
				HighScoreTitle.Visible = true;

				ContinueImageBox.SetPosition(328, 329);
				ContinueImageBox.SetSize(200, 200);
				ContinueImageBox.Anchors = Anchors.None;
				ContinueImageBox.Visible = true;

				ContinueButton.SetPosition(301, 424);
				ContinueButton.SetSize(214, 56);
				ContinueButton.Anchors = Anchors.None;
				ContinueButton.Visible = true;

				NameEntryBox.SetPosition(32, 0);
				NameEntryBox.SetSize(360, 56);
				NameEntryBox.Anchors = Anchors.None;
				NameEntryBox.Visible = true;

				CurrentScoreDisplay.SetPosition(318, 190);
				CurrentScoreDisplay.SetSize(214, 36);
				CurrentScoreDisplay.Anchors = Anchors.None;
				CurrentScoreDisplay.Visible = true;

				position1num.SetPosition(48, 149);
				position1num.SetSize(214, 36);
				position1num.Anchors = Anchors.None;
				position1num.Visible = true;

				position2num.SetPosition(48, 149);
				position2num.SetSize(214, 36);
				position2num.Anchors = Anchors.None;
				position2num.Visible = true;

				position3num.SetPosition(48, 149);
				position3num.SetSize(214, 36);
				position3num.Anchors = Anchors.None;
				position3num.Visible = true;

				position4num.SetPosition(48, 149);
				position4num.SetSize(214, 36);
				position4num.Anchors = Anchors.None;
				position4num.Visible = true;

				position5num.SetPosition(48, 149);
				position5num.SetSize(214, 36);
				position5num.Anchors = Anchors.None;
				position5num.Visible = true;

				position1name.SetPosition(294, 140);
				position1name.SetSize(214, 36);
				position1name.Anchors = Anchors.None;
				position1name.Visible = true;

				position2name.SetPosition(294, 140);
				position2name.SetSize(214, 36);
				position2name.Anchors = Anchors.None;
				position2name.Visible = true;

				position3name.SetPosition(294, 140);
				position3name.SetSize(214, 36);
				position3name.Anchors = Anchors.None;
				position3name.Visible = true;

				position4name.SetPosition(294, 140);
				position4name.SetSize(214, 36);
				position4name.Anchors = Anchors.None;
				position4name.Visible = true;

				position5name.SetPosition(294, 140);
				position5name.SetSize(214, 36);
				position5name.Anchors = Anchors.None;
				position5name.Visible = true;

				position1value.SetPosition(557, 140);
				position1value.SetSize(214, 36);
				position1value.Anchors = Anchors.None;
				position1value.Visible = true;

				position2value.SetPosition(557, 140);
				position2value.SetSize(214, 36);
				position2value.Anchors = Anchors.None;
				position2value.Visible = true;

				position3value.SetPosition(557, 140);
				position3value.SetSize(214, 36);
				position3value.Anchors = Anchors.None;
				position3value.Visible = true;

				position4value.SetPosition(557, 140);
				position4value.SetSize(214, 36);
				position4value.Anchors = Anchors.None;
				position4value.Visible = true;

				position5value.SetPosition(557, 140);
				position5value.SetSize(214, 36);
				position5value.Anchors = Anchors.None;
				position5value.Visible = true;

				break;

			default:
				this.DesignWidth = 854;
				this.DesignHeight = 480;

				sceneBackgroundPanel.SetPosition(0, 0);
				sceneBackgroundPanel.SetSize(854, 480);
				sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				sceneBackgroundPanel.Visible = true;

				HighScoreTitle.SetPosition(0, 40);
				// The title spans the full 854-pixel width and runs from y 40 to 157 (40 + 117),
				// exactly where row 1 starts.
				HighScoreTitle.SetSize(854, 117);
				HighScoreTitle.Anchors = Anchors.None;
				HighScoreTitle.Visible = true;

				// The image box and the button share the rectangle at (343, 352) sized 168x64. 343
				// = (854 - 168) / 2 centres them horizontally, and 480 - 352 - 64 leaves 64 pixels
				// below them.
				ContinueImageBox.SetPosition(343, 352);
				ContinueImageBox.SetSize(168, 64);
				// Height | Bottom | Width keeps the size fixed and the distance to the bottom edge
				// fixed, so on a resized scene the button keeps its 64-pixel gap above the bottom.
				ContinueImageBox.Anchors = Anchors.Height | Anchors.Bottom | Anchors.Width;
				ContinueImageBox.Visible = true;

				ContinueButton.SetPosition(343, 352);
				ContinueButton.SetSize(168, 64);
				ContinueButton.Anchors = Anchors.Height | Anchors.Bottom | Anchors.Width;
				ContinueButton.Visible = true;

				NameEntryBox.SetPosition(170, 258);
				NameEntryBox.SetSize(500, 56);
				NameEntryBox.Anchors = Anchors.None;
				// In landscape the name box and the current-score label start hidden. They overlap
				// the rows' area (y 185 to 314 against rows at 157 to 337), so DisplayNameEntry
				// and the Display*Scores methods show one group and hide the other.
				NameEntryBox.Visible = false;

				CurrentScoreDisplay.SetPosition(81, 185);
				CurrentScoreDisplay.SetSize(669, 40);
				CurrentScoreDisplay.Anchors = Anchors.None;
				CurrentScoreDisplay.Visible = false;

				// Rows are 36 pixels tall and stacked without gaps: row n starts at y = 157 + 36 *
				// (n - 1), giving 157, 193, 229, 265 and 301. Row 5 therefore ends at 337, above
				// the button at 352.
				position1num.SetPosition(91, 157);
				position1num.SetSize(32, 36);
				position1num.Anchors = Anchors.None;
				position1num.Visible = true;

				position2num.SetPosition(91, 193);
				position2num.SetSize(32, 36);
				position2num.Anchors = Anchors.None;
				position2num.Visible = true;

				position3num.SetPosition(91, 229);
				position3num.SetSize(32, 36);
				position3num.Anchors = Anchors.None;
				position3num.Visible = true;

				position4num.SetPosition(91, 265);
				position4num.SetSize(32, 36);
				position4num.Anchors = Anchors.None;
				position4num.Visible = true;

				position5num.SetPosition(91, 301);
				position5num.SetSize(32, 36);
				position5num.Anchors = Anchors.None;
				position5num.Visible = true;

				// Columns run from x 91 to 123 for the rank, 147 to 499 for the name and 515 to
				// 795 for the value. Changing a width means checking the next column's x.
				position1name.SetPosition(147, 157);
				position1name.SetSize(352, 36);
				position1name.Anchors = Anchors.None;
				position1name.Visible = true;

				position2name.SetPosition(147, 193);
				position2name.SetSize(352, 36);
				position2name.Anchors = Anchors.None;
				position2name.Visible = true;

				position3name.SetPosition(147, 229);
				position3name.SetSize(352, 36);
				position3name.Anchors = Anchors.None;
				position3name.Visible = true;

				position4name.SetPosition(147, 265);
				position4name.SetSize(352, 36);
				position4name.Anchors = Anchors.None;
				position4name.Visible = true;

				position5name.SetPosition(147, 301);
				position5name.SetSize(352, 36);
				position5name.Anchors = Anchors.None;
				position5name.Visible = true;

				position1value.SetPosition(515, 157);
				position1value.SetSize(280, 36);
				position1value.Anchors = Anchors.None;
				position1value.Visible = true;

				position2value.SetPosition(515, 193);
				position2value.SetSize(280, 36);
				position2value.Anchors = Anchors.None;
				position2value.Visible = true;

				position3value.SetPosition(515, 229);
				position3value.SetSize(280, 36);
				position3value.Anchors = Anchors.None;
				position3value.Visible = true;

				position4value.SetPosition(515, 265);
				position4value.SetSize(280, 36);
				position4value.Anchors = Anchors.None;
				position4value.Visible = true;

				position5value.SetPosition(515, 301);
				position5value.SetSize(280, 36);
				position5value.Anchors = Anchors.None;
				position5value.Visible = true;

				break;
			}
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Sets the texts that do not depend on a score table: the title and button from
		/// UIStringTable for the current language, the name box's fallback text, the rank numbers
		/// and placeholder names. It leaves the value labels and CurrentScoreDisplay alone, and it
		/// replaces any title or names a Display method had set.
		/// </summary>
		public void UpdateLanguage()
		{
			HighScoreTitle.Text = UIStringTable.Get(UIStringID.ID_HIGHSCORES);

			ContinueButton.Text = UIStringTable.Get(UIStringID.ID_CONTINUE);

			// DefaultText is shown while the box is empty. HandleContinueButtonButtonAction stores
			// it as the name when Text is empty.
			NameEntryBox.DefaultText = "Anonymous";

			position1num.Text = "1.";
			position2num.Text = "2.";
			position3num.Text = "3.";
			position4num.Text = "4.";
			position5num.Text = "5.";

			// These placeholder names stay until DisplayTimedScores or DisplayPointsScores
			// overwrites them from the saved tables.
			position1name.Text = "Sample Studio";
			position2name.Text = "Sample Studio";
			position3name.Text = "Sample Studio";
			position4name.Text = "Sample Studio";
			position5name.Text = "Sample Studio";
		}
	}
}
