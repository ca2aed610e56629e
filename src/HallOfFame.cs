/*
 * Holds the game's translated UI text and the Hall of Fame scene that shows saved high scores.
 * UIStringTable keeps one row of strings per language and returns entries from the row of the
 * current language. HallOfFame builds its widgets, then reads its button text, title and eight
 * page names through that table, and swaps fonts when the language changes. Its eight
 * HighScorePage pages hold the points modes at indexes 0 to 3 and the timed modes at 4 to 7, and a
 * score change refreshes just the one matching page. HallOfFame.ChangeLanguage reads its new text
 * from the table, not from its index argument, so UIStringTable.UILanguage must be set first.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;
using ion;
using Sce.PlayStation.Core.Imaging;

namespace FlickHockey
{
	/// <summary>
	/// Static lookup of UI text: a two-level table indexed first by (int)UILanguage and then by
	/// (int)UIStringID, plus a cached reference to the row of the current language.
	/// </summary>
	public static class UIStringTable
	{
		/// <summary>
		/// Static field initializers run before the static constructor body, so textTable is
		/// already filled when it is indexed here. The first Get call therefore returns English
		/// text.
		/// </summary>
		static UIStringTable ()
		{
			defaultLanguageId = FlickHockey.UILanguage.English;
			currentLanguageId = defaultLanguageId;
			currentTable = textTable[(int)currentLanguageId];
		}

		/// <summary>
		/// Looks up the entry in the cached row by enum value, with no check. An id past the end of
		/// the row throws IndexOutOfRangeException. Every row must list its strings in UIStringID
		/// order, or a lookup returns another entry's text.
		/// </summary>
		public static string Get (UIStringID id)
		{
			return currentTable[(int)id];
		}

		/// <summary>
		/// Switching language only swaps which row currentTable points to. Text already placed on
		/// widgets stays as it is until a caller, such as HallOfFame.ChangeLanguage, reads it
		/// again.
		/// </summary>
		public static UILanguage UILanguage {
			get {
				return currentLanguageId;
			} set {
				// Setting the current language again is a no-op. A value with no matching row
				// throws IndexOutOfRangeException on the indexing below.
				if (currentLanguageId != value){
					currentLanguageId = value;
					// The pointer swap is not atomic, but we don't care.
					currentTable = textTable[(int)currentLanguageId];
				}
			}
		}

		/// <summary>
		/// Row of textTable for currentLanguageId, cached so that Get indexes only once. It is
		/// updated only together with currentLanguageId.
		/// </summary>
		static string[] currentTable;
		/// <summary>
		/// Language whose row currentTable holds; it is what the UILanguage property returns.
		/// </summary>
		static UILanguage currentLanguageId;
		/// <summary>
		/// Starting language; it is assigned and read only in the static constructor.
		/// </summary>
		static UILanguage defaultLanguageId;
		/// <summary>
		/// One row per language, in the order English, French, Italian, German, Spanish, Japanese.
		/// That order must match the UILanguage enum values, because the setter and the static
		/// constructor index rows by casting the enum. Each row is laid out by UIStringID, as the
		/// inline labels show.
		/// </summary>
		static string[][] textTable = {
			// English
			new string[] {
				/* ID_1PLAYER                      */ "1 Player",
				/* ID_2PLAYER                      */ "2 Player",
				/* ID_OPTIONS                      */ "Options",
				/* ID_OPTIONS_TITLE                */ "OPTIONS",
				/* ID_GAMETYPE                     */ "Game Type",
				/* ID_GAMETYPEPOINTS               */ "Points",
				/* ID_GAMETYPETIMED                */ "Timed",
				/* ID_BACKBUTTON                   */ "Back",
				/* ID_PLAYBUTTON                   */ "Play",
				/* ID_CREDITS                      */ "Credits",
				/* ID_CREDITS_TITLE                */ "CREDITS",
				/* ID_EASY                         */ "Easy",
				/* ID_MEDIUM                       */ "Medium",
				/* ID_HARD                         */ "Hard",
				/* ID_VOLUME                       */ "Volume",
				/* ID_PADDLEOFFSET                 */ "Paddle Offset",
				/* ID_VIEWSINGLEPLAYER             */ "Single Player View",
				/* ID_DIFFICULTY                   */ "Difficulty",
				/* ID_GOAL                         */ "GOAL!",
				/* ID_PLAYER_1_WIN                 */ "Player 1 Wins",
				/* ID_PLAYER_2_WIN                 */ "Player 2 Wins",
				/* ID_DRAW                         */ "It's a Draw",
				/* ID_HALLOFFAME                   */ "HALL OF FAME",
				/* ID_CONTINUE                     */ "Continue",
				/* ID_HIGHSCORE                    */ "High Scores",
				/* ID_DEVELOPED_BY                 */ "Developed by",
				/* ID_DESIGN_PROGRAMMING           */ "Design & Programming",
				/* ID_ADDITIONAL_PROGRAMMING       */ "Additional Programming",
				/* ID_ART                          */ "Art",
				/* ID_SOUND_CONTENT_BY             */ "Sound Content provided by",
				/* ID_MINUTES                      */ "Minutes",
				/* ID_PVP                          */ "PvP",
				/* ID_PLAYER                       */ "Player",
				/* ID_HAS_NEW_HIGHSCORE            */ "has a new high score",
				/* ID_ENTER_NAME                   */ "Please enter your name",
				/* ID_SCORE                        */ "Score",
				/* ID_PLAY                         */ "Play",
			},

			// French
			new string[] {
				/* ID_1PLAYER                      */ "1 joueur",
				/* ID_2PLAYER                      */ "2 joueurs",
				/* ID_OPTIONS                      */ "Options",
				/* ID_OPTIONS_TITLE                */ "OPTIONS",
				/* ID_GAMETYPE                     */ "Type de partie",
				/* ID_GAMETYPEPOINTS               */ "Points",
				/* ID_GAMETYPETIMED                */ "Chrono",
				/* ID_BACKBUTTON                   */ "Retour",
				/* ID_PLAYBUTTON                   */ "Jouer",
				/* ID_CREDITS                      */ "Générique",
				/* ID_CREDITS_TITLE                */ "GÉNÉRIQUE",
				/* ID_EASY                         */ "Facile",
				/* ID_MEDIUM                       */ "Moyen",
				/* ID_HARD                         */ "Difficile",
    			/* ID_VOLUME                       */ "Volume",
				/* ID_PADDLEOFFSET                 */ "Équilibrer la manette",
				/* ID_VIEWSINGLEPLAYER             */ "Vue solo",
				/* ID_DIFFICULTY                   */ "Difficulté",
				/* ID_GOAL                         */ "BUT !",
				/* ID_PLAYER_1_WIN                 */ "Le joueur 1 a gagné",
				/* ID_PLAYER_2_WIN                 */ "Le joueur 2 a gagné",
				/* ID_DRAW                         */ "Match nul",
				/* ID_HALLOFFAME                   */ "PANTHÉON", 
				/* ID_CONTINUE                     */ "Continuer",
				/* ID_HIGHSCORE                    */ "Scores Élevés",
				/* ID_DEVELOPED_BY                 */ "Développé par",
				/* ID_DESIGN_PROGRAMMING           */ "Conception et programmation",
				/* ID_ADDITIONAL_PROGRAMMING       */ "Programmation supplémentaire",
				/* ID_ART                          */ "Graphismes",
				/* ID_SOUND_CONTENT_BY             */ "Contenu audio fourni par",
				/* ID_MINUTES                      */ "Minutes",
				/* ID_PVP                          */ "Vs",
				/* ID_PLAYER                       */ "Joueur",
				/* ID_HAS_NEW_HIGHSCORE            */ "a obtenu un nouveau score élevé",
				/* ID_ENTER_NAME                   */ "Veuillez saisir votre nom",
				/* ID_SCORE                        */ "Score",
				/* ID_PLAY                         */ "Jouer",
			},

			// Italian
			new string[] {
				/* ID_1PLAYER                      */ "1 giocatore",
				/* ID_2PLAYER                      */ "2 giocatori",
				/* ID_OPTIONS                      */ "Opzioni",
				/* ID_OPTIONS_TITLE                */ "OPZIONI",
				/* ID_GAMETYPE                     */ "Tipo di partita",
				/* ID_GAMETYPEPOINTS               */ "Punteggio",
				/* ID_GAMETYPETIMED                */ "A tempo",
				/* ID_BACKBUTTON                   */ "Indietro",
				/* ID_PLAYBUTTON                   */ "Gioca",
				/* ID_CREDITS                      */ "Riconoscimenti",
				/* ID_CREDITS_TITLE                */ "RICONOSCIMENTI",
				/* ID_EASY                         */ "Facile",
				/* ID_MEDIUM                       */ "Media",
				/* ID_HARD                         */ "Difficile",
				/* ID_VOLUME                       */ "Volume",
				/* ID_PADDLEOFFSET                 */ "Offset paletta",
				/* ID_VIEWSINGLEPLAYER             */ "Visuale giocatore singolo",
				/* ID_DIFFICULTY                   */ "Difficoltà",
				/* ID_GOAL                         */ "GOL!",
				/* ID_PLAYER_1_WIN                 */ "Giocatore 1 vince",
				/* ID_PLAYER_2_WIN                 */ "Giocatore 2 vince",
				/* ID_DRAW                         */ "Pareggio",
				/* ID_HALLOFFAME                   */ "ALBO D'ONORE",
				/* ID_CONTINUE                     */ "Continua",
				/* ID_HIGHSCORE                    */ "Record",
				/* ID_DEVELOPED_BY                 */ "Sviluppato da",
				/* ID_DESIGN_PROGRAMMING           */ "Design e programmazione",
				/* ID_ADDITIONAL_PROGRAMMING       */ "Programmazione aggiuntiva",
				/* ID_ART                          */ "Grafica",
				/* ID_SOUND_CONTENT_BY             */ "Audio a cura di",
				/* ID_MINUTES                      */ "Minuti",
				/* ID_PVP                          */ "GvG",
				/* ID_PLAYER                       */ "Giocatore",
				/* ID_HAS_NEW_HIGHSCORE            */ "ha fatto un nuovo record",
				/* ID_ENTER_NAME                   */ "Inserisci il tuo nome",
				/* ID_SCORE                        */ "Punteggio",
				/* ID_PLAY                         */ "Gioca",
			},

			// German
			new string[] {
				/* ID_1PLAYER                      */ "1 Spieler",
				/* ID_2PLAYER                      */ "2 Spieler",
				/* ID_OPTIONS                      */ "Optionen",
				/* ID_OPTIONS_TITLE                */ "OPTIONEN",
				/* ID_GAMETYPE                     */ "Spielart",
				/* ID_GAMETYPEPOINTS               */ "nach Punkten",
				/* ID_GAMETYPETIMED                */ "auf Zeit",
				/* ID_BACKBUTTON                   */ "Zurück",
				/* ID_PLAYBUTTON                   */ "Spielen",
				/* ID_CREDITS                      */ "Mitwirkende",
				/* ID_CREDITS_TITLE                */ "MITWIRKENDE",
				/* ID_EASY                         */ "Leicht",
				/* ID_MEDIUM                       */ "Mittel",
				/* ID_HARD                         */ "Schwer",
				/* ID_VOLUME                       */ "Lautstärke",
				/* ID_PADDLEOFFSET                 */ "Paddle-Einstellung",
				/* ID_VIEWSINGLEPLAYER             */ "Einzelspieler-Sicht",
				/* ID_DIFFICULTY                   */ "Schwierigkeitsgrad",
				/* ID_GOAL                         */ "TOR!",
				/* ID_PLAYER_1_WIN                 */ "Spieler 1 gewinnt",
				/* ID_PLAYER_2_WIN                 */ "Spieler 2 gewinnt",
				/* ID_DRAW                         */ "Unentschieden",
				/* ID_HALLOFFAME                   */ "RUHMESHALLE",
				/* ID_CONTINUE                     */ "Weiter",
				/* ID_HIGHSCORE                    */ "Highscores",
				/* ID_DEVELOPED_BY                 */ "Entwickelt von",
				/* ID_DESIGN_PROGRAMMING           */ "Design & Programmierung",
				/* ID_ADDITIONAL_PROGRAMMING       */ "Zusätzliche Programmierung",
				/* ID_ART                          */ "Art",
				/* ID_SOUND_CONTENT_BY             */ "Klang-Inhalte von",
				/* ID_MINUTES                      */ "Minuten",
				/* ID_PVP                          */ "PvP",
				/* ID_PLAYER                       */ "Spieler",
				/* ID_HAS_NEW_HIGHSCORE            */ "hat einen neuen Highscore",
				/* ID_ENTER_NAME                   */ "Bitte gib deinen Namen ein",
				/* ID_SCORE                        */ "Punkte",
				/* ID_PLAY                         */ "Spielen",
			},

			// Spanish
			new string[] {
				/* ID_1PLAYER                      */ "1 jugador",
				/* ID_2PLAYER                      */ "2 jugadores",
				/* ID_OPTIONS                      */ "Opciones",
				/* ID_OPTIONS_TITLE                */ "OPCIONES",
				/* ID_GAMETYPE                     */ "Tipo de juego",
				/* ID_GAMETYPEPOINTS               */ "Por puntos",
				/* ID_GAMETYPETIMED                */ "Por tiempo",
				/* ID_BACKBUTTON                   */ "Atrás",
				/* ID_PLAYBUTTON                   */ "Jugar",
				/* ID_CREDITS                      */ "Créditos",
				/* ID_CREDITS_TITLE                */ "CRÉDITOS",
				/* ID_EASY                         */ "Fácil",
				/* ID_MEDIUM                       */ "Medio",
				/* ID_HARD                         */ "Difí\u00ADcil",
				/* ID_VOLUME                       */ "Volumen",
				/* ID_PADDLEOFFSET                 */ "Desplazar pala",
				/* ID_VIEWSINGLEPLAYER             */ "Vista de un jugador",
				/* ID_DIFFICULTY                   */ "Dificultad",
				/* ID_GOAL                         */ "íGOL!",
				/* ID_PLAYER_1_WIN                 */ "Gana el jugador 1",
				/* ID_PLAYER_2_WIN                 */ "Gana el jugador 2",
				/* ID_DRAW                         */ "Empate",
				/* ID_HALLOFFAME                   */ "SALÓN DE LA FAMA",
				/* ID_CONTINUE                     */ "Continuar",
				/* ID_HIGHSCORE                    */ "Récords",
				/* ID_DEVELOPED_BY                 */ "Desarrollado por",
				/* ID_DESIGN_PROGRAMMING           */ "Diseño y programación",
				/* ID_ADDITIONAL_PROGRAMMING       */ "Programación adicional",
				/* ID_ART                          */ "Grafismo",
				/* ID_SOUND_CONTENT_BY             */ "Sonido suministrado por",
				/* ID_MINUTES                      */ "Minutos",
				/* ID_PVP                          */ "Duelos",
				/* ID_PLAYER                       */ "El jugador",
				/* ID_HAS_NEW_HIGHSCORE            */ "tiene un nuevo récord.",
				/* ID_ENTER_NAME                   */ "Introduce tu nombre",
				/* ID_SCORE                        */ "Puntuación",
				/* ID_PLAY                         */ "Jugar",
			},

			// Japanese
			new string[] {
				/* ID_1PLAYER                      */ "1プレイヤー",
				/* ID_2PLAYER                      */ "2プレイヤー",
				/* ID_OPTIONS                      */ "オプション",
				/* ID_OPTIONS_TITLE                */ "オプション",
				/* ID_GAMETYPE                     */ "ゲームタイプ",
				/* ID_GAMETYPEPOINTS               */ "得点",
				/* ID_GAMETYPETIMED                */ "時間制限あり",
				/* ID_BACKBUTTON                   */ "戻る",
				/* ID_PLAYBUTTON                   */ "プレイ",
				/* ID_CREDITS                      */ "クレジット",
				/* ID_CREDITS_TITLE                */ "クレジット",
				/* ID_EASY                         */ "イージー",
				/* ID_MEDIUM                       */ "ミディアム",
				/* ID_HARD                         */ "ハード",
				/* ID_VOLUME                       */ "音量",
				/* ID_PADDLEOFFSET                 */ "パドルオフセット",
				/* ID_VIEWSINGLEPLAYER             */ "1人プレイでの視点",
				/* ID_DIFFICULTY                   */ "難易度",
				/* ID_GOAL                         */ "GOAL！",
				/* ID_PLAYER_1_WIN                 */ "1プレイヤーの勝利",
				/* ID_PLAYER_2_WIN                 */ "2プレイヤーの勝利",
				/* ID_DRAW                         */ "引き分けです",
				/* ID_HALLOFFAME                   */ "殿堂入り",
				/* ID_CONTINUE                     */ "続ける",
				/* ID_HIGHSCORE                    */ "ハイスコア",
				/* ID_DEVELOPED_BY                 */ "開発 by",
				/* ID_DESIGN_PROGRAMMING           */ "デザイン＆プログラミング",
				/* ID_ADDITIONAL_PROGRAMMING       */ "追加プログラミング",
				/* ID_ART                          */ "アート",
				/* ID_SOUND_CONTENT_BY             */ "サウンドコンテンツ提供 by",
				/* ID_MINUTES                      */ "Minutes",
				/* ID_PVP                          */ "PvP",
				/* ID_PLAYER                       */ "プレイヤー",
				/* ID_HAS_NEW_HIGHSCORE            */ "がハイスコア更新",
				/* ID_ENTER_NAME                   */ "名前を入力してください",
				/* ID_SCORE                        */ "スコア",
				/* ID_PLAY                         */ "プレイ",
			},
		};

	};

	/// <summary>
	/// Hall of Fame screen: a dimmed full-screen background, a paged panel of eight high-score
	/// tables, a back button drawn over an image, and a title label. It gets its text from
	/// UIStringTable and its default fonts from the frontend scene.
	/// </summary>
	public class HallOfFame : Scene
	{
		/// <summary>
		/// Full-screen panel filled with half-transparent black.
		/// </summary>
		private Panel sceneBackgroundPanel;
		/// <summary>
		/// Holds the eight HighScorePage pages. The page index decides the game mode: 0 to 2 are
		/// points by difficulty, 3 is points PvP, 4 to 6 are timed by difficulty and 7 is timed
		/// PvP.
		/// </summary>
		private PagePanel PagePanel_1;
		/// <summary>
		/// Supplies the visible face of the back button, which sits on top of it at the same
		/// position and size.
		/// </summary>
		private ImageBox BackImageBox;
		private Button BackButton;
		private Label PageNameLabel;
		/// <summary>
		/// Last orientation passed to SetWidgetLayout.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Title font created in InitializeWidget, saved by BackupFonts so that RestoreFonts can
		/// put it back for Japanese.
		/// </summary>
		private UIFont pageNameLabelFont;
		/// <summary>
		/// Back button font created in InitializeWidget, saved for the same reason as
		/// pageNameLabelFont.
		/// </summary>
		private UIFont backButtonTextFont;
		
		/// <summary>
		/// Initialization method.  This method is called by the constructor
		/// </summary>
		private void InitializeWidget()
		{
			// Always builds the landscape (854 x 480) layout, because any orientation other than
			// Vertical takes the default branch of SetWidgetLayout.
			this.InitializeWidget( LayoutOrientation.Horizontal );
		}
		// <summary>
		/// Initialization method.  This method is called by the constructor
		/// </summary>
		/// <param name="orientation">
		/// If AppMain used ProjectDatabase, a value of the enum type LayoutOrientation
		/// is passed. The type of the value is defined by the type of AppMain database object's Orientation member.
		/// The value of Orientation is also used.
		/// If AppMain did not use ProjectDatabase, a dummy argument is passed.
		/// </param>
		private void InitializeWidget( LayoutOrientation orientation )
		{
			// Widgets are created first, then styled, then attached to RootWidget, and only then
			// laid out. SetWidgetLayout and UpdateLanguage both expect every field to be non-null.
			this.sceneBackgroundPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			this.PagePanel_1 = new Sce.PlayStation.HighLevel.UI.PagePanel();
			this.BackImageBox = new Sce.PlayStation.HighLevel.UI.ImageBox();
			this.BackButton = new Sce.PlayStation.HighLevel.UI.Button();
			this.PageNameLabel = new Sce.PlayStation.HighLevel.UI.Label();
			
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			// Black at roughly half alpha, so the scene behind shows through dimmed.
			this.sceneBackgroundPanel.BackgroundColor = new UIColor( 0.0f, 0.0f, 0.0f, 0.498039185f );
			this.PagePanel_1.Name = "PagePanel_1";
			// Eight identical pages are added here. The constructor later fetches them by index
			// with GetPage and gives each its id and name, so the count must stay eight to match
			// indexes 0 to 7.
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.PagePanel_1.AddPage( new HighScorePage() );
			this.BackImageBox.Name = "BackImageBox";
			this.BackImageBox.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset( "/Application/assets/bluebutton_168x64.png" );
			this.BackImageBox.ImageScaleType = ImageScaleType.AspectInside;
			this.BackButton.Name = "BackButton";
			// This font is replaced straight away by OverrideFonts in the constructor. It survives
			// only as the backup that RestoreFonts uses for Japanese.
			this.BackButton.TextColor = new UIColor( 0.1176471f, 0.3137255f, 0.6078432f, 1.0f );
			this.BackButton.TextFont = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			// A fully transparent filter colour, so the button's own background does not cover
			// BackImageBox and the image shows as the button face.
			this.BackButton.BackgroundFilterColor = new UIColor( 1.0f, 1.0f, 1.0f, 0.0f );
			this.PageNameLabel.Name = "PageNameLabel";
			this.PageNameLabel.TextColor = new UIColor( 1.0f, 1.0f, 1.0f, 1.0f );
			// Like the button font, this bold 60 font is kept only as the backup for Japanese and
			// is overridden right after construction.
			this.PageNameLabel.Font = new UIFont( FontAlias.System, 60, FontStyle.Bold );
			// Allows a break between any two characters, so long titles, including Japanese ones
			// without spaces, can wrap inside the label width.
			this.PageNameLabel.LineBreak = LineBreak.Character;
			this.PageNameLabel.HorizontalAlignment = HorizontalAlignment.Center;
			this.PageNameLabel.VerticalAlignment = VerticalAlignment.Top;
			
			// The order of AddChildLast sets the drawing order: the background first, then the
			// pages, then the image, then the button over it, and the title last.
			this.RootWidget.AddChildLast( this.sceneBackgroundPanel );
			this.RootWidget.AddChildLast( this.PagePanel_1 );
			this.RootWidget.AddChildLast( this.BackImageBox );
			this.RootWidget.AddChildLast( this.BackButton );
			this.RootWidget.AddChildLast( this.PageNameLabel );
			
			SetWidgetLayout( orientation );
			// Sets the button and title text in the current language once the widgets exist.
			UpdateLanguage();
		}
		/// <summary>
		/// Sets the size, the position, the anchor and the visibility of all
		/// widgets based on screen orientation given as the cparameter.
		/// </summary>
		/// <param name="orientation">
		/// If AppMain used ProjectDatabase, a value of the enum type LayoutOrientation
		/// is passed. The type of the value is defined by the type of AppMain database object's Orientation member.
		/// The value of Orientation is also used.
		/// If AppMain did not use ProjectDatabase, a dummy argument is passed.
		/// </param>
		public void SetWidgetLayout( LayoutOrientation orientation )
		{
			// Only Vertical gets its own layout. Every other value falls through to the 854 x 480
			// landscape layout.
			switch( orientation ) {
				case LayoutOrientation.Vertical:
					// Portrait layout for a 480 x 854 design surface. Only the background panel
					// here is sized to the full screen.
					this.DesignWidth = 480.0f;
					this.DesignHeight = 854.0f;
					this.sceneBackgroundPanel.SetPosition( 0.0f, 0.0f );
					this.sceneBackgroundPanel.SetSize( 480.0f, 854.0f );
					this.sceneBackgroundPanel.Anchors = ( Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right );
					this.sceneBackgroundPanel.Visible = true;
					this.PagePanel_1.SetPosition( 252.0f, 128.0f );
					this.PagePanel_1.SetSize( 100.0f, 50.0f );
					this.PagePanel_1.Anchors = ( Anchors.None );
					this.PagePanel_1.Visible = true;
					this.BackImageBox.SetPosition( 321.0f, 323.0f );
					this.BackImageBox.SetSize( 200.0f, 200.0f );
					this.BackImageBox.Anchors = ( Anchors.None );
					this.BackImageBox.Visible = true;
					this.BackButton.SetPosition( 316.0f, 402.0f );
					this.BackButton.SetSize( 214.0f, 56.0f );
					this.BackButton.Anchors = ( Anchors.None );
					this.BackButton.Visible = true;
					this.PageNameLabel.SetPosition( 324.0f, 26.0f );
					this.PageNameLabel.SetSize( 214.0f, 36.0f );
					this.PageNameLabel.Anchors = ( Anchors.None );
					this.PageNameLabel.Visible = true;
					break;
				default:
					// Landscape layout for an 854 x 480 design surface.
					this.DesignWidth = 854.0f;
					this.DesignHeight = 480.0f;
					this.sceneBackgroundPanel.SetPosition( 0.0f, 0.0f );
					this.sceneBackgroundPanel.SetSize( 854.0f, 480.0f );
					// Anchored on all four sides, so the dimming panel stretches with the screen.
					this.sceneBackgroundPanel.Anchors = ( Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right );
					this.sceneBackgroundPanel.Visible = true;
					// The page area spans the full width, from y = 112 down to y = 344 (112 +
					// 232).
					this.PagePanel_1.SetPosition( 0.0f, 112.0f );
					this.PagePanel_1.SetSize( 854.0f, 232.0f );
					this.PagePanel_1.Anchors = ( Anchors.None );
					this.PagePanel_1.Visible = true;
					// Centred horizontally: (854 − 168) / 2 = 343. The image box and the button
					// below share exactly the same rectangle, so the touch area matches the drawn
					// image.
					this.BackImageBox.SetPosition( 343.0f, 352.0f );
					this.BackImageBox.SetSize( 168.0f, 64.0f );
					this.BackImageBox.Anchors = ( Anchors.Bottom | Anchors.Height | Anchors.Width );
					this.BackImageBox.Visible = true;
					this.BackButton.SetPosition( 343.0f, 352.0f );
					this.BackButton.SetSize( 168.0f, 64.0f );
					this.BackButton.Anchors = ( Anchors.Bottom | Anchors.Height | Anchors.Width );
					this.BackButton.Visible = true;
					// The title spans the full width from y = 40 to y = 112, ending where the page
					// panel starts, and its text is centred.
					this.PageNameLabel.SetPosition( 0.0f, 40.0f );
					this.PageNameLabel.SetSize( 854.0f, 72.0f );
					this.PageNameLabel.Anchors = ( Anchors.Top | Anchors.Height | Anchors.Width );
					this.PageNameLabel.Visible = true;
					break;
			}
			
			// Stored after the widgets have been placed.
			this._currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Refreshes only the back button text and the title. Page names are rebuilt separately in
		/// the constructor and in ChangePageNames. The text comes from the language currently set
		/// on UIStringTable.
		/// </summary>
		public void UpdateLanguage ()
		{
			BackButton.Text = UIStringTable.Get (UIStringID.ID_BACKBUTTON);
			PageNameLabel.Text = UIStringTable.Get (UIStringID.ID_HALLOFFAME);
		}
		
		/// <summary>
		/// This method is called just before the scene is shown on screen.
		/// </summary>
		private void onShowing( object sender, global::System.EventArgs e )
		{
			switch( this._currentLayoutOrientation ) {
				case LayoutOrientation.Vertical:
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// This method is called immediately after the scene is shown on screen.
		/// </summary>
		private void onShown( object sender, global::System.EventArgs e )
		{
			switch( this._currentLayoutOrientation ) {
				case LayoutOrientation.Vertical:
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Build order matters here. BackupFonts must run after InitializeWidget, to capture the
		/// fonts it created, and before OverrideFonts replaces them; otherwise RestoreFonts would
		/// put back the override fonts or nulls.
		/// </summary>
		public HallOfFame()
		{
			InitializeWidget();
			
			BackupFonts ();
			OverrideFonts ();

			// Each page gets an id equal to its index and a name of the form "mode (level)", for
			// example "Points (Easy)" in English. UpdateTable is called on each to fill in its
			// scores. PointsScoresChanged and TimedScoresChanged rely on this index layout.
			HighScorePage PointsEasy = (HighScorePage)PagePanel_1.GetPage(0);
			PointsEasy.SetId (0);
			PointsEasy.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_EASY) + ")");
			PointsEasy.UpdateTable ();

			HighScorePage PointsMedium = (HighScorePage)PagePanel_1.GetPage(1);
			PointsMedium.SetId (1);
			PointsMedium.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_MEDIUM) + ")");
			PointsMedium.UpdateTable ();

			HighScorePage PointsHard = (HighScorePage)PagePanel_1.GetPage(2);
			PointsHard.SetId (2);
			PointsHard.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_HARD) + ")");
			PointsHard.UpdateTable ();

			HighScorePage PointsPvP = (HighScorePage)PagePanel_1.GetPage(3);
			PointsPvP.SetId (3);
			PointsPvP.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_PVP) + ")");
			PointsPvP.UpdateTable ();

			HighScorePage TimedEasy = (HighScorePage)PagePanel_1.GetPage(4);
			TimedEasy.SetId (4);
			TimedEasy.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_EASY) + ")");
			TimedEasy.UpdateTable ();

			HighScorePage TimedMedium = (HighScorePage)PagePanel_1.GetPage(5);
			TimedMedium.SetId (5);
			TimedMedium.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_MEDIUM) + ")");
			TimedMedium.UpdateTable ();

			HighScorePage TimedHard = (HighScorePage)PagePanel_1.GetPage(6);
			TimedHard.SetId (6);
			TimedHard.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_HARD) + ")");
			TimedHard.UpdateTable ();

			HighScorePage TimedPvP = (HighScorePage)PagePanel_1.GetPage(7);
			TimedPvP.SetId (7);
			TimedPvP.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_PVP) + ")");
			TimedPvP.UpdateTable ();

		
			// Subscribed once, in the constructor, so each press runs the handler a single time.
			BackButton.ButtonAction += HandleBackButtonButtonAction;
		}

		/// <summary>
		/// Copies the fonts set in InitializeWidget into fields, so that RestoreFonts can bring
		/// them back later.
		/// </summary>
		private void BackupFonts ()
		{
			pageNameLabelFont = PageNameLabel.Font;
			backButtonTextFont = BackButton.TextFont;
		}

		/// <summary>
		/// Puts in the shared bold fonts held by the frontend scene. The constructor calls it, and
		/// so does ChangeLanguage for every language except Japanese.
		/// </summary>
		private void OverrideFonts ()
		{
			PageNameLabel.Font = AppMain.FrontendScene ().openSansBold60;
			BackButton.TextFont = AppMain.FrontendScene ().openSansBold26;
		}

		/// <summary>
		/// Undoes OverrideFonts. It only gives back the original fonts if BackupFonts has already
		/// run, which the constructor guarantees.
		/// </summary>
		private void RestoreFonts ()
		{
			PageNameLabel.Font = pageNameLabelFont;
			BackButton.TextFont = backButtonTextFont;
		}
		
		/// <summary>
		/// The languageIndex argument only picks the fonts and is passed on to the pages. All
		/// displayed text is read back from UIStringTable, so with the wrong language set there,
		/// the fonts and the text can disagree.
		/// </summary>
		public void ChangeLanguage (int languageIndex)
		{
			// Japanese is also the position of its table in textTable. For that language the
			// fonts saved by BackupFonts are put back. Every other language gets the shared fonts
			// from the frontend scene.
			if (languageIndex == (int)UILanguage.Japanese) {
				// Put back the fonts built in InitializeWidget.
				RestoreFonts ();
			} else {
				OverrideFonts ();
			}

			// Fonts are swapped before the text is refreshed, so the new strings come out in the
			// chosen font.
			UpdateLanguage ();
			ChangePageNames (languageIndex);
		}

		/// <summary>
		/// Rebuilds the name of each page with the same index-to-mode mapping as the constructor,
		/// after passing languageIndex to the page. UpdateTable is not called here, so the score
		/// rows are not reloaded.
		/// </summary>
		private void ChangePageNames (int languageIndex)
		{
			HighScorePage PointsEasy = (HighScorePage)PagePanel_1.GetPage(0);
			PointsEasy.ChangeLanguage (languageIndex);
			// For example, with French set in UIStringTable, this name becomes "Points (Facile)".
			PointsEasy.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_EASY) + ")");

			HighScorePage PointsMedium = (HighScorePage)PagePanel_1.GetPage(1);
			PointsMedium.ChangeLanguage (languageIndex);
			PointsMedium.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_MEDIUM) + ")");

			HighScorePage PointsHard = (HighScorePage)PagePanel_1.GetPage(2);
			PointsHard.ChangeLanguage (languageIndex);
			PointsHard.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_HARD) + ")");

			HighScorePage PointsPvP = (HighScorePage)PagePanel_1.GetPage(3);
			PointsPvP.ChangeLanguage (languageIndex);
			PointsPvP.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS) + " (" + UIStringTable.Get (UIStringID.ID_PVP) + ")");

			HighScorePage TimedEasy = (HighScorePage)PagePanel_1.GetPage(4);
			TimedEasy.ChangeLanguage (languageIndex);
			TimedEasy.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_EASY) + ")");

			HighScorePage TimedMedium = (HighScorePage)PagePanel_1.GetPage(5);
			TimedMedium.ChangeLanguage (languageIndex);
			TimedMedium.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_MEDIUM) + ")");

			HighScorePage TimedHard = (HighScorePage)PagePanel_1.GetPage(6);
			TimedHard.ChangeLanguage (languageIndex);
			TimedHard.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_HARD) + ")");

			HighScorePage TimedPvP = (HighScorePage)PagePanel_1.GetPage(7);
			TimedPvP.ChangeLanguage (languageIndex);
			TimedPvP.SetName (UIStringTable.Get(UIStringID.ID_GAMETYPETIMED) + " (" + UIStringTable.Get (UIStringID.ID_PVP) + ")");
		}
		
		/// <summary>
		/// Plays the click sound and then cross-fades back to the options menu over 750 ms.
		/// </summary>
		public void HandleBackButtonButtonAction(object sender, TouchEventArgs e)
		{
			// Play UI Slide Sound
			AudioSystem.Play((int)SoundId.kClick, false, 1.0f);

			// The options scene is fetched from AppMain, not created here.
			OptionsMenu optionsMenu = AppMain.OptionsMenuScene();
			CrossFadeTransition transition = new CrossFadeTransition(750.0f, 
			                                                         CrossFadeTransitionInterpolator.EaseOutQuad);
			// With false, the next scene is not drawn in front, so the Hall of Fame stays on top
			// and fades out over the options menu.
			transition.NextSceneFront = false;
			UISystem.SetScene(optionsMenu, transition);
		}
		/// <summary>
		/// Called after a points-mode score changes, to reload just the table it affects. In single
		/// player, the saved Difficulty value is used directly as the page index, so 0, 1 and 2
		/// pick the Easy, Medium and Hard points pages; otherwise page 3, points PvP, is used.
		/// </summary>
		public void PointsScoresChanged()
		{
			HighScorePage currentHighScore;
			if (AppMain.HighScoreScene ().SinglePlayer) {
				// This relies on Difficulty values matching page indexes 0 to 2 as set up in the
				// constructor.
				currentHighScore = (HighScorePage)PagePanel_1.GetPage (AppMain.loadSaveManager.optionsData.Difficulty);
			} else {
				currentHighScore = (HighScorePage)PagePanel_1.GetPage (3);
			}
			currentHighScore.UpdateTable ();
		}
		/// <summary>
		/// Timed counterpart of PointsScoresChanged. The timed pages start at index 4, so single
		/// player uses Difficulty + 4 (for example, Difficulty 2 gives page 6, timed Hard), and two
		/// players use page 7, timed PvP.
		/// </summary>
		public void TimedScoresChanged()
		{
			HighScorePage currentHighScore;
			if (AppMain.HighScoreScene ().SinglePlayer) {
				currentHighScore = (HighScorePage)PagePanel_1.GetPage (AppMain.loadSaveManager.optionsData.Difficulty + 4);
			} else {
				currentHighScore = (HighScorePage)PagePanel_1.GetPage (7);
			}
			// Only the selected page reloads its scores; the other seven keep what they showed
			// before.
			currentHighScore.UpdateTable ();
		}
	}
}
