/*
 * Runs an in-game overlay with two sets of pause, play and quit buttons: a default set and an
 * "Alt" set with their own icons. The constructor builds all six buttons, lays them out for
 * horizontal orientation and then attaches the touch handlers. Pause hides its own button, shows
 * play and quit, and pauses the game. Play reverses that and unpauses. Quit crossfades to the
 * frontend scene and resets the game to attract mode. Each handler touches only its own set, and
 * EnableDefaultState or EnableAltState chooses which set's pause button is shown.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using ion;

namespace FlickHockey {
	public class InGameMenu : Scene
	{
		private Button PauseButton;
		private Button QuitButton;
		private Button PlayButton;
		private Button PauseButtonAlt;
		private Button PlayButtonAlt;
		private Button QuitButtonAlt;
		/// <summary>
		/// Holds the orientation last passed to SetWidgetLayout; onShowing and onShown switch on
		/// it, but every branch there is empty.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		private void InitializeWidget()
		{	
			// The parameterless overload always starts in horizontal layout, so the default branch
			// of SetWidgetLayout applies.
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Create each of the widgets
			PauseButton = new Button();
			PauseButton.Name = "PauseButton";
			
			QuitButton = new Button();
			QuitButton.Name = "QuitButton";

			PlayButton = new Button();
			PlayButton.Name = "PlayButton";

			PauseButtonAlt = new Button();
			PauseButtonAlt.Name = "PauseButtonAlt";
			
			PlayButtonAlt = new Button();
			PlayButtonAlt.Name = "PlayButtonAlt";

			QuitButtonAlt = new Button();
			QuitButtonAlt.Name = "QuitButtonAlt";

			PauseButton.IconImage = new ImageAsset("/Application/assets/PauseButton.png");
			// All six filter colours have an alpha of zero; PauseButton alone uses black rather
			// than white.
			PauseButton.BackgroundFilterColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 0.000000f);

			QuitButton.IconImage = new ImageAsset("/Application/assets/MenuButton.png");
			QuitButton.BackgroundFilterColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);

			PlayButton.IconImage = new ImageAsset("/Application/assets/PlayButton.png");
			PlayButton.BackgroundFilterColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);

			PauseButtonAlt.IconImage = new ImageAsset("/Application/assets/PauseButtonRot.png");
			PauseButtonAlt.BackgroundFilterColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);

			PlayButtonAlt.IconImage = new ImageAsset("/Application/assets/PlayButtonRot.png");
			PlayButtonAlt.BackgroundFilterColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);

			QuitButtonAlt.IconImage = new ImageAsset("/Application/assets/MenuButtonRot.png");
			QuitButtonAlt.BackgroundFilterColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);


			// Add the widgets to the scene in back to front order
			RootWidget.AddChildLast(PauseButton);
			RootWidget.AddChildLast(QuitButton);
			RootWidget.AddChildLast(PlayButton);
			// The Alt buttons go in after the default ones, so where positions match, as with
			// PauseButton and PauseButtonAlt at (625, -15) in vertical layout, the Alt button is
			// drawn in front.
			RootWidget.AddChildLast(PauseButtonAlt);
			RootWidget.AddChildLast(PlayButtonAlt);
			RootWidget.AddChildLast(QuitButtonAlt);
			
			// Change any widget properties that depend on the layout orientation
			SetWidgetLayout(orientation);
			
			// Update the scene widgets based on the current language
			UpdateLanguage();
		}
				
		/// <summary>
		/// Expects the buttons to exist already, so it can only run after InitializeWidget has
		/// created them. Any orientation other than Vertical takes the default landscape branch.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
				case LayoutOrientation.Vertical:
				
					// In this branch every button is made visible, so both sets show together
					// until EnableDefaultState or EnableAltState narrows them down.
					DesignWidth = 480;
					DesignHeight = 854;
				
					PauseButton.SetPosition(625.000000f, -15.000000f);
					PauseButton.SetSize(214.000000f, 56.000000f);
					PauseButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					PauseButton.Visible = true;

					QuitButton.SetPosition(0.000000f, 1.000000f);
					QuitButton.SetSize(214.000000f, 56.000000f);
					QuitButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					QuitButton.Visible = true;

					PlayButton.SetPosition(426.000000f, 230.000000f);
					PlayButton.SetSize(214.000000f, 56.000000f);
					PlayButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					PlayButton.Visible = true;

					PauseButtonAlt.SetPosition(625.000000f, -15.000000f);
					PauseButtonAlt.SetSize(214.000000f, 56.000000f);
					PauseButtonAlt.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					PauseButtonAlt.Visible = true;

					PlayButtonAlt.SetPosition(426.000000f, 230.000000f);
					PlayButtonAlt.SetSize(214.000000f, 56.000000f);
					PlayButtonAlt.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					PlayButtonAlt.Visible = true;

					QuitButtonAlt.SetPosition(0.000000f, 1.000000f);
					QuitButtonAlt.SetSize(214.000000f, 56.000000f);
					QuitButtonAlt.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					QuitButtonAlt.Visible = true;

					break;

				default:
				
					// After this branch only PauseButton is visible, which matches what
					// EnableDefaultState sets.
					DesignWidth = 854;
					DesignHeight = 480;
				
					// PauseButton and PlayButton share one right-anchored 64x64 slot and swap
					// visibility. 774 + 64 = 838 leaves a 16-pixel margin against the 854 width,
					// the same as QuitButton's 16-pixel offset on the left.
					PauseButton.SetPosition(774.000000f, 16.000000f);
					PauseButton.SetSize(64.000000f, 64.000000f);
					PauseButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Right | Anchors.Width;
					PauseButton.Visible = true;

					QuitButton.SetPosition(16.000000f, 16.000000f);
					QuitButton.SetSize(64.000000f, 64.000000f);
					QuitButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					QuitButton.Visible = false;

					PlayButton.SetPosition(774.000000f, 16.000000f);
					PlayButton.SetSize(64.000000f, 64.000000f);
					PlayButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Right | Anchors.Width;
					PlayButton.Visible = false; 

					// The Alt pause and play buttons share a bottom slot: 416 + 64 = 480 meets the
					// bottom edge, and 384 + 86/2 = 427 centres it on the 854 width.
					PauseButtonAlt.SetPosition(384.000000f, 416.000000f);
					PauseButtonAlt.SetSize(86.000000f, 64.000000f);
					PauseButtonAlt.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
					PauseButtonAlt.Visible = false;

					PlayButtonAlt.SetPosition(384.000000f, 416.000000f);
					PlayButtonAlt.SetSize(86.000000f, 64.000000f);
					PlayButtonAlt.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
					PlayButtonAlt.Visible = false;

					// Top-centre slot: 395 + 64/2 = 427, the same centre line as the bottom Alt
					// buttons.
					QuitButtonAlt.SetPosition(395.000000f, 0.000000f);
					QuitButtonAlt.SetSize(64.000000f, 64.000000f);
					QuitButtonAlt.Anchors = Anchors.Top | Anchors.Height | Anchors.Width;
					QuitButtonAlt.Visible = false;

					break;
			}
			
			// Stored after the switch, so the field also records orientations that fell through to
			// the default branch.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Called once at the end of InitializeWidget; its body is empty, so no widget changes.
		/// </summary>
		public void UpdateLanguage()
		{

		}
		
		private void onShowing(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
				case LayoutOrientation.Horizontal:
					break;
				default:
					break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
				case LayoutOrientation.Horizontal:
					break;
				default:
					break;
			}

		}

		public InGameMenu()
		{
			InitializeWidget();

			// Handlers are attached only after InitializeWidget, because the button fields are
			// null until then.
			PauseButton.ButtonAction += HandlePauseButtonButtonAction;
			PlayButton.ButtonAction += HandlePlayButtonButtonAction;
			QuitButton.ButtonAction += HandleQuitButtonAction;
			PauseButtonAlt.ButtonAction += HandleAltPauseButtonButtonAction;
			PlayButtonAlt.ButtonAction += HandleAltPlayButtonButtonAction;
			QuitButtonAlt.ButtonAction += HandleAltQuitButtonAction;
		}

		/// <summary>
		/// Selects the default set: only its pause button shows, and every Alt button is hidden.
		/// </summary>
		public void EnableDefaultState ()
		{
			PauseButton.Visible = true;
			PauseButtonAlt.Visible = false;

			PlayButton.Visible = false;
			PlayButtonAlt.Visible = false;

			QuitButton.Visible = false;
			QuitButtonAlt.Visible = false;
		}

		/// <summary>
		/// Selects the Alt set: only PauseButtonAlt shows.
		/// </summary>
		public void EnableAltState ()
		{
			PauseButton.Visible = false;
			PauseButtonAlt.Visible = true;
			
			PlayButton.Visible = false;
			PlayButtonAlt.Visible = false;
			
			QuitButton.Visible = false;
			QuitButtonAlt.Visible = false;
		}

		/// <summary>
		/// Undoes HandlePauseButtonButtonAction, returning the default set to its unpaused look
		/// before resuming the game.
		/// </summary>
		private void HandlePlayButtonButtonAction(object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false, 1);
			PauseButton.Visible = true;
			PlayButton.Visible = false;
			QuitButton.Visible = false;

			AppMain.Game().UnPause();
		}

		/// <summary>
		/// While paused, play and quit are shown in place of pause, so the player can resume or
		/// leave.
		/// </summary>
		private void HandlePauseButtonButtonAction(object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false, 1);
			PauseButton.Visible = false;
			PlayButton.Visible = true;
			QuitButton.Visible = true;

			// Pause game
			AppMain.Game().Pause();
		}

		/// <summary>
		/// Starts the crossfade first, then unpauses and resets the game. Finally it puts the
		/// default set back in its unpaused look, so the menu starts correctly when next shown.
		/// </summary>
		public void HandleQuitButtonAction(object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false, 1);
			
			Frontend scene = AppMain.FrontendScene();
			UISystem.SetScene(scene, new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseOutQuad) { NextSceneFront = false });

			// Reset the game and go back to title
			AppMain.Game().UnPause();
			AppMain.Game().Reset(Game.GameType.kAttractMode);
			PauseButton.Visible = true;
			PlayButton.Visible = false;
			QuitButton.Visible = false;
		}

		/// <summary>
		/// Same as the default play handler, but changes only the Alt buttons.
		/// </summary>
		private void HandleAltPlayButtonButtonAction(object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false, 1);
			PauseButtonAlt.Visible = true;
			PlayButtonAlt.Visible = false;
			QuitButtonAlt.Visible = false;
			
			AppMain.Game().UnPause();
		}
		
		private void HandleAltPauseButtonButtonAction(object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false, 1);
			PauseButtonAlt.Visible = false;
			PlayButtonAlt.Visible = true;
			QuitButtonAlt.Visible = true;
			
			// Pause game
			AppMain.Game().Pause();
		}
		
		/// <summary>
		/// Mirrors HandleQuitButtonAction, but restores only the Alt set; the default set's
		/// visibility is left as it was.
		/// </summary>
		public void HandleAltQuitButtonAction(object sender, TouchEventArgs e)
		{
			AudioSystem.Play((int)SoundId.kClick, false, 1);
			
			Frontend scene = AppMain.FrontendScene();
			UISystem.SetScene(scene, new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseOutQuad) { NextSceneFront = false });
			
			// Reset the game and go back to title
			AppMain.Game().UnPause();
			AppMain.Game().Reset(Game.GameType.kAttractMode);
			PauseButtonAlt.Visible = true;
			PlayButtonAlt.Visible = false;
			QuitButtonAlt.Visible = false;
		}

		/// <summary>
		/// Clears the game's IgnoreTouch flag, as HandleEffectEffectStopped also does.
		/// </summary>
		public void RemoveMessage ()
		{
			AppMain.Game().IgnoreTouch = false;
		}

		private void HandleEffectEffectStopped (object sender, EventArgs e)
		{
			AppMain.Game().IgnoreTouch = false;
		}

		public void HideHUD()
		{
		}

		/// <summary>
		/// Switches to the high score scene with the same 750.0f ease-out crossfade the quit
		/// handlers use; the game itself is not reset here.
		/// </summary>
		public void EndGame()
		{
			HighScore scene = AppMain.HighScoreScene();
			UISystem.SetScene(scene, new CrossFadeTransition(750.0f, CrossFadeTransitionInterpolator.EaseOutQuad) { NextSceneFront = false });
		}
	}
}
