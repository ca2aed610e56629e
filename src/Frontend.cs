/*
 * Builds the title menu scene: a logo, three menu buttons, two footer labels and a language
 * button, with each button laid over an image box that supplies its artwork. The constructor
 * creates and lays out the widgets and loads bundled Open Sans faces. It then saves the system
 * fonts the widgets started with and swaps in the Open Sans faces. Later, ChangeLanguage toggles
 * between those two font sets and refreshes captions, while ChangeSelectedLanguage swaps the flag
 * image. Each button handler plays a click, fetches the target scene from AppMain and cross-fades
 * to it, and the two play buttons also reset the game for one or two players.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

using Sce.PlayStation.Core.Imaging;

using Sce.PlayStation.Core.Audio;

using ion;



namespace FlickHockey
{
	public class Frontend : Scene
	{
		private ImageBox ImageBox_1;
		private ImageBox SinglePlayerImageBox;
		private Button SinglePlayerButton;
		private Label Label_1;
		private Label Label_2;
		private ImageBox OptionsImageBox;
		private Button OptionsButton;
		private ImageBox MultiPlayerImageBox;
		private Button MultiPlayerButton;
		private ImageBox LanguageImageBox;
		private Button LanguageButton;

		/// <summary>
		/// Set at the end of every SetWidgetLayout call to the orientation it was given, including
		/// values that fell through to the default case.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Loaded from bundled TrueType files in the constructor; OverrideFonts uses openSansBold26
		/// and openSans24, and ButtonFont exposes openSansBold26.
		/// </summary>
		public UIFont openSans16;
		public UIFont openSans24;
		public UIFont openSansBold20;
		public UIFont openSansBold24;
		public UIFont openSansBold26;
		public UIFont openSansBold40;
		public UIFont openSansBold60;

		/// <summary>
		/// Filled once by BackupFonts with the System-alias fonts that InitializeWidget assigned,
		/// so RestoreFonts can put them back after OverrideFonts has replaced them.
		/// </summary>
		private UIFont singlePlayerButtonTextFont;
		private UIFont multiPlayerButtonTextFont;
		private UIFont optionsButtonTextFont;
		private UIFont label_1Font;
		private UIFont label_2Font;

		/// <summary>
		/// Entry point used by the constructor; passing Horizontal means the landscape layout in
		/// SetWidgetLayout's default case is built.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Creates and styles every widget and adds it to RootWidget, then positions the widgets
		/// and sets captions; those last two steps touch every widget, so they must come after all
		/// of them exist.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			ImageBox_1 = new ImageBox();
			ImageBox_1.Name = "ImageBox_1";
			SinglePlayerImageBox = new ImageBox();
			SinglePlayerImageBox.Name = "SinglePlayerImageBox";
			SinglePlayerButton = new Button();
			SinglePlayerButton.Name = "SinglePlayerButton";
			Label_1 = new Label();
			Label_1.Name = "Label_1";
			Label_2 = new Label();
			Label_2.Name = "Label_2";
			OptionsImageBox = new ImageBox();
			OptionsImageBox.Name = "OptionsImageBox";
			OptionsButton = new Button();
			OptionsButton.Name = "OptionsButton";
			MultiPlayerImageBox = new ImageBox();
			MultiPlayerImageBox.Name = "MultiPlayerImageBox";
			MultiPlayerButton = new Button();
			MultiPlayerButton.Name = "MultiPlayerButton";
			LanguageImageBox = new ImageBox();
			LanguageImageBox.Name = "LanguageImageBox";
			LanguageButton = new Button();
			LanguageButton.Name = "LanguageButton";

			// ImageBox_1
			ImageBox_1.Image = new ImageAsset("/Application/assets/AHLogo.png");
			ImageBox_1.ImageScaleType = ImageScaleType.AspectInside;

			// SinglePlayerImageBox
			SinglePlayerImageBox.Image = new ImageAsset("/Application/assets/bluebutton_168x64.png");
			SinglePlayerImageBox.ImageScaleType = ImageScaleType.AspectInside;

			// SinglePlayerButton
			SinglePlayerButton.TextColor = new UIColor(30f / 255f, 80f / 255f, 155f / 255f, 255f / 255f);
			// This System-alias font is the one BackupFonts later captures and RestoreFonts brings
			// back.
			SinglePlayerButton.TextFont = new UIFont(FontAlias.System, 22, FontStyle.Regular);
			// A fully transparent background (alpha 0f / 255f) lets the image box placed at the
			// same rectangle show through, so the button supplies only the caption and the touch
			// area.
			SinglePlayerButton.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

			// Label_1
			Label_1.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			Label_1.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			// Character line breaking lets a long footer string wrap at any character rather than
			// only between words.
			Label_1.LineBreak = LineBreak.Character;
			Label_1.HorizontalAlignment = HorizontalAlignment.Center;

			// Label_2
			Label_2.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			Label_2.Font = new UIFont(FontAlias.System, 24, FontStyle.Regular);
			Label_2.LineBreak = LineBreak.Character;
			Label_2.HorizontalAlignment = HorizontalAlignment.Center;

			// OptionsImageBox
			OptionsImageBox.Image = new ImageAsset("/Application/assets/redbutton_168x64.png");
			OptionsImageBox.ImageScaleType = ImageScaleType.AspectInside;

			// OptionsButton
			OptionsButton.TextColor = new UIColor(30f / 255f, 80f / 255f, 155f / 255f, 255f / 255f);
			OptionsButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			OptionsButton.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

			// MultiPlayerImageBox
			MultiPlayerImageBox.Image = new ImageAsset("/Application/assets/mixedbutton_168x64.png");
			MultiPlayerImageBox.ImageScaleType = ImageScaleType.AspectInside;

			// MultiPlayerButton
			MultiPlayerButton.TextColor = new UIColor(30f / 255f, 80f / 255f, 155f / 255f, 255f / 255f);
			MultiPlayerButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			MultiPlayerButton.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

			// LanguageImageBox
			LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_english.png");
			LanguageImageBox.ImageScaleType = ImageScaleType.AspectInside;

			// LanguageButton
			LanguageButton.TextColor = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 0f / 255f);
			LanguageButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			LanguageButton.BackgroundFilterColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);

			// Frontend
			this.RootWidget.AddChildLast(ImageBox_1);
			this.RootWidget.AddChildLast(SinglePlayerImageBox);
			this.RootWidget.AddChildLast(SinglePlayerButton);
			this.RootWidget.AddChildLast(Label_1);
			this.RootWidget.AddChildLast(Label_2);
			this.RootWidget.AddChildLast(OptionsImageBox);
			this.RootWidget.AddChildLast(OptionsButton);
			this.RootWidget.AddChildLast(MultiPlayerImageBox);
			this.RootWidget.AddChildLast(MultiPlayerButton);
			this.RootWidget.AddChildLast(LanguageImageBox);
			this.RootWidget.AddChildLast(LanguageButton);
			this.Transition = new CrossFadeTransition();

			SetWidgetLayout(orientation);

			// Fills the captions now so the scene has text even before ChangeLanguage is ever
			// called.
			UpdateLanguage();
		}

		/// <summary>
		/// Sets DesignWidth and DesignHeight and places every widget; Vertical gets a 480 x 854
		/// portrait design, and any other value, Horizontal included, gets the 854 x 480 landscape
		/// case.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation) {
				case LayoutOrientation.Vertical:
					DesignWidth = 480.000000f;
					DesignHeight = 854.000000f;
					ImageBox_1.SetPosition(421.000000f, 66.000000f);
					ImageBox_1.SetSize(200.000000f, 200.000000f);
					ImageBox_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					ImageBox_1.Visible = true;
					SinglePlayerImageBox.SetPosition(100.000000f, 148.000000f);
					SinglePlayerImageBox.SetSize(200.000000f, 200.000000f);
					SinglePlayerImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					SinglePlayerImageBox.Visible = true;
					SinglePlayerButton.SetPosition(330.000000f, 365.000000f);
					SinglePlayerButton.SetSize(214.000000f, 56.000000f);
					SinglePlayerButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					SinglePlayerButton.Visible = true;
					Label_1.SetPosition(282.000000f, 396.000000f);
					Label_1.SetSize(214.000000f, 36.000000f);
					Label_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					Label_1.Visible = true;
					Label_2.SetPosition(305.000000f, 425.000000f);
					Label_2.SetSize(214.000000f, 36.000000f);
					Label_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					Label_2.Visible = true;
					OptionsImageBox.SetPosition(23.000000f, 237.000000f);
					OptionsImageBox.SetSize(200.000000f, 200.000000f);
					OptionsImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					OptionsImageBox.Visible = true;
					OptionsButton.SetPosition(450.000000f, 249.000000f);
					OptionsButton.SetSize(214.000000f, 56.000000f);
					OptionsButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					OptionsButton.Visible = true;
					MultiPlayerImageBox.SetPosition(506.000000f, -29.000000f);
					MultiPlayerImageBox.SetSize(200.000000f, 200.000000f);
					MultiPlayerImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					MultiPlayerImageBox.Visible = true;
					MultiPlayerButton.SetPosition(276.000000f, 218.000000f);
					MultiPlayerButton.SetSize(214.000000f, 56.000000f);
					MultiPlayerButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					MultiPlayerButton.Visible = true;
					LanguageImageBox.SetPosition(704.000000f, -64.000000f);
					LanguageImageBox.SetSize(200.000000f, 200.000000f);
					LanguageImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					LanguageImageBox.Visible = true;
					LanguageButton.SetPosition(640.000000f, 0.000000f);
					LanguageButton.SetSize(214.000000f, 56.000000f);
					LanguageButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					LanguageButton.Visible = true;
					break;
				default:
					DesignWidth = 854.000000f;
					DesignHeight = 480.000000f;
					// The logo spans x 91 to 781 across the 854-wide design and fills the top band
					// down to y 212, where the button row begins.
					ImageBox_1.SetPosition(91.000000f, 0.000000f);
					ImageBox_1.SetSize(690.000000f, 212.000000f);
					ImageBox_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					ImageBox_1.Visible = true;
					// The three menu pairs form one row: single player at x 119, multiplayer at
					// 343 and options at 567, each 168 wide, leaving gaps of 343 - 287 = 56 and
					// 567 - 511 = 56.
					SinglePlayerImageBox.SetPosition(119.000000f, 214.000000f);
					SinglePlayerImageBox.SetSize(168.000000f, 64.000000f);
					SinglePlayerImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					SinglePlayerImageBox.Visible = true;
					// The button shares its image box's exact rectangle (119, 214, 168 x 64), so a
					// touch anywhere on the artwork reaches the button.
					SinglePlayerButton.SetPosition(119.000000f, 214.000000f);
					SinglePlayerButton.SetSize(168.000000f, 64.000000f);
					SinglePlayerButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					SinglePlayerButton.Visible = true;
					// Label_2 starts at 403 = 367 + 34 + 2, so the two 34-high footer lines stack
					// with a 2-unit gap; both carry the Bottom anchor.
					Label_1.SetPosition(185.000000f, 367.000000f);
					Label_1.SetSize(475.000000f, 34.000000f);
					Label_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					Label_1.Visible = true;
					Label_2.SetPosition(185.000000f, 403.000000f);
					Label_2.SetSize(475.000000f, 34.000000f);
					Label_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					Label_2.Visible = true;
					OptionsImageBox.SetPosition(567.000000f, 212.000000f);
					OptionsImageBox.SetSize(168.000000f, 64.000000f);
					// The options pair carries the Right anchor, mirroring the Left anchor on the
					// single-player pair, while the multiplayer pair in the middle has none.
					OptionsImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					OptionsImageBox.Visible = true;
					OptionsButton.SetPosition(566.000000f, 212.000000f);
					OptionsButton.SetSize(167.000000f, 66.000000f);
					OptionsButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Width;
					OptionsButton.Visible = true;
					MultiPlayerImageBox.SetPosition(343.000000f, 214.000000f);
					MultiPlayerImageBox.SetSize(168.000000f, 64.000000f);
					MultiPlayerImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					MultiPlayerImageBox.Visible = true;
					MultiPlayerButton.SetPosition(343.000000f, 214.000000f);
					MultiPlayerButton.SetSize(167.000000f, 66.000000f);
					MultiPlayerButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					MultiPlayerButton.Visible = true;
					// The 72 x 40 flag sits centred in the 86 x 56 button: horizontal centres are
					// 766 + 36 = 802 and 760 + 43 = 803, vertical centres 16 + 20 = 36 and 8 + 28
					// = 36.
					LanguageImageBox.SetPosition(766.000000f, 16.000000f);
					LanguageImageBox.SetSize(72.000000f, 40.000000f);
					LanguageImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Right;
					LanguageImageBox.Visible = true;
					LanguageButton.SetPosition(760.000000f, 8.000000f);
					LanguageButton.SetSize(86.000000f, 56.000000f);
					LanguageButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Right;
					LanguageButton.Visible = true;
					break;
			}
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Button captions are read from UIStringTable, so calling this again after the table's
		/// language changes relabels them; the two footer strings are fixed and are not looked up.
		/// </summary>
		public void UpdateLanguage()
		{
			SinglePlayerButton.Text = UIStringTable.Get(UIStringID.ID_1PLAYER);
			Label_1.Text = "(c) 2010 - 2013 Northwind Games";
			Label_2.Text = "www.northwindgames.example";
			OptionsButton.Text = UIStringTable.Get(UIStringID.ID_OPTIONS);
			MultiPlayerButton.Text = UIStringTable.Get(UIStringID.ID_2PLAYER);
			// Placeholder caption; the button's transparent text colour keeps it from showing over
			// the flag.
			LanguageButton.Text = "_";
		}
		
		// constructor
		public Frontend()
		{
			// Call the designer-maintained method to initialize widgets
			InitializeWidget();
			// The Open Sans faces must exist before OverrideFonts runs, because it assigns these
			// fields directly to the widgets.
			openSans16 = new UIFont("/Application/assets/opensans.ttf", 16, FontStyle.Regular);
            openSans24 = new UIFont("/Application/assets/opensans.ttf", 24, FontStyle.Regular);

            openSansBold20 = new UIFont("/Application/assets/opensansb.ttf", 20, FontStyle.Regular);
            openSansBold24 = new UIFont("/Application/assets/opensansb.ttf", 24, FontStyle.Regular);
            openSansBold26 = new UIFont("/Application/assets/opensansb.ttf", 26, FontStyle.Regular);
            openSansBold40 = new UIFont("/Application/assets/opensansb.ttf", 40, FontStyle.Regular);
            openSansBold60 = new UIFont("/Application/assets/opensansb.ttf", 60, FontStyle.Regular);

            // BackupFonts must run before OverrideFonts; in the other order the backups would hold
            // the Open Sans faces and RestoreFonts could never return to the system fonts.
            BackupFonts();
            OverrideFonts();

			// Add any other widget initialization after this point
			
			SinglePlayerButton.ButtonAction += HandleSinglePlayerButtonButtonAction;
			MultiPlayerButton.ButtonAction += HandleMultiPlayerButtonButtonAction;
			OptionsButton.ButtonAction += HandleOptionsButtonButtonAction;
			LanguageButton.ButtonAction += HandleLanguageButtonButtonAction;
		}
		
		/// <summary>
		/// Takes a UILanguage value cast to int; the current flag is disposed first, since a fresh
		/// ImageAsset then replaces it for whichever of the six listed languages matches.
		/// </summary>
		public void ChangeSelectedLanguage(int languageId)
		{	
			LanguageImageBox.Image.Dispose();
			switch (languageId) 
			{
				case (int)UILanguage.English:			
                    LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_english.png");
				break;
		
				case (int)UILanguage.French:

                    LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_french.png");
				break;

				case (int)UILanguage.Italian:

                    LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_italian.png");
				break;

				case (int)UILanguage.German:

                    LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_german.png");
				break;

				case (int)UILanguage.Spanish:

                    LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_spanish.png");
				break;

				case (int)UILanguage.Japanese:

                    LanguageImageBox.Image = new ImageAsset("/Application/assets/FlagSmall_japanese.png");
				break;
			}
		}
		
		/// <summary>
		/// Must run while the widgets still carry the fonts set in InitializeWidget; the
		/// constructor calls it once, before OverrideFonts.
		/// </summary>
		private void BackupFonts()
		{
			singlePlayerButtonTextFont = SinglePlayerButton.TextFont;
			multiPlayerButtonTextFont = MultiPlayerButton.TextFont;
			optionsButtonTextFont = OptionsButton.TextFont;

			label_1Font = Label_1.Font;
			label_2Font = Label_2.Font;
		}
		
		/// <summary>
		/// Gives the bold 26 face to all three menu buttons and the regular 24 face to both footer
		/// labels; LanguageButton keeps its font.
		/// </summary>
		private void OverrideFonts()
		{
			SinglePlayerButton.TextFont = openSansBold26;
			MultiPlayerButton.TextFont = openSansBold26;
			OptionsButton.TextFont = openSansBold26;

			Label_1.Font = openSans24;
			Label_2.Font = openSans24;
		}

		/// <summary>
		/// Reverses OverrideFonts with the references saved by BackupFonts; calling it again has no
		/// further effect.
		/// </summary>
		private void RestoreFonts()
		{
			SinglePlayerButton.TextFont = singlePlayerButtonTextFont;
			MultiPlayerButton.TextFont = multiPlayerButtonTextFont;
			OptionsButton.TextFont = optionsButtonTextFont;

			Label_1.Font = label_1Font;
			Label_2.Font = label_2Font;
		}

		public void ChangeLanguage(int languageIndex)
		{
			// Japanese, matching its case in ChangeSelectedLanguage, gets back the
			// system fonts captured by BackupFonts. Every other index gets the bundled Open Sans
			// faces.
			if (languageIndex == (int)UILanguage.Japanese)
			{
				RestoreFonts();
			}
			else
			{
				OverrideFonts();
			}

			// Captions are refreshed after the fonts are set, so one call switches both the
			// typeface and the text.
			UpdateLanguage();
		}

		/// <summary>
		/// Returns openSansBold26, the face OverrideFonts gives the menu buttons, even while
		/// RestoreFonts has put the system fonts back.
		/// </summary>
		public UIFont ButtonFont
		{
			get
			{				
				return (openSansBold26);
			}
		}

		void HandleLanguageButtonButtonAction (object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false);

			// AppMain returns the target scene; this switch uses an ease-in cross-fade of 750 and
			// leaves NextSceneFront at its default.
			LanguageSelect languageSelectScene = AppMain.LanguageSelectScene();
		
			CrossFadeTransition transition = new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseIn); 
            UISystem.SetScene(languageSelectScene, transition);			
        }
		
		void HandleMultiPlayerButtonButtonAction (object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false);

			InGameMenu inGameMenuScene = AppMain.InGameMenuScene();
		
			CrossFadeTransition transition = new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseIn);
			// With NextSceneFront false the incoming menu is drawn behind this scene, so it is
			// revealed as this one fades out.
			transition.NextSceneFront = false;

			// The state is chosen before SetScene so the menu is already in it when the fade
			// begins; multiplayer always uses the alternate state.
			inGameMenuScene.EnableAltState(); // Switch to 2D state for multiplayer.
            UISystem.SetScene(inGameMenuScene, transition);

            // The game is reset for two players only after the scene switch has been requested.
            AppMain.Game().Reset(Game.GameType.kMultiPlayer);
        }

        public void HandleSinglePlayerButtonButtonAction(object sender, TouchEventArgs e)
        {
            AudioSystem.Play((int)SoundId.kClick, false);

            InGameMenu inGameMenuScene = AppMain.InGameMenuScene();
        
            CrossFadeTransition transition = new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseIn);
			transition.NextSceneFront = false;

			// The saved View3D option picks the menu state: true gives EnableDefaultState, false
			// gives EnableAltState, the same state multiplayer always uses.
			if (AppMain.LoadSaveMgr.optionsData.View3D == true)
			{
				inGameMenuScene.EnableDefaultState();
			}
			else
			{
				inGameMenuScene.EnableAltState();
			}
            UISystem.SetScene(inGameMenuScene, transition);
			
            // Single-player reset follows the scene switch, in the same order as the multiplayer
            // handler.
            AppMain.Game().Reset(Game.GameType.kSinglePlayer);
        }

        public void HandleOptionsButtonButtonAction(object sender, TouchEventArgs e)
        {
            AudioSystem.Play((int)SoundId.kClick, false);

            // Options uses the default cross-fade layering and makes no Reset call, so the game
            // state is left as it is.
            OptionsMenu optionsMenuScene = AppMain.OptionsMenuScene();
        
            CrossFadeTransition transition = new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseIn);

            UISystem.SetScene(optionsMenuScene, transition);
        }
	}
}
