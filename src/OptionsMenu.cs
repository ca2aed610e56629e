/*
 * Builds and runs the options screen, a UI scene whose sliders and radio-style check boxes edit
 * the shared AppMain.loadSaveManager.optionsData record. The constructor's order matters:
 * InitializeWidget creates the widget tree, lays it out and fills default texts; BackupFonts then
 * captures those system fonts before OverrideFonts swaps in fonts held by the frontend scene; the
 * handlers are attached; and InitializeData finally copies the saved options into the controls and
 * their captions. From then on each handler writes its change straight into optionsData, and
 * within this class only the Back button asks the load/save manager to save. ChangeLanguage
 * switches between the backed-up and frontend fonts and reapplies the texts, and SetWidgetLayout
 * can reposition every widget for either orientation.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
namespace FlickHockey {
    using Vector2 = Sce.PlayStation.Core.Vector2;
    using Vector3 = Sce.PlayStation.Core.Vector3;
    using Vector4 = Sce.PlayStation.Core.Vector4;

    /// <summary>
    /// A Scene whose three buttons each sit over an image box of the same graphic. It has three
    /// groups of radio-style check boxes: game type, view and end condition. In each group the
    /// change handlers also clear the other members themselves.
    /// </summary>
    public class OptionsMenu : Scene {
        private Panel sceneBackgroundPanel;
        private ImageBox BackImageBox;
        private Button BackButton;
        private ImageBox HighScoresImageBox;
        private Button HighScoresButton;
        private ImageBox CreditsImageBox;
        private Button CreditsButton;
        /// <summary>
        /// Difficulty, paddle offset and volume each pair a slider with a caption that shows the
        /// current value; the slider handlers keep both the caption and optionsData in step with
        /// the thumb.
        /// </summary>
        private Slider DifficultySlider;
        private Slider PaddleOffsetSlider;
        private Slider VolumeSlider;
        /// <summary>
        /// The same three boxes choose the end condition for both game types. In points mode they
        /// stand for 3, 5 and 7 points, and in timed mode for 1, 2 and 3 minutes. EndLabelLow,
        /// EndLabelMid and EndLabelHi carry the matching digits.
        /// </summary>
        private CheckBox EndSelectLow;
        private CheckBox EndSelectMid;
        private CheckBox EndSelectHi;
        private Label EndLabelMid;
        private Label EndLabelHi;
        private Label EndLabelLow;
        private Label EndLabel;
        private Panel SelectPanel;
        private Label DifficultyLabel;
        private Label PaddleOffsetLabel;
        private Label VolumeLabel;
        private CheckBox ViewSelect3D;
        private Label ViewLabel2;
        private Label ViewLabel3;
        private CheckBox ViewSelect2D;
        private Label ViewLabel1;
        private Panel ViewPanel;
        /// <summary>
        /// Timed and points boxes form the game-type group; the handler for each one unchecks the
        /// other and flips optionsData.TimedGame.
        /// </summary>
        private CheckBox TimedGameSelect;
        private CheckBox PointsGameSelect;
        private Label GameTypeLabel3;
        private Label GameTypeLabel1;
        private Label GameTypeLabel2;
        private Panel GameTypePanel;
        private Label PageNameLabel;
        /// <summary>
        /// Holds the orientation most recently passed to SetWidgetLayout.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;
        /// <summary>
        /// These fonts are the ones InitializeWidget gave each widget. BackupFonts saves them here
        /// so that RestoreFonts can put them back after OverrideFonts has replaced them.
        /// </summary>
        private UIFont pageNameLabelFont;
        private UIFont backButtonTextFont;
        private UIFont highScoresButtonTextFont;
        private UIFont creditButtonTextFont;
        private UIFont gameTypeLabel1Font;
        private UIFont gameTypeLabel2Font;
        private UIFont gameTypeLabel3Font;
        private UIFont endLabelFont, endLabelLowFont, endLabelMidFont, endLabelHiFont;
        private UIFont viewLabel1Font, viewLabel2Font, viewLabel3Font;
        private UIFont difficultyLabelFont, volumeLabelFont, paddleOffsetLabelFont;

        /// <summary>
        /// The constructor calls this parameterless form, so the scene is always built first in the
        /// landscape layout.
        /// </summary>
        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Creates every widget, gives each one a Name equal to its field name, styles it, nests
        /// the check boxes and their captions into three panels and adds everything to RootWidget.
        /// It then lays the widgets out and fills in their texts. It must run before any other
        /// member touches a widget field, since those fields are null until they are assigned here.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            sceneBackgroundPanel = new Panel();
            sceneBackgroundPanel.Name = "sceneBackgroundPanel";
            BackImageBox = new ImageBox();
            BackImageBox.Name = "BackImageBox";
            BackButton = new Button();
            BackButton.Name = "BackButton";
            HighScoresImageBox = new ImageBox();
            HighScoresImageBox.Name = "HighScoresImageBox";
            HighScoresButton = new Button();
            HighScoresButton.Name = "HighScoresButton";
            CreditsImageBox = new ImageBox();
            CreditsImageBox.Name = "CreditsImageBox";
            CreditsButton = new Button();
            CreditsButton.Name = "CreditsButton";
            DifficultySlider = new Slider();
            DifficultySlider.Name = "DifficultySlider";
            PaddleOffsetSlider = new Slider();
            PaddleOffsetSlider.Name = "PaddleOffsetSlider";
            VolumeSlider = new Slider();
            VolumeSlider.Name = "VolumeSlider";
            EndSelectLow = new CheckBox();
            EndSelectLow.Name = "EndSelectLow";
            EndSelectMid = new CheckBox();
            EndSelectMid.Name = "EndSelectMid";
            EndSelectHi = new CheckBox();
            EndSelectHi.Name = "EndSelectHi";
            EndLabelMid = new Label();
            EndLabelMid.Name = "EndLabelMid";
            EndLabelHi = new Label();
            EndLabelHi.Name = "EndLabelHi";
            EndLabelLow = new Label();
            EndLabelLow.Name = "EndLabelLow";
            EndLabel = new Label();
            EndLabel.Name = "EndLabel";
            SelectPanel = new Panel();
            SelectPanel.Name = "SelectPanel";
            DifficultyLabel = new Label();
            DifficultyLabel.Name = "DifficultyLabel";
            PaddleOffsetLabel = new Label();
            PaddleOffsetLabel.Name = "PaddleOffsetLabel";
            VolumeLabel = new Label();
            VolumeLabel.Name = "VolumeLabel";
            ViewSelect3D = new CheckBox();
            ViewSelect3D.Name = "ViewSelect3D";
            ViewLabel2 = new Label();
            ViewLabel2.Name = "ViewLabel2";
            ViewLabel3 = new Label();
            ViewLabel3.Name = "ViewLabel3";
            ViewSelect2D = new CheckBox();
            ViewSelect2D.Name = "ViewSelect2D";
            ViewLabel1 = new Label();
            ViewLabel1.Name = "ViewLabel1";
            ViewPanel = new Panel();
            ViewPanel.Name = "ViewPanel";
            TimedGameSelect = new CheckBox();
            TimedGameSelect.Name = "TimedGameSelect";
            PointsGameSelect = new CheckBox();
            PointsGameSelect.Name = "PointsGameSelect";
            GameTypeLabel3 = new Label();
            GameTypeLabel3.Name = "GameTypeLabel3";
            GameTypeLabel1 = new Label();
            GameTypeLabel1.Name = "GameTypeLabel1";
            GameTypeLabel2 = new Label();
            GameTypeLabel2.Name = "GameTypeLabel2";
            GameTypePanel = new Panel();
            GameTypePanel.Name = "GameTypePanel";
            PageNameLabel = new Label();
            PageNameLabel.Name = "PageNameLabel";

            // A half-transparent black backdrop, alpha about 0.5, that covers the whole scene
            // behind every other widget.
            sceneBackgroundPanel.BackgroundColor = new UIColor(0.00f, 0.00f, 0.00f, 0.49803922f);

            // All three image boxes load the same button graphic. AspectInside fits that graphic
            // within the box while keeping its proportions.
            BackImageBox.Image = new ImageAsset("/Application/assets/bluebutton_168x64.png");
            BackImageBox.ImageScaleType = ImageScaleType.AspectInside;

            // All three buttons share this text colour. The background filter colour has zero
            // alpha, so the visible face comes from the image box added just before the button.
            BackButton.TextColor = new UIColor(0.11764706f, 0.3137255f, 0.60784316f, 1.00f);
            // This 25-point system font is the one BackupFonts stores and RestoreFonts brings back
            // for Japanese. In the constructor, OverrideFonts replaces it straight away.
            BackButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            BackButton.BackgroundFilterColor = new UIColor(1.00f, 1.00f, 1.00f, 0.00f);

            HighScoresImageBox.Image = new ImageAsset("/Application/assets/bluebutton_168x64.png");
            HighScoresImageBox.ImageScaleType = ImageScaleType.AspectInside;

            HighScoresButton.TextColor = new UIColor(0.11764706f, 0.3137255f, 0.60784316f, 1.00f);
            HighScoresButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            HighScoresButton.BackgroundFilterColor = new UIColor(1.00f, 1.00f, 1.00f, 0.00f);

            CreditsImageBox.Image = new ImageAsset("/Application/assets/bluebutton_168x64.png");
            CreditsImageBox.ImageScaleType = ImageScaleType.AspectInside;

            CreditsButton.TextColor = new UIColor(0.11764706f, 0.3137255f, 0.60784316f, 1.00f);
            CreditsButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            CreditsButton.BackgroundFilterColor = new UIColor(1.00f, 1.00f, 1.00f, 0.00f);

            // Difficulty is a three-position slider: a step of 1 over the range 0 to 2 allows only
            // 0, 1 and 2, which the handlers map to easy, medium and hard. The value of 1 set here
            // is only a starting point that InitializeData overwrites from optionsData.
            DifficultySlider.MinValue = 0.00f;
            DifficultySlider.MaxValue = 2.00f;
            DifficultySlider.Value = 1.00f;
            DifficultySlider.Step = 1.00f;

            // Paddle offset moves in whole steps from 0 to 20, starting at 5; InitializeData
            // replaces that start with the saved value.
            PaddleOffsetSlider.MinValue = 0.00f;
            PaddleOffsetSlider.MaxValue = 20.00f;
            PaddleOffsetSlider.Value = 5.00f;
            PaddleOffsetSlider.Step = 1.00f;

            // Volume moves in whole steps from 0 to 10, starting at 7; this is also overwritten by
            // the saved options.
            VolumeSlider.MinValue = 0.00f;
            VolumeSlider.MaxValue = 10.00f;
            VolumeSlider.Value = 7.00f;
            VolumeSlider.Step = 1.00f;

            // The end-condition boxes exclude one another because the EndSelect handlers clear the
            // other two. Mid starts checked to match the default caption 5 that UpdateLanguage
            // gives it.
            EndSelectLow.Style = CheckBoxStyle.RadioButton;
            EndSelectMid.Style = CheckBoxStyle.RadioButton;
            EndSelectMid.Checked = true;
            EndSelectHi.Style = CheckBoxStyle.RadioButton;

            // Each of the three digit captions under the end-condition boxes uses a 14-point
            // centered font. Character line breaking lets a caption wrap even when it contains no
            // spaces.
            EndLabelMid.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            EndLabelMid.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            EndLabelMid.LineBreak = LineBreak.Character;
            EndLabelMid.HorizontalAlignment = HorizontalAlignment.Center;

            EndLabelHi.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            EndLabelHi.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            EndLabelHi.LineBreak = LineBreak.Character;
            EndLabelHi.HorizontalAlignment = HorizontalAlignment.Center;

            EndLabelLow.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            EndLabelLow.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            EndLabelLow.LineBreak = LineBreak.Character;
            EndLabelLow.HorizontalAlignment = HorizontalAlignment.Center;

            // The heading for the end-condition group is 16-point, slightly larger than the digit
            // captions beneath it.
            EndLabel.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            EndLabel.Font = new UIFont(FontAlias.System, 16, FontStyle.Regular);
            EndLabel.LineBreak = LineBreak.Character;
            EndLabel.HorizontalAlignment = HorizontalAlignment.Center;

            // A transparent container. Clip confines its children's drawing to the panel's
            // rectangle, and SetWidgetLayout positions those children relative to this panel
            // rather than to the scene.
            SelectPanel.BackgroundColor = new UIColor(0.00f, 0.00f, 0.00f, 0.00f);
            SelectPanel.Clip = true;
            SelectPanel.AddChildLast(EndSelectLow);
            SelectPanel.AddChildLast(EndSelectMid);
            SelectPanel.AddChildLast(EndSelectHi);
            SelectPanel.AddChildLast(EndLabelMid);
            SelectPanel.AddChildLast(EndLabelHi);
            SelectPanel.AddChildLast(EndLabelLow);
            SelectPanel.AddChildLast(EndLabel);

            // The difficulty, paddle-offset and volume captions sit under their sliders.
            // InitializeData and the slider handlers rewrite their text with the current value.
            DifficultyLabel.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            DifficultyLabel.Font = new UIFont(FontAlias.System, 16, FontStyle.Regular);
            DifficultyLabel.LineBreak = LineBreak.Character;
            DifficultyLabel.HorizontalAlignment = HorizontalAlignment.Center;

            PaddleOffsetLabel.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            PaddleOffsetLabel.Font = new UIFont(FontAlias.System, 16, FontStyle.Regular);
            PaddleOffsetLabel.LineBreak = LineBreak.Character;
            PaddleOffsetLabel.HorizontalAlignment = HorizontalAlignment.Center;

            VolumeLabel.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            VolumeLabel.Font = new UIFont(FontAlias.System, 16, FontStyle.Regular);
            VolumeLabel.LineBreak = LineBreak.Character;
            VolumeLabel.HorizontalAlignment = HorizontalAlignment.Center;

            // The view pair starts on 3D, but InitializeData sets both boxes again from
            // optionsData.View3D.
            ViewSelect3D.Style = CheckBoxStyle.RadioButton;
            ViewSelect3D.Checked = true;

            // According to the texts set in UpdateLanguage, ViewLabel2 captions the 3D box,
            // ViewLabel3 the 2D box and ViewLabel1 heads the group.
            ViewLabel2.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            ViewLabel2.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            ViewLabel2.LineBreak = LineBreak.Character;
            ViewLabel2.HorizontalAlignment = HorizontalAlignment.Center;

            ViewLabel3.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            ViewLabel3.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            ViewLabel3.LineBreak = LineBreak.Character;
            ViewLabel3.HorizontalAlignment = HorizontalAlignment.Center;

            // The 2D box starts unchecked; its handler and the 3D handler each clear the other box
            // to keep one choice.
            ViewSelect2D.Style = CheckBoxStyle.RadioButton;

            ViewLabel1.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            ViewLabel1.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            ViewLabel1.LineBreak = LineBreak.Character;
            ViewLabel1.HorizontalAlignment = HorizontalAlignment.Center;

            // The second transparent clipping container holds the view pair and its captions.
            ViewPanel.BackgroundColor = new UIColor(0.00f, 0.00f, 0.00f, 0.00f);
            ViewPanel.Clip = true;
            ViewPanel.AddChildLast(ViewSelect3D);
            ViewPanel.AddChildLast(ViewLabel2);
            ViewPanel.AddChildLast(ViewLabel3);
            ViewPanel.AddChildLast(ViewSelect2D);
            ViewPanel.AddChildLast(ViewLabel1);

            // The game-type pair starts on points. This matches the points heading and the 3/5/7
            // digits that UpdateLanguage gives the end-condition group.
            TimedGameSelect.Style = CheckBoxStyle.RadioButton;

            PointsGameSelect.Style = CheckBoxStyle.RadioButton;
            PointsGameSelect.Checked = true;

            // GameTypeLabel1 is the group heading, while GameTypeLabel2 and GameTypeLabel3 caption
            // the points and timed boxes.
            GameTypeLabel3.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            GameTypeLabel3.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            GameTypeLabel3.LineBreak = LineBreak.Character;
            GameTypeLabel3.HorizontalAlignment = HorizontalAlignment.Center;

            GameTypeLabel1.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            GameTypeLabel1.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            GameTypeLabel1.LineBreak = LineBreak.Character;
            GameTypeLabel1.HorizontalAlignment = HorizontalAlignment.Center;

            GameTypeLabel2.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            GameTypeLabel2.Font = new UIFont(FontAlias.System, 14, FontStyle.Regular);
            GameTypeLabel2.LineBreak = LineBreak.Character;
            GameTypeLabel2.HorizontalAlignment = HorizontalAlignment.Center;

            // The third transparent clipping container holds the game-type pair and its captions.
            GameTypePanel.BackgroundColor = new UIColor(0.00f, 0.00f, 0.00f, 0.00f);
            GameTypePanel.Clip = true;
            GameTypePanel.AddChildLast(TimedGameSelect);
            GameTypePanel.AddChildLast(PointsGameSelect);
            GameTypePanel.AddChildLast(GameTypeLabel3);
            GameTypePanel.AddChildLast(GameTypeLabel1);
            GameTypePanel.AddChildLast(GameTypeLabel2);

            // The page title uses a 60-point bold font. It is centered horizontally and pinned to
            // the top of its rectangle.
            PageNameLabel.TextColor = new UIColor(1.00f, 1.00f, 1.00f, 1.00f);
            PageNameLabel.Font = new UIFont(FontAlias.System, 60, FontStyle.Bold);
            PageNameLabel.LineBreak = LineBreak.Character;
            PageNameLabel.HorizontalAlignment = HorizontalAlignment.Center;
            PageNameLabel.VerticalAlignment = VerticalAlignment.Top;

            // RootWidget draws its children in the order they are added. The backdrop therefore
            // goes first, and each Button is added after its ImageBox so that it lies on top.
            RootWidget.AddChildLast(sceneBackgroundPanel);
            RootWidget.AddChildLast(BackImageBox);
            RootWidget.AddChildLast(BackButton);
            RootWidget.AddChildLast(HighScoresImageBox);
            RootWidget.AddChildLast(HighScoresButton);
            RootWidget.AddChildLast(CreditsImageBox);
            RootWidget.AddChildLast(CreditsButton);
            RootWidget.AddChildLast(DifficultySlider);
            RootWidget.AddChildLast(PaddleOffsetSlider);
            RootWidget.AddChildLast(VolumeSlider);
            RootWidget.AddChildLast(SelectPanel);
            RootWidget.AddChildLast(DifficultyLabel);
            RootWidget.AddChildLast(PaddleOffsetLabel);
            RootWidget.AddChildLast(VolumeLabel);
            RootWidget.AddChildLast(ViewPanel);
            RootWidget.AddChildLast(GameTypePanel);
            RootWidget.AddChildLast(PageNameLabel);

            // This is the scene's own transition; the button handlers in this class pass a
            // CrossFadeTransition of their own when leaving.
            Transition = new SlideTransition();

            // Layout and texts are applied only once every widget is in the tree, because
            // SetWidgetLayout and UpdateLanguage set properties on each of them.
            SetWidgetLayout(orientation);

            UpdateLanguage();
        }

        /// <summary>
        /// Sets DesignWidth/DesignHeight and, for every widget, its position, size, anchors and
        /// visibility. Vertical selects the 480 by 854 portrait set, and any other value falls into
        /// the landscape branch. Each branch assigns all widgets, so a later call fully replaces
        /// the earlier layout. Children of SelectPanel, ViewPanel and GameTypePanel are positioned
        /// relative to their panel.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            if (orientation == LayoutOrientation.Vertical)
            {
                // The portrait design size is 480 wide by 854 high.
                DesignWidth = 480;
                DesignHeight = 854;

                sceneBackgroundPanel.SetPosition(0f, 0f);
                sceneBackgroundPanel.SetSize(480f, 854f);
                // Anchoring on all four sides lets the backdrop stretch with the scene when the
                // screen differs from the design size.
                sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Right | Anchors.Top | Anchors.Bottom;
                sceneBackgroundPanel.Visible = true;

                BackImageBox.SetPosition(97f, 311f);
                BackImageBox.SetSize(200f, 200f);
                // With Anchors.None, the portrait image boxes keep no edge or size fixed when the
                // scene is resized.
                BackImageBox.Anchors = Anchors.None;
                BackImageBox.Visible = true;

                BackButton.SetPosition(76f, 328f);
                BackButton.SetSize(214f, 56f);
                // The Top, Left, Width and Height anchors keep this widget's distance from the
                // top-left corner and its size fixed under a resize.
                BackButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                BackButton.Visible = true;

                HighScoresImageBox.SetPosition(319f, 311f);
                HighScoresImageBox.SetSize(200f, 200f);
                HighScoresImageBox.Anchors = Anchors.None;
                HighScoresImageBox.Visible = true;

                HighScoresButton.SetPosition(316f, 366f);
                HighScoresButton.SetSize(214f, 56f);
                HighScoresButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                HighScoresButton.Visible = true;

                CreditsImageBox.SetPosition(547f, 311f);
                CreditsImageBox.SetSize(200f, 200f);
                CreditsImageBox.Anchors = Anchors.None;
                CreditsImageBox.Visible = true;

                CreditsButton.SetPosition(506f, 366f);
                CreditsButton.SetSize(214f, 56f);
                CreditsButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                CreditsButton.Visible = true;

                DifficultySlider.SetPosition(85f, 107f);
                DifficultySlider.SetSize(362f, 58f);
                DifficultySlider.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                DifficultySlider.Visible = true;

                PaddleOffsetSlider.SetPosition(89f, 179f);
                PaddleOffsetSlider.SetSize(362f, 58f);
                PaddleOffsetSlider.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                PaddleOffsetSlider.Visible = true;

                VolumeSlider.SetPosition(89f, 263f);
                VolumeSlider.SetSize(362f, 58f);
                VolumeSlider.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                VolumeSlider.Visible = true;

                EndSelectLow.SetPosition(284f, 120f);
                EndSelectLow.SetSize(56f, 56f);
                EndSelectLow.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndSelectLow.Visible = true;

                EndSelectMid.SetPosition(378f, 120f);
                EndSelectMid.SetSize(56f, 56f);
                EndSelectMid.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndSelectMid.Visible = true;

                EndSelectHi.SetPosition(476f, 124f);
                EndSelectHi.SetSize(56f, 56f);
                EndSelectHi.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndSelectHi.Visible = true;

                EndLabelMid.SetPosition(215f, 159f);
                EndLabelMid.SetSize(214f, 36f);
                EndLabelMid.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabelMid.Visible = true;

                EndLabelHi.SetPosition(-69f, 39f);
                EndLabelHi.SetSize(214f, 36f);
                EndLabelHi.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabelHi.Visible = true;

                EndLabelLow.SetPosition(215f, 159f);
                EndLabelLow.SetSize(214f, 36f);
                EndLabelLow.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabelLow.Visible = true;

                EndLabel.SetPosition(306f, 188f);
                EndLabel.SetSize(214f, 36f);
                EndLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabel.Visible = true;

                SelectPanel.SetPosition(249f, 66f);
                SelectPanel.SetSize(100f, 100f);
                SelectPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                SelectPanel.Visible = true;

                DifficultyLabel.SetPosition(100f, 260f);
                DifficultyLabel.SetSize(214f, 36f);
                DifficultyLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                DifficultyLabel.Visible = true;

                PaddleOffsetLabel.SetPosition(513f, 264f);
                PaddleOffsetLabel.SetSize(214f, 36f);
                PaddleOffsetLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                PaddleOffsetLabel.Visible = true;

                VolumeLabel.SetPosition(320f, 330f);
                VolumeLabel.SetSize(214f, 36f);
                VolumeLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                VolumeLabel.Visible = true;

                ViewSelect3D.SetPosition(632f, 124f);
                ViewSelect3D.SetSize(56f, 56f);
                ViewSelect3D.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewSelect3D.Visible = true;

                ViewLabel2.SetPosition(530f, 170f);
                ViewLabel2.SetSize(214f, 36f);
                ViewLabel2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewLabel2.Visible = true;

                ViewLabel3.SetPosition(609f, 170f);
                ViewLabel3.SetSize(214f, 36f);
                ViewLabel3.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewLabel3.Visible = true;

                ViewSelect2D.SetPosition(688f, 124f);
                ViewSelect2D.SetSize(56f, 56f);
                ViewSelect2D.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewSelect2D.Visible = true;

                ViewLabel1.SetPosition(581f, 112f);
                ViewLabel1.SetSize(214f, 36f);
                ViewLabel1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewLabel1.Visible = true;

                ViewPanel.SetPosition(609f, 120f);
                ViewPanel.SetSize(100f, 100f);
                ViewPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewPanel.Visible = true;

                TimedGameSelect.SetPosition(79f, 4f);
                TimedGameSelect.SetSize(56f, 56f);
                TimedGameSelect.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                TimedGameSelect.Visible = true;

                PointsGameSelect.SetPosition(23f, 4f);
                PointsGameSelect.SetSize(56f, 56f);
                PointsGameSelect.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                PointsGameSelect.Visible = true;

                GameTypeLabel3.SetPosition(0f, 50f);
                GameTypeLabel3.SetSize(214f, 36f);
                GameTypeLabel3.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypeLabel3.Visible = true;

                GameTypeLabel1.SetPosition(-27f, -7f);
                GameTypeLabel1.SetSize(214f, 36f);
                GameTypeLabel1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypeLabel1.Visible = true;

                GameTypeLabel2.SetPosition(-78f, 50f);
                GameTypeLabel2.SetSize(214f, 36f);
                GameTypeLabel2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypeLabel2.Visible = true;

                GameTypePanel.SetPosition(609f, 120f);
                GameTypePanel.SetSize(100f, 100f);
                GameTypePanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypePanel.Visible = true;

                PageNameLabel.SetPosition(319f, 50f);
                PageNameLabel.SetSize(214f, 36f);
                PageNameLabel.Anchors = Anchors.None;
                PageNameLabel.Visible = true;
            }
            else
            {
                // The landscape design size is 854 by 480, and this branch is the one the
                // constructor uses.
                DesignWidth = 854;
                DesignHeight = 480;

                sceneBackgroundPanel.SetPosition(0f, 0f);
                sceneBackgroundPanel.SetSize(854f, 480f);
                sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Right | Anchors.Top | Anchors.Bottom;
                sceneBackgroundPanel.Visible = true;

                // Each landscape button shares its image box's exact rectangle, 168 by 64, so the
                // image is drawn as the button face. The row starts at x 160, 343 and 526, which
                // leaves 15-pixel gaps (160 + 168 = 328, then 343).
                BackImageBox.SetPosition(160f, 352f);
                BackImageBox.SetSize(168f, 64f);
                // Bottom and Height anchors keep the button row at its distance from the lower
                // edge. Back is also anchored to the left, Credits to the right, and High Scores
                // to neither side.
                BackImageBox.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
                BackImageBox.Visible = true;

                BackButton.SetPosition(160f, 352f);
                BackButton.SetSize(168f, 64f);
                BackButton.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Left | Anchors.Width;
                BackButton.Visible = true;

                HighScoresImageBox.SetPosition(343f, 352f);
                HighScoresImageBox.SetSize(168f, 64f);
                HighScoresImageBox.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
                HighScoresImageBox.Visible = true;

                HighScoresButton.SetPosition(343f, 352f);
                HighScoresButton.SetSize(168f, 64f);
                HighScoresButton.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Width;
                HighScoresButton.Visible = true;

                CreditsImageBox.SetPosition(526f, 352f);
                CreditsImageBox.SetSize(168f, 64f);
                CreditsImageBox.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                CreditsImageBox.Visible = true;

                CreditsButton.SetPosition(526f, 352f);
                CreditsButton.SetSize(168f, 64f);
                CreditsButton.Anchors = Anchors.Bottom | Anchors.Height | Anchors.Right | Anchors.Width;
                CreditsButton.Visible = true;

                // The three sliders share y 256 with a height of 58, and their captions start at y
                // 314 (256 + 58), just below each track. Difficulty is on the left, volume in the
                // middle and paddle offset on the right.
                DifficultySlider.SetPosition(119f, 256f);
                DifficultySlider.SetSize(168f, 58f);
                DifficultySlider.Anchors = Anchors.Height | Anchors.Left | Anchors.Width;
                DifficultySlider.Visible = true;

                // Anchoring to the right keeps the paddle-offset slider and its caption at their
                // distance from the right edge, mirroring difficulty on the left.
                PaddleOffsetSlider.SetPosition(567f, 256f);
                PaddleOffsetSlider.SetSize(168f, 58f);
                PaddleOffsetSlider.Anchors = Anchors.Height | Anchors.Right | Anchors.Width;
                PaddleOffsetSlider.Visible = true;

                // With no left or right anchor, the volume slider keeps only its width and height;
                // like its caption, it is anchored to neither side.
                VolumeSlider.SetPosition(342f, 256f);
                VolumeSlider.SetSize(167f, 58f);
                VolumeSlider.Anchors = Anchors.Height | Anchors.Width;
                VolumeSlider.Visible = true;

                // Inside SelectPanel, the boxes are 39 square at x 19, 81 and 142, roughly 61
                // apart. They start at y 25, below the 22-high heading EndLabel.
                EndSelectLow.SetPosition(19f, 25f);
                EndSelectLow.SetSize(39f, 39f);
                EndSelectLow.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndSelectLow.Visible = true;

                EndSelectMid.SetPosition(81f, 25f);
                EndSelectMid.SetSize(39f, 39f);
                EndSelectMid.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndSelectMid.Visible = true;

                EndSelectHi.SetPosition(142f, 25f);
                EndSelectHi.SetSize(39f, 39f);
                EndSelectHi.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndSelectHi.Visible = true;

                // Each digit caption starts at y 64, directly below its box (25 + 39), and takes
                // the box's x and width so it sits under it.
                EndLabelMid.SetPosition(81f, 64f);
                EndLabelMid.SetSize(39f, 22f);
                EndLabelMid.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabelMid.Visible = true;

                EndLabelHi.SetPosition(141f, 64f);
                EndLabelHi.SetSize(39f, 22f);
                EndLabelHi.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabelHi.Visible = true;

                EndLabelLow.SetPosition(19f, 64f);
                EndLabelLow.SetSize(39f, 22f);
                EndLabelLow.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabelLow.Visible = true;

                // The heading spans the panel's full 200 width at the top, so its centered text is
                // centered over the three boxes.
                EndLabel.SetPosition(0f, 0f);
                EndLabel.SetSize(200f, 22f);
                EndLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                EndLabel.Visible = true;

                // All three group panels sit at y 140 and are 86 high (the caption row's 64 plus
                // its height of 22). Game type is on the left at x 90, end condition in the middle
                // at 327 and view on the right at 567.
                SelectPanel.SetPosition(327f, 140f);
                SelectPanel.SetSize(200f, 86f);
                SelectPanel.Anchors = Anchors.Height | Anchors.Width;
                SelectPanel.Visible = true;

                DifficultyLabel.SetPosition(103f, 314f);
                DifficultyLabel.SetSize(200f, 22f);
                DifficultyLabel.Anchors = Anchors.Height | Anchors.Left | Anchors.Width;
                DifficultyLabel.Visible = true;

                // The captions under the sliders share y 314 and height 22, and use the same side
                // anchors as their sliders, so each caption moves with its slider.
                PaddleOffsetLabel.SetPosition(567f, 314f);
                PaddleOffsetLabel.SetSize(168f, 22f);
                PaddleOffsetLabel.Anchors = Anchors.Height | Anchors.Right | Anchors.Width;
                PaddleOffsetLabel.Visible = true;

                VolumeLabel.SetPosition(343f, 314f);
                VolumeLabel.SetSize(168f, 22f);
                VolumeLabel.Anchors = Anchors.Height | Anchors.Width;
                VolumeLabel.Visible = true;

                // In the view pair, the 3D box is at x 20 and the 2D box at 104. Their captions
                // sit under them at y 64 and the heading runs across the top.
                ViewSelect3D.SetPosition(20f, 25f);
                ViewSelect3D.SetSize(39f, 39f);
                ViewSelect3D.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewSelect3D.Visible = true;

                ViewLabel2.SetPosition(10f, 64f);
                ViewLabel2.SetSize(55f, 22f);
                ViewLabel2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewLabel2.Visible = true;

                ViewLabel3.SetPosition(98f, 64f);
                ViewLabel3.SetSize(56f, 22f);
                ViewLabel3.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewLabel3.Visible = true;

                ViewSelect2D.SetPosition(104f, 25f);
                ViewSelect2D.SetSize(39f, 39f);
                ViewSelect2D.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewSelect2D.Visible = true;

                ViewLabel1.SetPosition(0f, 0f);
                ViewLabel1.SetSize(168f, 22f);
                ViewLabel1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ViewLabel1.Visible = true;

                ViewPanel.SetPosition(567f, 140f);
                ViewPanel.SetSize(168f, 86f);
                ViewPanel.Anchors = Anchors.Height | Anchors.Right | Anchors.Width;
                ViewPanel.Visible = true;

                // In the game-type pair, the points box is on the left at x 43 and the timed box
                // on the right at 143. GameTypeLabel2 and GameTypeLabel3 sit under them at y 64.
                TimedGameSelect.SetPosition(143f, 25f);
                TimedGameSelect.SetSize(39f, 39f);
                TimedGameSelect.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                TimedGameSelect.Visible = true;

                PointsGameSelect.SetPosition(43f, 25f);
                PointsGameSelect.SetSize(39f, 39f);
                PointsGameSelect.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                PointsGameSelect.Visible = true;

                GameTypeLabel3.SetPosition(121f, 64f);
                GameTypeLabel3.SetSize(83f, 22f);
                GameTypeLabel3.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypeLabel3.Visible = true;

                // The heading starts at x 36 and is 154 wide, so it covers both boxes below it.
                GameTypeLabel1.SetPosition(36f, 0f);
                GameTypeLabel1.SetSize(154f, 22f);
                GameTypeLabel1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypeLabel1.Visible = true;

                GameTypeLabel2.SetPosition(5f, 64f);
                GameTypeLabel2.SetSize(116f, 22f);
                GameTypeLabel2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypeLabel2.Visible = true;

                GameTypePanel.SetPosition(90f, 140f);
                GameTypePanel.SetSize(204f, 86f);
                GameTypePanel.Anchors = Anchors.Height | Anchors.Left | Anchors.Width;
                GameTypePanel.Visible = true;

                // The title spans the full 854 width, so center alignment places it in the middle
                // of the screen.
                PageNameLabel.SetPosition(0f, 40f);
                PageNameLabel.SetSize(854f, 66f);
                PageNameLabel.Anchors = Anchors.Top;
                PageNameLabel.Visible = true;
            }
            // The orientation is recorded after either branch has finished.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Puts the current language's strings from UIStringTable onto every captioned widget. The
        /// digits and the 3D/2D captions are fixed strings that are not looked up. The
        /// end-condition captions are set to their points-mode values: digits 3, 5 and 7 with the
        /// points heading.
        /// </summary>
        public void UpdateLanguage()
        {
            BackButton.Text = UIStringTable.Get (UIStringID.ID_BACKBUTTON);
            HighScoresButton.Text = UIStringTable.Get (UIStringID.ID_HIGHSCORES);
            CreditsButton.Text = UIStringTable.Get (UIStringID.ID_CREDITS);
            // These fixed digits pair with EndSelectMid, Hi and Low in the same way
            // UpdateTimedAndPoints maps Points 5, 7 and 3.
            EndLabelMid.Text = "5";
            EndLabelHi.Text = "7";
            EndLabelLow.Text = "3";
            EndLabel.Text = UIStringTable.Get (UIStringID.ID_GAMETYPEPOINTS);
            DifficultyLabel.Text = UIStringTable.Get (UIStringID.ID_MEDIUM);
            PaddleOffsetLabel.Text = UIStringTable.Get (UIStringID.ID_PADDLEOFFSET);
            VolumeLabel.Text = UIStringTable.Get (UIStringID.ID_VOLUME);
            ViewLabel2.Text = "3D";
            ViewLabel3.Text = "2D";
            ViewLabel1.Text = UIStringTable.Get (UIStringID.ID_VIEWTYPE);
            GameTypeLabel3.Text = UIStringTable.Get (UIStringID.ID_GAMETYPETIMED);
            GameTypeLabel1.Text = UIStringTable.Get (UIStringID.ID_GAMETYPE);
            GameTypeLabel2.Text = UIStringTable.Get (UIStringID.ID_GAMETYPEPOINTS);
            PageNameLabel.Text = UIStringTable.Get (UIStringID.ID_OPTIONSTITLE);
        }

        private void onShowing (object sender, EventArgs e)
        {

        }

        private void onShown (object sender, EventArgs e)
        {

        }


        public OptionsMenu ()
        {
            // Initialize the widgets
            InitializeWidget ();
        
            // BackupFonts must run before OverrideFonts. In the reverse order, the backups would
            // hold the frontend fonts and RestoreFonts could no longer return the widgets to the
            // system fonts.
            BackupFonts ();
            OverrideFonts ();
        
            // Register for button events
            BackButton.ButtonAction += HandleBackButtonButtonAction;
            // Each button plays a click and changes scene; the Back button also saves first.
            HighScoresButton.ButtonAction += HandleHighScoresButtonButtonAction;
            CreditsButton.ButtonAction += HandleCreditsButtonButtonAction;
            // ValueChanging and ValueChanged go to the same handler, so the caption and
            // optionsData follow the thumb while it is dragged, not only when it is released.
            DifficultySlider.ValueChanged += HandleDifficultySliderValueChanged;
            DifficultySlider.ValueChanging += HandleDifficultySliderValueChanged;
            PaddleOffsetSlider.ValueChanged += HandlePaddleOffsetSliderValueChanged;
            PaddleOffsetSlider.ValueChanging += HandlePaddleOffsetSliderValueChanged;
            VolumeSlider.ValueChanged += HandleVolumeSliderValueChanged;
            VolumeSlider.ValueChanging += HandleVolumeSliderValueChanged;
            // The CheckedChanged handlers keep each group to one checked box and store the choice
            // in optionsData.
            ViewSelect3D.CheckedChanged += HandleViewSelect3DCheckedChanged;
            ViewSelect2D.CheckedChanged += HandleViewSelect2DCheckedChanged;
            PointsGameSelect.CheckedChanged += HandlePointsGameSelectCheckedChanged;
            TimedGameSelect.CheckedChanged += HandleTimedGameSelectCheckedChanged;
            EndSelectLow.CheckedChanged += HandleEndSelectLowCheckedChanged;
            EndSelectMid.CheckedChanged += HandleEndSelectMidCheckedChanged;
            EndSelectHi.CheckedChanged += HandleEndSelectHiCheckedChanged;
       
            // This runs last, so the saved options replace the defaults that InitializeWidget and
            // UpdateLanguage put into the controls and captions.
            InitializeData ();
        }
    
        /// <summary>
        /// Saves the font of every widget that OverrideFonts changes. The 17 fields here pair one
        /// to one with the 17 assignments in OverrideFonts and in RestoreFonts.
        /// </summary>
        private void BackupFonts()
        {
            pageNameLabelFont = PageNameLabel.Font;
            backButtonTextFont = BackButton.TextFont;
            highScoresButtonTextFont = HighScoresButton.TextFont;
            creditButtonTextFont = CreditsButton.TextFont;
            gameTypeLabel1Font = GameTypeLabel1.Font;
            gameTypeLabel2Font = GameTypeLabel2.Font;
            gameTypeLabel3Font = GameTypeLabel3.Font;
            endLabelFont = EndLabel.Font;
            endLabelLowFont = EndLabelLow.Font;
            endLabelMidFont = EndLabelMid.Font;
            endLabelHiFont = EndLabelHi.Font;
            viewLabel1Font = ViewLabel1.Font;
            viewLabel2Font = ViewLabel2.Font;
            viewLabel3Font = ViewLabel3.Font;
            difficultyLabelFont = DifficultyLabel.Font;
            volumeLabelFont = VolumeLabel.Font;
            paddleOffsetLabelFont = PaddleOffsetLabel.Font;
        }
        
        /// <summary>
        /// Replaces fonts with those held by the scene that AppMain.FrontendScene() returns. The
        /// title gets bold 60, the three buttons bold 26, the three group headings bold 20, and
        /// every other caption regular 16.
        /// </summary>
        private void OverrideFonts()
        {
            PageNameLabel.Font = AppMain.FrontendScene().openSansBold60;
            BackButton.TextFont = AppMain.FrontendScene().openSansBold26;
            HighScoresButton.TextFont = AppMain.FrontendScene().openSansBold26;
            CreditsButton.TextFont = AppMain.FrontendScene().openSansBold26;
            GameTypeLabel1.Font = AppMain.FrontendScene().openSansBold20;
            GameTypeLabel2.Font = AppMain.FrontendScene().openSans16;
            GameTypeLabel3.Font = AppMain.FrontendScene().openSans16;
            EndLabel.Font = AppMain.FrontendScene().openSansBold20;
            EndLabelLow.Font = AppMain.FrontendScene().openSans16;
            EndLabelMid.Font = AppMain.FrontendScene().openSans16;
            EndLabelHi.Font = AppMain.FrontendScene().openSans16;
            ViewLabel1.Font = AppMain.FrontendScene().openSansBold20;
            ViewLabel2.Font = AppMain.FrontendScene().openSans16;
            ViewLabel3.Font = AppMain.FrontendScene().openSans16;
            DifficultyLabel.Font = AppMain.FrontendScene().openSans16;
            VolumeLabel.Font = AppMain.FrontendScene().openSans16;
            PaddleOffsetLabel.Font = AppMain.FrontendScene().openSans16;
            
        }
        
        /// <summary>
        /// Exact reverse of OverrideFonts; every widget changed there must be restored here, or it
        /// keeps the frontend font in Japanese.
        /// </summary>
        private void RestoreFonts()
        {
            PageNameLabel.Font = pageNameLabelFont;
            BackButton.TextFont = backButtonTextFont;
            HighScoresButton.TextFont = highScoresButtonTextFont;
            CreditsButton.TextFont = creditButtonTextFont;
            GameTypeLabel1.Font = gameTypeLabel1Font;
            GameTypeLabel2.Font = gameTypeLabel2Font;
            GameTypeLabel3.Font = gameTypeLabel3Font;
            EndLabel.Font = endLabelFont;
            EndLabelLow.Font = endLabelLowFont;
            EndLabelMid.Font = endLabelMidFont;
            EndLabelHi.Font = endLabelHiFont;
            ViewLabel1.Font = viewLabel1Font;
            ViewLabel2.Font = viewLabel2Font;
            ViewLabel3.Font = viewLabel3Font;
            DifficultyLabel.Font = difficultyLabelFont;
            VolumeLabel.Font = volumeLabelFont;
            PaddleOffsetLabel.Font = paddleOffsetLabelFont;
        }
        
        /// <summary>
        /// Japanese uses the system fonts captured by BackupFonts; every other language uses the
        /// fonts held by the frontend scene. The font swap comes first so the new texts are shown
        /// in the matching font.
        /// </summary>
        public void ChangeLanguage(int languageIndex)
        {
            if (languageIndex == (int)UILanguage.Japanese)
            {
                RestoreFonts();
            }
            else
            {
                OverrideFonts();
            }
            UpdateLanguage();
        }
        /// <summary>
        /// Plays the click sound and then switches to the credits scene with a 750 cross-fade using
        /// smooth interpolation and NextSceneFront false. This handler does not call SaveState, so
        /// option changes are not saved on this path.
        /// </summary>
        public void HandleCreditsButtonButtonAction(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            UISystem.SetScene(AppMain.CreditsScene(),new CrossFadeTransition
          		(750, CrossFadeTransitionInterpolator.Smooth) {
          		NextSceneFront = false }
			);
        }

        /// <summary>
        /// This is the only handler in this class that calls SaveState. It saves before the scene
        /// switch, so every change made on this screen is handed to the load/save manager when the
        /// player leaves through Back.
        /// </summary>
        public void HandleBackButtonButtonAction(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            AppMain.loadSaveManager.SaveState ();
            
            // Returns to the frontend scene with the same 750 smooth cross-fade used by the other
            // two buttons.
            UISystem.SetScene(AppMain.FrontendScene(),new CrossFadeTransition
          		(750, CrossFadeTransitionInterpolator.Smooth) {
          		NextSceneFront = false }
			);
        }

        /// <summary>
        /// Plays the click and cross-fades to the hall-of-fame scene in the same way as Credits,
        /// also without saving.
        /// </summary>
        public void HandleHighScoresButtonButtonAction(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            UISystem.SetScene(AppMain.HallOfFameScene(),new CrossFadeTransition
          		(750, CrossFadeTransitionInterpolator.Smooth) {
          		NextSceneFront = false }
			);
        }

        /// <summary>
        /// Copies optionsData into the controls and rebuilds the captions that show values. For
        /// example, Difficulty 2 puts the slider at 2 and the caption becomes the difficulty text,
        /// a colon, then the hard text; a PaddleOffset of 12 gives the paddle-offset text followed
        /// by 12.
        /// </summary>
        public void InitializeData()
        {
            DifficultySlider.Value = AppMain.loadSaveManager.optionsData.Difficulty;
            
            // Any stored difficulty other than 1 or 2, including 0 or a value outside the slider's
            // range, is shown as easy.
            UIStringID id = UIStringID.ID_EASY;
            switch (AppMain.loadSaveManager.optionsData.Difficulty)
            {
            case 1:
                id = UIStringID.ID_MEDIUM;
                break;
            case 2:
                id = UIStringID.ID_HARD;
                break;
            default:
                break;
            }
            
            // The caption format is the label text, a colon and a space, then the level name. It
            // matches the format the difficulty slider handler builds.
            string txt = string.Format("{0}: {1}", UIStringTable.Get(UIStringID.ID_DIFFICULTY), UIStringTable.Get(id));
            DifficultyLabel.Text = txt; 
            
            PaddleOffsetSlider.Value = AppMain.loadSaveManager.optionsData.PaddleOffset;
            // The (int) cast truncates, so a stored 7.9 would show as 7; the slider's whole steps
            // produce whole numbers.
            txt = string.Format("{0} {1}", UIStringTable.Get(UIStringID.ID_PADDLEOFFSET), (int)AppMain.loadSaveManager.optionsData.PaddleOffset);
            PaddleOffsetLabel.Text = txt; 
            
            VolumeSlider.Value = AppMain.loadSaveManager.optionsData.Volume;
            txt = string.Format("{0} {1}", UIStringTable.Get(UIStringID.ID_VOLUME), (int)AppMain.loadSaveManager.optionsData.Volume);
            VolumeLabel.Text = txt; 
            
            // Both boxes are set explicitly, so exactly one view box is checked whatever the boxes
            // held before.
            if(AppMain.loadSaveManager.optionsData.View3D)
            {
                ViewSelect2D.Checked = false;
                ViewSelect3D.Checked = true;
            }
            else
            {
                ViewSelect2D.Checked = true;
                ViewSelect3D.Checked = false;
            }
            
            // Timed mode relabels the trio as 1, 2 and 3 and swaps the heading to minutes before
            // the check state is applied.
            if(AppMain.loadSaveManager.optionsData.TimedGame)
            {
                TimedGameSelect.Checked = true;
                PointsGameSelect.Checked = false;
                EndLabelHi.Text = "3";
                EndLabelMid.Text = "2";
                EndLabelLow.Text = "1";
                EndLabel.Text = UIStringTable.Get(UIStringID.ID_MINUTES);
                // UpdateTimedAndPoints is called for the other mode first and for the selected
                // mode last, so the selected mode's stored value decides the checks. If that value
                // matches none of its cases, the checks left by the first call remain.
                UpdateTimedAndPoints(false);     //  set points buttons
                UpdateTimedAndPoints(true);      //  set timed buttons
            }
            else
            {
                // Points mode restores the 3/5/7 digits and points heading, then applies the
                // stored Timed value and after it the stored Points value, so Points wins.
                TimedGameSelect.Checked = false;
                PointsGameSelect.Checked = true;
                EndLabelHi.Text = "7";
                EndLabelMid.Text = "5";
                EndLabelLow.Text = "3";
                EndLabel.Text = UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS);
                UpdateTimedAndPoints(true);      //  set timed buttons
                UpdateTimedAndPoints(false);     //  set points buttons
            }
        }
            
  		/// <summary>
  		/// Checks one box of the trio from a stored value. When timed is true, Timed values 1, 2
  		/// and 3 pick Low, Mid and Hi; otherwise Points values 3, 5 and 7 do the same. For example,
  		/// Points 5 leaves only Mid checked. Any other value, including 4 and 6 which are listed
  		/// with an empty case, leaves all three boxes unchanged.
  		/// </summary>
  		void UpdateTimedAndPoints(bool timed)
  		{
  			if (timed)
  			{
           		// In the timed branch, the switch reads optionsData.Timed and never TimedGame, so
           		// the caller may set TimedGame before or after this call.
           		switch (AppMain.loadSaveManager.optionsData.Timed)
            	{
            	case 1:
                	EndSelectHi.Checked = false;
                	EndSelectMid.Checked = false;
                	EndSelectLow.Checked = true;
                break;
					
				case 2:
                	EndSelectHi.Checked = false;
                	EndSelectMid.Checked = true;
                	EndSelectLow.Checked = false;
                break;
                       
                case 3:
                	EndSelectHi.Checked = true;
                	EndSelectMid.Checked = false;
                	EndSelectLow.Checked = false;
				break;
        		}
  			}
  			else
  			{
          		// In the points branch, the switch reads optionsData.Points; the timed value is
          		// untouched here and is still there when the player switches back.
          		switch (AppMain.loadSaveManager.optionsData.Points)
           		{
             	case 3:
                	EndSelectHi.Checked = false;
                	EndSelectMid.Checked = false;
                	EndSelectLow.Checked = true;
                break;
                    
            	case 5:
                	EndSelectHi.Checked = false;
                	EndSelectMid.Checked = true;
                	EndSelectLow.Checked = false;
                break;

            	case 7:
                	EndSelectHi.Checked = true;
                	EndSelectMid.Checked = false;
                	EndSelectLow.Checked = false;
                break;
                
                case 4:case 6:
					//	do nothing
					break;
        		}
  			}
  		}

        /// <summary>
        /// Switching to timed clears the points box, relabels the trio as minutes, checks the box
        /// matching the stored Timed value, and only then sets TimedGame.
        /// </summary>
        private void HandleTimedGameSelectCheckedChanged(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            PointsGameSelect.Checked = false;
            EndLabel.Text = UIStringTable.Get(UIStringID.ID_MINUTES);
            EndLabelHi.Text = "3";
            EndLabelMid.Text = "2";
            EndLabelLow.Text = "1";
            UpdateTimedAndPoints(true);      //  update timed buttons
            
            // Once TimedGame is true, the EndSelect handlers store into Timed instead of Points.
            // Points keeps its last value for a later switch back.
            AppMain.loadSaveManager.optionsData.TimedGame = true;
        }

        /// <summary>
        /// Mirrors the timed handler: clears the timed box, restores the 3/5/7 digits and points
        /// heading, checks the box matching the stored Points value, then clears TimedGame.
        /// </summary>
        private void HandlePointsGameSelectCheckedChanged(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            TimedGameSelect.Checked = false;
            EndLabel.Text = UIStringTable.Get(UIStringID.ID_GAMETYPEPOINTS);
            EndLabelHi.Text = "7";
            EndLabelMid.Text = "5";
            EndLabelLow.Text = "3";
            UpdateTimedAndPoints(false);     //  update points buttons
            
            // With TimedGame false, a later EndSelect choice is written to Points, for example Hi
            // becomes 7.
            AppMain.loadSaveManager.optionsData.TimedGame = false;
        }

        /// <summary>
        /// Clears the 3D box so only 2D stays checked, then records View3D as false.
        /// </summary>
        private void HandleViewSelect2DCheckedChanged(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            ViewSelect3D.Checked = false;
            
            AppMain.loadSaveManager.optionsData.View3D = false;
        }

        /// <summary>
        /// Clears the 2D box so only 3D stays checked, then records View3D as true.
        /// </summary>
        private void HandleViewSelect3DCheckedChanged(object sender, TouchEventArgs e)
        {
            ion.AudioSystem.Play((int)SoundId.kClick);
            
            ViewSelect2D.Checked = false;

            AppMain.loadSaveManager.optionsData.View3D = true;
        }

        /// <summary>
        /// The caption shows the truncated whole value after the volume text, so 6.0 shows as 6.
        /// optionsData.Volume receives the slider's raw float value.
        /// </summary>
        private void HandleVolumeSliderValueChanged(object sender, SliderValueChangeEventArgs e)
        {
            string txt = string.Format("{0} {1}", UIStringTable.Get(UIStringID.ID_VOLUME), (int)VolumeSlider.Value);
            VolumeLabel.Text = txt; 
            
            AppMain.loadSaveManager.optionsData.Volume = VolumeSlider.Value;
        }

        /// <summary>
        /// Works like the volume handler over the range 0 to 20: the caption shows the whole value
        /// and PaddleOffset stores the raw float.
        /// </summary>
        private void HandlePaddleOffsetSliderValueChanged(object sender, SliderValueChangeEventArgs e)
        {
            string txt = string.Format("{0} {1}", UIStringTable.Get(UIStringID.ID_PADDLEOFFSET), (int)PaddleOffsetSlider.Value);
            PaddleOffsetLabel.Text = txt; 
            
            AppMain.loadSaveManager.optionsData.PaddleOffset = PaddleOffsetSlider.Value;
        }

        /// <summary>
        /// The slider value is truncated to an int before mapping: 0 gives easy, 1 medium and 2
        /// hard, and any other value falls to easy. The same integer is stored in Difficulty.
        /// </summary>
        private void HandleDifficultySliderValueChanged(object sender, SliderValueChangeEventArgs e)
        {
            UIStringID id = UIStringID.ID_EASY;
            switch ((int)DifficultySlider.Value)
            {
            case 1:
                id = UIStringID.ID_MEDIUM;
                break;
            case 2:
                id = UIStringID.ID_HARD;
                break;
                
            default:
                break;
            }
            
            string txt = string.Format("{0}: {1}", UIStringTable.Get(UIStringID.ID_DIFFICULTY), UIStringTable.Get(id));
            DifficultyLabel.Text = txt; 
            
            // The stored value is the truncated integer, so InitializeData's switch on Difficulty
            // sees the same 0, 1 or 2 the caption used.
            AppMain.loadSaveManager.optionsData.Difficulty = (int)DifficultySlider.Value;
        }
        
        /// <summary>
        /// Clears the other two boxes and stores the high choice in the field for the current mode:
        /// Timed becomes 3 in timed mode, or Points becomes 7. The other mode's field is left as it
        /// was.
        /// </summary>
        private void HandleEndSelectHiCheckedChanged(object sender, TouchEventArgs e)
        {
            EndSelectLow.Checked = false;
            EndSelectMid.Checked = false;
            
            if(AppMain.loadSaveManager.optionsData.TimedGame)
            {
                AppMain.loadSaveManager.optionsData.Timed = 3;
            }
            else
            {
                AppMain.loadSaveManager.optionsData.Points = 7;
            }
        }

        /// <summary>
        /// Clears Hi and Low and stores the middle choice: Timed 2 in timed mode, otherwise Points
        /// 5.
        /// </summary>
        private void HandleEndSelectMidCheckedChanged(object sender, TouchEventArgs e)
        {
            EndSelectHi.Checked = false;
            EndSelectLow.Checked = false;
            
            if(AppMain.loadSaveManager.optionsData.TimedGame)
            {
                AppMain.loadSaveManager.optionsData.Timed = 2;
            }
            else
            {
                AppMain.loadSaveManager.optionsData.Points = 5;
            }
        }

        /// <summary>
        /// Clears Hi and Mid and stores the low choice: Timed 1 in timed mode, otherwise Points 3.
        /// </summary>
        private void HandleEndSelectLowCheckedChanged(object sender, TouchEventArgs e)
        {
            EndSelectHi.Checked = false;
            EndSelectMid.Checked = false;
            
            if(AppMain.loadSaveManager.optionsData.TimedGame)
            {
                AppMain.loadSaveManager.optionsData.Timed = 1;
            }
            else
            {
                AppMain.loadSaveManager.optionsData.Points = 3;
            }
        }
    }
}
