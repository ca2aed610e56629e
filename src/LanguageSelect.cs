/*
 * Shows a half-transparent black panel with six flag images, each covered by an invisible button,
 * and lets the player pick the game's language. The constructor builds the widgets
 * (InitializeWidget, then SetWidgetLayout, then UpdateLanguage), subscribes the six button
 * handlers, and then calls InitializeData to apply the saved language to the shared string table
 * and the other menu scenes. A tap records the language in m_selectedLanguage, and ButtonCommon
 * pushes it to the options data, the other scenes and the HUD, saves, and cross-fades back to the
 * frontend scene. InitializeData runs inside the constructor, so every AppMain scene accessor it
 * calls must already return a non-null scene by then, or construction throws.
 */
using System;
using Sce.PlayStation.HighLevel.UI;

namespace FlickHockey
{
	/// <summary>
	/// The scene is a UI Scene whose RootWidget holds a background panel and six ImageBox/Button
	/// pairs, one pair per language.
	/// </summary>
	public class LanguageSelect : Scene
	{
		/// <summary>
		/// Defaults to the landscape layout, so a scene built through the constructor always starts
		/// with the 854 by 480 arrangement.
		/// </summary>
		private void InitializeWidget ()
		{
			this.InitializeWidget (LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Creates and styles every widget, adds them to the root, then positions them and sets
		/// their texts. Widgets appended later with AddChildLast sit above earlier ones. Each
		/// button is added straight after its flag image, so it lies over the flag and receives the
		/// touch, and the background panel, added first, stays behind everything.
		/// </summary>
		private void InitializeWidget (LayoutOrientation orientation)
		{
			this.sceneBackgroundPanel = new global::Sce.PlayStation.HighLevel.UI.Panel ();
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			this.EnglishImageBox = new global::Sce.PlayStation.HighLevel.UI.ImageBox ();
			this.EnglishImageBox.Name = "EnglishImageBox";
			this.EnglishButton = new global::Sce.PlayStation.HighLevel.UI.Button ();
			this.EnglishButton.Name = "EnglishButton";
			this.GermanImageBox = new global::Sce.PlayStation.HighLevel.UI.ImageBox ();
			this.GermanImageBox.Name = "GermanImageBox";
			this.GermanButton = new global::Sce.PlayStation.HighLevel.UI.Button ();
			this.GermanButton.Name = "GermanButton";
			this.FrenchImageBox = new global::Sce.PlayStation.HighLevel.UI.ImageBox ();
			this.FrenchImageBox.Name = "FrenchImageBox";
			this.FrenchButton = new global::Sce.PlayStation.HighLevel.UI.Button ();
			this.FrenchButton.Name = "FrenchButton";
			this.ItalianImageBox = new global::Sce.PlayStation.HighLevel.UI.ImageBox ();
			this.ItalianImageBox.Name = "ItalianImageBox";
			this.ItalianButton = new global::Sce.PlayStation.HighLevel.UI.Button ();
			this.ItalianButton.Name = "ItalianButton";
			this.SpanishImageBox = new global::Sce.PlayStation.HighLevel.UI.ImageBox ();
			this.SpanishImageBox.Name = "SpanishImageBox";
			this.SpanishButton = new global::Sce.PlayStation.HighLevel.UI.Button ();
			this.SpanishButton.Name = "SpanishButton";
			this.JapaneseImageBox = new global::Sce.PlayStation.HighLevel.UI.ImageBox ();
			this.JapaneseImageBox.Name = "JapaneseImageBox";
			this.JapaneseButton = new global::Sce.PlayStation.HighLevel.UI.Button ();
			this.JapaneseButton.Name = "JapaneseButton";
			// Container sceneBackgroundPanel
			this.sceneBackgroundPanel.BackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0.49803922f);
			// Container EnglishImageBox
			this.EnglishImageBox.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/FlagBig_english.png");
			this.EnglishImageBox.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
			// Container EnglishButton
			this.EnglishButton.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0f);
			this.EnglishButton.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			// With zero alpha here and in the text colour above, the button has no visible face or
			// label, so the flag image under it shows through. The button stays Visible, so it
			// still reacts to touches.
			this.EnglishButton.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1f, 1f, 1f, 0f);
			// Container GermanImageBox
			this.GermanImageBox.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/FlagBig_german.png");
			this.GermanImageBox.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
			// Container GermanButton
			this.GermanButton.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0f);
			this.GermanButton.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.GermanButton.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1f, 1f, 1f, 0f);
			// Container FrenchImageBox
			this.FrenchImageBox.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/FlagBig_french.png");
			this.FrenchImageBox.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
			// Container FrenchButton
			this.FrenchButton.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0f);
			this.FrenchButton.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.FrenchButton.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1f, 1f, 1f, 0f);
			// Container ItalianImageBox
			this.ItalianImageBox.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/FlagBig_italian.png");
			this.ItalianImageBox.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
			// Container ItalianButton
			this.ItalianButton.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0f);
			this.ItalianButton.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.ItalianButton.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1f, 1f, 1f, 0f);
			// Container SpanishImageBox
			this.SpanishImageBox.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/FlagBig_spanish.png");
			this.SpanishImageBox.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
			// Container SpanishButton
			this.SpanishButton.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0f);
			this.SpanishButton.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.SpanishButton.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1f, 1f, 1f, 0f);
			// Container JapaneseImageBox
			this.JapaneseImageBox.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/FlagBig_japanese.png");
			this.JapaneseImageBox.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
			// Container JapaneseButton
			this.JapaneseButton.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0f, 0f, 0f, 0f);
			this.JapaneseButton.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.JapaneseButton.BackgroundFilterColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1f, 1f, 1f, 0f);
			// Add children to the RootWidget
			base.RootWidget.AddChildLast (this.sceneBackgroundPanel);
			base.RootWidget.AddChildLast (this.EnglishImageBox);
			base.RootWidget.AddChildLast (this.EnglishButton);
			base.RootWidget.AddChildLast (this.GermanImageBox);
			base.RootWidget.AddChildLast (this.GermanButton);
			base.RootWidget.AddChildLast (this.FrenchImageBox);
			base.RootWidget.AddChildLast (this.FrenchButton);
			base.RootWidget.AddChildLast (this.ItalianImageBox);
			base.RootWidget.AddChildLast (this.ItalianButton);
			base.RootWidget.AddChildLast (this.SpanishImageBox);
			base.RootWidget.AddChildLast (this.SpanishButton);
			base.RootWidget.AddChildLast (this.JapaneseImageBox);
			base.RootWidget.AddChildLast (this.JapaneseButton);

			// Layout must come after the widgets exist and are in the root. UpdateLanguage then
			// only fills the button texts, which are drawn fully transparent anyway.
			this.SetWidgetLayout (orientation);
			this.UpdateLanguage();
		}
		
		/// <summary>
		/// Landscape places the six pairs in a three by two grid: columns at x 150, 352 and 554
		/// (552 for Japanese), each 150 wide, rows at y 108 and 250, each 84 high. That leaves gaps
		/// of 52 between the first two columns and 58 between the rows. Each button has exactly the
		/// rect of its flag, so the whole flag is tappable. Any other orientation switches to 480
		/// by 854 and gives every image the same 200 by 200 rect at (120, 32) and every button the
		/// same 214 by 56 rect at (88, 128). The pairs then overlap, and the last added, Japanese,
		/// is on top.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation)
			{
				case (global::Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal):
					base.DesignWidth = 854f;
					base.DesignHeight = 480f;
					// Container sceneBackgroundPanel
					this.sceneBackgroundPanel.SetPosition (0f, 0f);
					this.sceneBackgroundPanel.SetSize (854f, 480f);
					// Anchoring all four edges lets the dimming panel stretch with the scene, so
					// it covers the full screen at any size.
					this.sceneBackgroundPanel.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom;
					this.sceneBackgroundPanel.Visible = true;
					// Container EnglishImageBox
					this.EnglishImageBox.SetPosition (150f, 108f);
					this.EnglishImageBox.SetSize (150f, 84f);
					// The anchors match each widget's place in the grid: the left column is pinned
					// left, the right column right, the top row top, and the centre of the bottom
					// row has none. This keeps the grid spread out if the scene is resized away
					// from its design size.
					this.EnglishImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Left;
					this.EnglishImageBox.Visible = true;
					// Container EnglishButton
					this.EnglishButton.SetPosition (150f, 108f);
					this.EnglishButton.SetSize (150f, 84f);
					this.EnglishButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Left;
					this.EnglishButton.Visible = true;
					// Container GermanImageBox
					this.GermanImageBox.SetPosition (352f, 108f);
					this.GermanImageBox.SetSize (150f, 84f);
					this.GermanImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
					this.GermanImageBox.Visible = true;
					// Container GermanButton
					this.GermanButton.SetPosition (352f, 108f);
					this.GermanButton.SetSize (150f, 84f);
					this.GermanButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
					this.GermanButton.Visible = true;
					// Container FrenchImageBox
					this.FrenchImageBox.SetPosition (554f, 108f);
					this.FrenchImageBox.SetSize (150f, 84f);
					this.FrenchImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Right;
					this.FrenchImageBox.Visible = true;
					// Container FrenchButton
					this.FrenchButton.SetPosition (554f, 108f);
					this.FrenchButton.SetSize (150f, 84f);
					this.FrenchButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Right;
					this.FrenchButton.Visible = true;
					// Container ItalianImageBox
					this.ItalianImageBox.SetPosition (150f, 250f);
					this.ItalianImageBox.SetSize (150f, 84f);
					this.ItalianImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left;
					this.ItalianImageBox.Visible = true;
					// Container ItalianButton
					this.ItalianButton.SetPosition (150f, 250f);
					this.ItalianButton.SetSize (150f, 84f);
					this.ItalianButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left;
					this.ItalianButton.Visible = true;
					// Container SpanishImageBox
					this.SpanishImageBox.SetPosition (352f, 250f);
					this.SpanishImageBox.SetSize (150f, 84f);
					this.SpanishImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.SpanishImageBox.Visible = true;
					// Container SpanishButton
					this.SpanishButton.SetPosition (352f, 250f);
					this.SpanishButton.SetSize (150f, 84f);
					this.SpanishButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.SpanishButton.Visible = true;
					// Container JapaneseImageBox
					this.JapaneseImageBox.SetPosition (552f, 250f);
					this.JapaneseImageBox.SetSize (150f, 84f);
					this.JapaneseImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Right;
					this.JapaneseImageBox.Visible = true;
					// Container JapaneseButton
					this.JapaneseButton.SetPosition (552f, 250f);
					this.JapaneseButton.SetSize (150f, 84f);
					this.JapaneseButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Right;
					this.JapaneseButton.Visible = true;
					break;
				default:
					base.DesignWidth = 480f;
					base.DesignHeight = 854f;
					// Container sceneBackgroundPanel
					this.sceneBackgroundPanel.SetPosition (0f, 0f);
					this.sceneBackgroundPanel.SetSize (480f, 854f);
					this.sceneBackgroundPanel.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom;
					this.sceneBackgroundPanel.Visible = true;
					// Container EnglishImageBox
					this.EnglishImageBox.SetPosition (120f, 32f);
					this.EnglishImageBox.SetSize (200f, 200f);
					this.EnglishImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.EnglishImageBox.Visible = true;
					// Container EnglishButton
					this.EnglishButton.SetPosition (88f, 128f);
					this.EnglishButton.SetSize (214f, 56f);
					this.EnglishButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.EnglishButton.Visible = true;
					// Container GermanImageBox
					this.GermanImageBox.SetPosition (120f, 32f);
					this.GermanImageBox.SetSize (200f, 200f);
					this.GermanImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.GermanImageBox.Visible = true;
					// Container GermanButton
					this.GermanButton.SetPosition (88f, 128f);
					this.GermanButton.SetSize (214f, 56f);
					this.GermanButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.GermanButton.Visible = true;
					// Container FrenchImageBox
					this.FrenchImageBox.SetPosition (120f, 32f);
					this.FrenchImageBox.SetSize (200f, 200f);
					this.FrenchImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.FrenchImageBox.Visible = true;
					// Container FrenchButton
					this.FrenchButton.SetPosition (88f, 128f);
					this.FrenchButton.SetSize (214f, 56f);
					this.FrenchButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.FrenchButton.Visible = true;
					// Container ItalianImageBox
					this.ItalianImageBox.SetPosition (120f, 32f);
					this.ItalianImageBox.SetSize (200f, 200f);
					this.ItalianImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.ItalianImageBox.Visible = true;
					// Container ItalianButton
					this.ItalianButton.SetPosition (88f, 128f);
					this.ItalianButton.SetSize (214f, 56f);
					this.ItalianButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.ItalianButton.Visible = true;
					// Container SpanishImageBox
					this.SpanishImageBox.SetPosition (120f, 32f);
					this.SpanishImageBox.SetSize (200f, 200f);
					this.SpanishImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.SpanishImageBox.Visible = true;
					// Container SpanishButton
					this.SpanishButton.SetPosition (88f, 128f);
					this.SpanishButton.SetSize (214f, 56f);
					this.SpanishButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.SpanishButton.Visible = true;
					// Container JapaneseImageBox
					this.JapaneseImageBox.SetPosition (120f, 32f);
					this.JapaneseImageBox.SetSize (200f, 200f);
					this.JapaneseImageBox.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.JapaneseImageBox.Visible = true;
					// Container JapaneseButton
					this.JapaneseButton.SetPosition (88f, 128f);
					this.JapaneseButton.SetSize (214f, 56f);
					this.JapaneseButton.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
					this.JapaneseButton.Visible = true;
					break;
			}
			// The orientation is remembered so other code in the scene can tell which of the two
			// arrangements is active.
			this._currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Gives every button the same one-character placeholder text. The zero-alpha text colour
		/// keeps it hidden, so the flags alone identify the languages.
		/// </summary>
		public void UpdateLanguage()
		{
			this.EnglishButton.Text = "_";
			this.GermanButton.Text = "_";
			this.FrenchButton.Text = "_";
			this.ItalianButton.Text = "_";
			this.SpanishButton.Text = "_";
			this.JapaneseButton.Text = "_";
		}
		
		private void onShowing (object sender, EventArgs e)
		{
			switch (this._currentLayoutOrientation)
			{
			}
		}
		
		private void onShown (object sender, EventArgs e)
		{
			switch (this._currentLayoutOrientation)
			{
			}
		}
		
		/// <summary>
		/// Each language has one ImageBox for its flag and one Button laid over it. In landscape
		/// they share a position and size.
		/// </summary>
		private Panel sceneBackgroundPanel;
		private ImageBox EnglishImageBox;
		private Button EnglishButton;
		private ImageBox GermanImageBox;
		private Button GermanButton;
		private ImageBox FrenchImageBox;
		private Button FrenchButton;
		private ImageBox ItalianImageBox;
		private Button ItalianButton;
		private ImageBox SpanishImageBox;
		private Button SpanishButton;
		private ImageBox JapaneseImageBox;
		private Button JapaneseButton;
		
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Holds the chosen language as the UILanguage value cast to int, the form the options data
		/// and the other scenes' ChangeLanguage methods take. The English default is replaced from
		/// saved options in the constructor.
		/// </summary>
		private int m_selectedLanguage = (int)UILanguage.English;

		/// <summary>
		/// The buttons are only created inside InitializeWidget, so subscribing before that call
		/// would dereference null fields. InitializeData comes last because it only touches other
		/// scenes and the saved options.
		/// </summary>
		public LanguageSelect ()
		{
			// Initialize the widget for the scene
			this.InitializeWidget ();
			// Register for widget events
			this.EnglishButton.ButtonAction += HandleEnglishButtonButtonAction;
			this.FrenchButton.ButtonAction += HandleFrenchButtonButtonAction;
			this.ItalianButton.ButtonAction += HandleItalianButtonButtonAction;
			this.GermanButton.ButtonAction += HandleGermanButtonButtonAction;
			this.SpanishButton.ButtonAction += HandleSpanishButtonButtonAction;
			this.JapaneseButton.ButtonAction += HandleJapaneseButtonButtonAction;

			InitializeData();
		}

		/// <summary>
		/// The six handlers differ only in the language they store. Each one overwrites
		/// m_selectedLanguage and leaves all propagation, saving and navigation to ButtonCommon.
		/// </summary>
		void HandleJapaneseButtonButtonAction (object sender, TouchEventArgs e)
		{
			m_selectedLanguage = (int)UILanguage.Japanese;
			ButtonCommon ();
		}

		void HandleSpanishButtonButtonAction (object sender, TouchEventArgs e)
		{
			m_selectedLanguage = (int)UILanguage.Spanish;
			ButtonCommon ();
		}

		void HandleGermanButtonButtonAction (object sender, TouchEventArgs e)
		{
			m_selectedLanguage = (int)UILanguage.German;
			ButtonCommon ();
		}

		void HandleItalianButtonButtonAction (object sender, TouchEventArgs e)
		{
			m_selectedLanguage = (int)UILanguage.Italian;
			ButtonCommon ();
		}

		void HandleFrenchButtonButtonAction (object sender, TouchEventArgs e)
		{
			m_selectedLanguage = (int)UILanguage.French;
			ButtonCommon ();
		}

		void HandleEnglishButtonButtonAction (object sender, TouchEventArgs e)
		{
			m_selectedLanguage = (int)UILanguage.English;
			ButtonCommon ();
		}

		/// <summary>
		/// Applies the saved language without any user action. For example, if the options data
		/// holds the int for UILanguage.French, the string table and the frontend, options,
		/// in-game, high-score, hall-of-fame and credits scenes all switch to French. Unlike
		/// ButtonCommon, it writes nothing back, does not reset the HUD, plays no sound, does not
		/// save and stays on the current scene.
		/// </summary>
		private void InitializeData()
		{
			m_selectedLanguage = AppMain.loadSaveManager.optionsData.Language;
			// The shared string table is switched before any scene is told to change, so any scene
			// that reads strings while handling the change sees the new language.
			UIStringTable.UILanguage = (UILanguage)m_selectedLanguage;
			AppMain.FrontendScene().ChangeLanguage(m_selectedLanguage);
			AppMain.OptionsMenuScene().ChangeLanguage(m_selectedLanguage);
			AppMain.InGameMenuScene().UpdateLanguage();
			AppMain.HighScoreScene().ChangeLanguage(m_selectedLanguage);
			AppMain.HallOfFameScene().ChangeLanguage(m_selectedLanguage);
			AppMain.CreditsScene().ChangeLanguage(m_selectedLanguage);
			// The frontend is given the language twice: ChangeLanguage above for its texts and
			// ChangeSelectedLanguage here for its own record of the current choice.
			AppMain.FrontendScene().ChangeSelectedLanguage(m_selectedLanguage);
			AppMain.OptionsMenuScene().InitializeData();
		}

		/// <summary>
		/// Commits a tapped language. It writes the value into the options data first, so
		/// OptionsMenuScene.InitializeData and the later SaveState both read the new choice. It
		/// then updates the string table and every dependent scene, rebuilds the HUD, plays the
		/// click sound, saves and returns to the frontend.
		/// </summary>
		private void ButtonCommon()
		{
			AppMain.loadSaveManager.optionsData.Language = m_selectedLanguage;
			UIStringTable.UILanguage = (UILanguage)m_selectedLanguage;
			AppMain.FrontendScene().ChangeLanguage(m_selectedLanguage);
			AppMain.OptionsMenuScene().ChangeLanguage(m_selectedLanguage);
			// Here the options scene reloads its data after its texts change and after the options
			// data already holds the new language. InitializeData calls the same pair in a
			// different spot in the sequence.
			AppMain.OptionsMenuScene().InitializeData();
			AppMain.InGameMenuScene().UpdateLanguage();
			AppMain.HighScoreScene().ChangeLanguage(m_selectedLanguage);
			AppMain.HallOfFameScene().ChangeLanguage(m_selectedLanguage);
			AppMain.CreditsScene().ChangeLanguage(m_selectedLanguage);
			AppMain.FrontendScene().ChangeSelectedLanguage(m_selectedLanguage);
			// The HUD manager is reset with the new language before the game rebuilds its HUD, so
			// the rebuilt HUD uses the new language.
			HUDMgr.Get().Reset(m_selectedLanguage);
			AppMain.Game().InitialiseHUD();
			// Plays the click once (the false argument) at volume 1.0.
			ion.AudioSystem.Play((int)SoundId.kClick, false, 1.0f);
			// Saving happens after the options data was updated above, so the choice persists.
			// Moving this line earlier would save the previous language.
			AppMain.loadSaveManager.SaveState();
			// The fade back to the frontend lasts 750 with ease-out timing. NextSceneFront set to
			// false draws the frontend behind this scene while this one fades away.
			UISystem.SetScene(AppMain.FrontendScene(), new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseOutQuad) { NextSceneFront = false });
		}
	}
}
