/*
 * Builds a credits screen with the PlayStation Mobile UI toolkit. The screen has a dimmed
 * full-screen panel, nine text labels and a back button laid over a stretched image. The
 * constructor creates the widgets in landscape positions and fills their text from the string
 * table. It then saves the default system fonts and swaps in fonts held by the frontend scene.
 * ChangeLanguage later toggles between those two font sets and refreshes the text, so the saved
 * fonts must be captured before the first override. Pressing the button plays a sound and
 * cross-fades to the options menu scene.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace FlickHockey
{
	/// <summary>
	/// A UI scene whose widgets all hang off RootWidget. Each widget field is created once in
	/// InitializeWidget and afterwards only repositioned, restyled or retexted in place.
	/// </summary>
	public class Credits : Sce.PlayStation.HighLevel.UI.Scene
	{
		private Sce.PlayStation.HighLevel.UI.Panel sceneBackgroundPanel;
		private Sce.PlayStation.HighLevel.UI.ImageBox BackImageBox;
		private Sce.PlayStation.HighLevel.UI.Label Label_1;
		private Sce.PlayStation.HighLevel.UI.Label Label_2;
		private Sce.PlayStation.HighLevel.UI.Label Label_3;
		private Sce.PlayStation.HighLevel.UI.Label Label_4;
		private Sce.PlayStation.HighLevel.UI.Label Label_5;
		private Sce.PlayStation.HighLevel.UI.Label Label_6;
		private Sce.PlayStation.HighLevel.UI.Label Label_7;
		private Sce.PlayStation.HighLevel.UI.Label Label_8;
		private Sce.PlayStation.HighLevel.UI.Label Label_9;
		private Sce.PlayStation.HighLevel.UI.Button BackButton;
		/// <summary>
		/// Orientation last applied by SetWidgetLayout, recorded after the layout is done;
		/// onShowing and onShown branch on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// One saved font per text widget, filled by BackupFonts right after the widgets are built,
		/// so RestoreFonts can put back the system fonts that OverrideFonts replaced.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.UIFont backButtonTextFont;
		private Sce.PlayStation.HighLevel.UI.UIFont label_1Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_2Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_3Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_4Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_5Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_6Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_7Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_8Font;
		private Sce.PlayStation.HighLevel.UI.UIFont label_9Font;
		
		/// <summary>
		/// Parameterless entry used by the constructor, so the scene always starts in landscape;
		/// every orientation but Vertical takes the landscape branch anyway.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Creates every widget, styles it, adds it to RootWidget, positions it for the given
		/// orientation and finally fills in the text. Calling it a second time would replace the
		/// widget fields with new objects and add a second set of children to RootWidget.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:InitializeWidgetDefinition) @@@ */
			this.sceneBackgroundPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			this.BackImageBox = new Sce.PlayStation.HighLevel.UI.ImageBox();
			this.BackImageBox.Name = "BackImageBox";
			this.Label_1 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_1.Name = "Label_1";
			this.Label_2 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_2.Name = "Label_2";
			this.Label_3 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_3.Name = "Label_3";
			this.Label_4 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_4.Name = "Label_4";
			this.Label_5 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_5.Name = "Label_5";
			this.Label_6 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_6.Name = "Label_6";
			this.Label_7 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_7.Name = "Label_7";
			this.Label_8 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_8.Name = "Label_8";
			this.Label_9 = new Sce.PlayStation.HighLevel.UI.Label();
			this.Label_9.Name = "Label_9";
			this.BackButton = new Sce.PlayStation.HighLevel.UI.Button();
			this.BackButton.Name = "BackButton";
			// 
			// sceneBackgroundPanel
			// 
			this.sceneBackgroundPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.498039246f);
			// 
			// BackImageBox
			// 
			this.BackImageBox.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/bluebutton_168x64.png");
			// Stretch scales the image to whatever size SetWidgetLayout gives the box: 168x64 in
			// landscape, the size in the asset's file name, or 200x200 in portrait.
			this.BackImageBox.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			// 
			// Label_1
			// 
			this.Label_1.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			// Label_1 is the title at size 60 bold. The other labels use size 25, bold for
			// headings and regular for the entries beside them. These are only the starting fonts
			// that BackupFonts saves.
			this.Label_1.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,60,Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			// Clip cuts overflowing text instead of wrapping it, so each label stays one line high
			// inside its fixed-height box.
			this.Label_1.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_1.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.Label_1.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_2
			// 
			this.Label_2.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_2.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Label_2.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_2.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.Label_2.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_3
			// 
			this.Label_3.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_3.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Label_3.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			// Right alignment on heading labels 3, 5 and 7 pushes their text toward the 16-pixel
			// landscape gap. On the other side of that gap are entries 4, 6 and 8, which leave
			// HorizontalAlignment at its default.
			this.Label_3.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.Label_3.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_4
			// 
			this.Label_4.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_4.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Label_4.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_4.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_5
			// 
			this.Label_5.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_5.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Label_5.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_5.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.Label_5.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_6
			// 
			this.Label_6.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_6.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Label_6.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_6.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_7
			// 
			this.Label_7.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_7.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Label_7.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_7.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.Label_7.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_8
			// 
			this.Label_8.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_8.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Label_8.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_8.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// Label_9
			// 
			this.Label_9.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.Label_9.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Label_9.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Clip;
			this.Label_9.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.Label_9.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// 
			// BackButton
			// 
			this.BackButton.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.1176471f, 0.3137255f, 0.6078432f, 1f);
			// The text color components are 30, 80 and 155 out of 255.
			this.BackButton.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			// A filter color with alpha 0 keeps the button's own background from tinting anything,
			// letting the BackImageBox placed at the same rectangle provide the visible button
			// face.
			this.BackButton.BackgroundFilterColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 0f);
			// Children are added back to front, so later widgets draw over earlier ones. The
			// half-transparent black panel (alpha about 0.5) goes in first, and the image goes in
			// before the button it sits behind.
			this.RootWidget.AddChildLast(this.sceneBackgroundPanel);
			this.RootWidget.AddChildLast(this.BackImageBox);
			this.RootWidget.AddChildLast(this.Label_1);
			this.RootWidget.AddChildLast(this.Label_2);
			this.RootWidget.AddChildLast(this.Label_3);
			this.RootWidget.AddChildLast(this.Label_4);
			this.RootWidget.AddChildLast(this.Label_5);
			this.RootWidget.AddChildLast(this.Label_6);
			this.RootWidget.AddChildLast(this.Label_7);
			this.RootWidget.AddChildLast(this.Label_8);
			this.RootWidget.AddChildLast(this.Label_9);
			this.RootWidget.AddChildLast(this.BackButton);
			// Layout runs only after all children exist and are attached, because it touches every
			// widget field.
			SetWidgetLayout(orientation);
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:InitializeWidgetDefinition) @@@ */
			UpdateLanguage();
		}
		
		/// <summary>
		/// Public so the orientation can be switched after construction. It only moves, resizes,
		/// anchors and shows existing widgets, then stores the orientation in
		/// _currentLayoutOrientation.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:SetWidgetLayoutDefinition) @@@ */
			switch (orientation) {
			// Portrait uses a design size of 480x854, with fixed positions (Anchors.None) for
			// every widget except the background panel.
			case LayoutOrientation.Vertical:
				// Portrait Layout
				this.DesignWidth = 480;
				this.DesignHeight = 854;
				this.sceneBackgroundPanel.SetPosition(0, 0);
				this.sceneBackgroundPanel.SetSize(480, 854);
				// Anchored on all four sides so the panel keeps covering the whole scene when the
				// scene is resized.
				this.sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Top | Anchors.Right | Anchors.Bottom;
				this.sceneBackgroundPanel.Visible = true;
				this.BackImageBox.SetPosition(311, 313);
				this.BackImageBox.SetSize(200, 200);
				this.BackImageBox.Anchors = Anchors.None;
				this.BackImageBox.Visible = true;
				this.Label_1.SetPosition(319, 53);
				this.Label_1.SetSize(214, 36);
				this.Label_1.Anchors = Anchors.None;
				this.Label_1.Visible = true;
				this.Label_2.SetPosition(316, 127);
				this.Label_2.SetSize(214, 36);
				this.Label_2.Anchors = Anchors.None;
				this.Label_2.Visible = true;
				this.Label_3.SetPosition(319, 178);
				this.Label_3.SetSize(214, 36);
				this.Label_3.Anchors = Anchors.None;
				this.Label_3.Visible = true;
				this.Label_4.SetPosition(317, 232);
				this.Label_4.SetSize(214, 36);
				this.Label_4.Anchors = Anchors.None;
				this.Label_4.Visible = true;
				this.Label_5.SetPosition(317, 275);
				this.Label_5.SetSize(214, 36);
				this.Label_5.Anchors = Anchors.None;
				this.Label_5.Visible = true;
				this.Label_6.SetPosition(319, 327);
				this.Label_6.SetSize(214, 36);
				this.Label_6.Anchors = Anchors.None;
				this.Label_6.Visible = true;
				this.Label_7.SetPosition(314, 363);
				this.Label_7.SetSize(214, 36);
				this.Label_7.Anchors = Anchors.None;
				this.Label_7.Visible = true;
				this.Label_8.SetPosition(314, 399);
				this.Label_8.SetSize(214, 36);
				this.Label_8.Anchors = Anchors.None;
				this.Label_8.Visible = true;
				this.Label_9.SetPosition(312, 357);
				this.Label_9.SetSize(214, 36);
				this.Label_9.Anchors = Anchors.None;
				this.Label_9.Visible = true;
				this.BackButton.SetPosition(306, 396);
				this.BackButton.SetSize(214, 56);
				this.BackButton.Anchors = Anchors.None;
				this.BackButton.Visible = true;
				break;
			// Any orientation other than Vertical, including Horizontal, gets the 854x480
			// landscape layout.
			default:
				// Landscape Layout
				this.DesignWidth = 854;
				this.DesignHeight = 480;
				this.sceneBackgroundPanel.SetPosition(0, 0);
				this.sceneBackgroundPanel.SetSize(854, 480);
				this.sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Top | Anchors.Right | Anchors.Bottom;
				this.sceneBackgroundPanel.Visible = true;
				// Uses the same rectangle as BackButton; x = (854 - 168) / 2 = 343 centres both
				// horizontally.
				this.BackImageBox.SetPosition(343, 352);
				this.BackImageBox.SetSize(168, 64);
				this.BackImageBox.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
				this.BackImageBox.Visible = true;
				// Full-width labels use centered text; Label_1 alone is anchored to the top edge.
				this.Label_1.SetPosition(0, 40);
				this.Label_1.SetSize(854, 71);
				this.Label_1.Anchors = Anchors.Top;
				this.Label_1.Visible = true;
				this.Label_2.SetPosition(0, 120);
				this.Label_2.SetSize(854, 40);
				this.Label_2.Anchors = Anchors.None;
				this.Label_2.Visible = true;
				// Three two-column rows sit at y = 168, 208 and 248. Headings span x 0 to 416 and
				// entries start at 432. Each row is 40 high, so consecutive rows touch without
				// overlapping.
				this.Label_3.SetPosition(0, 168);
				this.Label_3.SetSize(416, 40);
				this.Label_3.Anchors = Anchors.None;
				this.Label_3.Visible = true;
				this.Label_4.SetPosition(432, 168);
				this.Label_4.SetSize(369, 40);
				this.Label_4.Anchors = Anchors.None;
				this.Label_4.Visible = true;
				this.Label_5.SetPosition(0, 208);
				this.Label_5.SetSize(416, 40);
				this.Label_5.Anchors = Anchors.None;
				this.Label_5.Visible = true;
				this.Label_6.SetPosition(432, 208);
				this.Label_6.SetSize(371, 40);
				this.Label_6.Anchors = Anchors.None;
				this.Label_6.Visible = true;
				this.Label_7.SetPosition(0, 248);
				this.Label_7.SetSize(416, 40);
				this.Label_7.Anchors = Anchors.None;
				this.Label_7.Visible = true;
				this.Label_8.SetPosition(432, 248);
				this.Label_8.SetSize(370, 40);
				this.Label_8.Anchors = Anchors.None;
				this.Label_8.Visible = true;
				// Label_9 starts 8 pixels below the last row, which ends at 248 + 40 = 288, and
				// the button follows at 352.
				this.Label_9.SetPosition(0, 296);
				this.Label_9.SetSize(854, 34);
				this.Label_9.Anchors = Anchors.None;
				this.Label_9.Visible = true;
				this.BackButton.SetPosition(343, 352);
				this.BackButton.SetSize(168, 64);
				this.BackButton.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
				this.BackButton.Visible = true;
				break;
			}
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:SetWidgetLayoutDefinition) @@@ */
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Re-reads every localized string through UIStringTable.Get, so it must run again after a
		/// language change. Labels 4, 6 and 8 hold fixed text, and labels 2 and 9 append a fixed
		/// suffix after the localized part; none of that fixed text changes with the language.
		/// </summary>
		public void UpdateLanguage()
		{
		/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:UpdateLanguageDefinition) @@@ */
			Label_1.Text = UIStringTable.Get(UIStringID.ID_CREDITSTITLE);
			Label_2.Text = UIStringTable.Get(UIStringID.ID_CREDITS1) + " Bluefield Interactive Inc.";
			Label_3.Text = UIStringTable.Get(UIStringID.ID_CREDITS2);
			Label_4.Text = "Jane Example";
			Label_5.Text = UIStringTable.Get(UIStringID.ID_CREDITS3);
			Label_6.Text = "John Sample";
			Label_7.Text = UIStringTable.Get(UIStringID.ID_CREDITS4);
			Label_8.Text = "Alex Placeholder (Sample Studio Inc.)";
			Label_9.Text = UIStringTable.Get(UIStringID.ID_CREDITS5) + " AudioSparx";
			BackButton.Text = UIStringTable.Get(UIStringID.ID_BACKBUTTON);
		/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:UpdateLanguageDefinition) @@@ */
		}

		/// <summary>
		/// Branches on the orientation stored by SetWidgetLayout; both branches are empty, so
		/// showing the scene changes nothing here.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:onShowingDefinition) @@@ */
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:onShowingDefinition) @@@ */
		}

		/// <summary>
		/// Same orientation switch as onShowing, with both branches empty.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:onShownDefinition) @@@ */
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
			/* @@@ sce.pg.csharp.genblock.GenAut.Block(CODEGEN:onShownDefinition) @@@ */
		}

		/// <summary>
		/// The order of these steps matters. Widgets must exist before their fonts are saved, and
		/// the fonts must be saved before OverrideFonts replaces them. Otherwise RestoreFonts would
		/// only return the override fonts.
		/// </summary>
		public Credits()
		{
			// Initialize widget
			InitializeWidget();
			
			// Override default UIFonts with customized FontAssets
			BackupFonts();
			OverrideFonts();

			// Register button event handler
			BackButton.ButtonAction += HandleBackButtonButtonAction;

		}
		
		/// <summary>
		/// Runs through BackButton.ButtonAction, registered in the constructor. It switches to the
		/// scene AppMain.OptionsMenuScene returns, using a 750 ms EaseOutQuad cross-fade.
		/// NextSceneFront = false keeps the incoming scene drawn behind the outgoing one during the
		/// fade.
		/// </summary>
		public void HandleBackButtonButtonAction(object sender, TouchEventArgs e)
		{
			// The kClick sound is started before the scene switch begins.
			ion.AudioSystem.Play((int)SoundId.kClick, false, 1f);
			
			// Transition to a new Scene
			UISystem.SetScene(AppMain.OptionsMenuScene(), new Sce.PlayStation.HighLevel.UI.CrossFadeTransition(750f, CrossFadeTransitionInterpolator.EaseOutQuad) { NextSceneFront = false });
		}
		
		/// <summary>
		/// Captures the fonts InitializeWidget assigned. If it ran after OverrideFonts it would
		/// store the override fonts instead, and RestoreFonts could no longer return to the system
		/// fonts.
		/// </summary>
		private void BackupFonts()
		{
			backButtonTextFont = BackButton.TextFont;
			label_1Font = Label_1.Font;
			label_2Font = Label_2.Font;
			label_3Font = Label_3.Font;
			label_4Font = Label_4.Font;
			label_5Font = Label_5.Font;
			label_6Font = Label_6.Font;
			label_7Font = Label_7.Font;
			label_8Font = Label_8.Font;
			label_9Font = Label_9.Font;
		}
		
		/// <summary>
		/// Assigns fonts read from AppMain.FrontendScene(), mirroring the bold and regular split
		/// set in InitializeWidget. The title gets openSansBold60, bold headings and the button get
		/// openSansBold26, and regular entries get openSans24.
		/// </summary>
		private void OverrideFonts()
		{
			BackButton.TextFont = AppMain.FrontendScene().openSansBold26;
			Label_1.Font = AppMain.FrontendScene().openSansBold60;
			Label_2.Font = AppMain.FrontendScene().openSansBold26;
			Label_3.Font = AppMain.FrontendScene().openSansBold26;
			Label_4.Font = AppMain.FrontendScene().openSans24;
			Label_5.Font = AppMain.FrontendScene().openSansBold26;
			Label_6.Font = AppMain.FrontendScene().openSans24;
			Label_7.Font = AppMain.FrontendScene().openSansBold26;
			Label_8.Font = AppMain.FrontendScene().openSans24;
			Label_9.Font = AppMain.FrontendScene().openSansBold26;
		}
		
		/// <summary>
		/// Puts back exactly the fonts BackupFonts saved; until BackupFonts has run, these fields
		/// are still null.
		/// </summary>
		private void RestoreFonts()
		{
			BackButton.TextFont = backButtonTextFont;
			Label_1.Font = label_1Font;
			Label_2.Font = label_2Font;
			Label_3.Font = label_3Font;
			Label_4.Font = label_4Font;
			Label_5.Font = label_5Font;
			Label_6.Font = label_6Font;
			Label_7.Font = label_7Font;
			Label_8.Font = label_8Font;
			Label_9.Font = label_9Font;
		}
		
		/// <summary>
		/// Japanese gets the saved system fonts back and every other index gets the override fonts;
		/// then the text is refreshed. For example, passing (int)UILanguage.Japanese sets Label_4
		/// to the regular system font at size 25, while any other index sets it to openSans24.
		/// Calling it repeatedly with the same index just reassigns the same fonts.
		/// </summary>
		public void ChangeLanguage(int languageIndex)
		{
			// Restore Original Fonts for non Latin-1 encoding languages, otherwise use the updated fonts
			if(languageIndex == (int)UILanguage.Japanese) {
				RestoreFonts();
			}else {
				OverrideFonts();
			}
			
			// Update Label
			UpdateLanguage();
		}
	}
}
