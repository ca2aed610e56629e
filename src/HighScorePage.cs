/*
 * Builds a panel that shows one five-row high-score table, with a title label and, for each row, a
 * rank label, a name label and a score label. The constructor creates and lays out the sixteen
 * labels and records their system fonts. It then swaps in shared fonts from the frontend scene,
 * and ChangeLanguage later picks between those two font sets. A caller chooses the table with
 * SetId and may set the title with SetName. UpdateTable then copies that table's names and
 * formatted scores from the loaded high-score data into the labels.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace FlickHockey
{
	/// <summary>
	/// A panel holding sixteen labels: one title plus five rows of three columns. Which of the
	/// eight score tables it shows depends only on m_id. The panel keeps no score data of its own
	/// and reads the shared save data each time UpdateTable runs.
	/// </summary>
	public class HighScorePage : Sce.PlayStation.HighLevel.UI.Panel
	{
		/// <summary>
		/// Rank column: the five labels holding "1." to "5.", right-aligned so the text ends
		/// against the name column.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label position1num;
		private Sce.PlayStation.HighLevel.UI.Label position2num;
		private Sce.PlayStation.HighLevel.UI.Label position3num;
		private Sce.PlayStation.HighLevel.UI.Label position4num;
		private Sce.PlayStation.HighLevel.UI.Label position5num;
		/// <summary>
		/// Name column: UpdateLanguage fills it with fixed text, and UpdateTable replaces that with
		/// player names once a valid id is set.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label position1name;
		private Sce.PlayStation.HighLevel.UI.Label position2name;
		private Sce.PlayStation.HighLevel.UI.Label position3name;
		private Sce.PlayStation.HighLevel.UI.Label position4name;
		private Sce.PlayStation.HighLevel.UI.Label position5name;
		/// <summary>
		/// Score column: only UpdateTable writes these, using the points or timed formatter
		/// depending on the id.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label position1value;
		private Sce.PlayStation.HighLevel.UI.Label position2value;
		private Sce.PlayStation.HighLevel.UI.Label position3value;
		private Sce.PlayStation.HighLevel.UI.Label position4value;
		private Sce.PlayStation.HighLevel.UI.Label position5value;
		/// <summary>
		/// Title label across the top of the panel. UpdateLanguage and SetName both write its text,
		/// and whichever runs last wins.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label PageNameLabel;
		/// <summary>
		/// The orientation last passed to SetWidgetLayout. The two effect methods switch on it.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// The constructor uses this overload, so the panel starts in the Horizontal layout, which
		/// SetWidgetLayout handles in its default branch.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Runs in four stages, and their order matters: create and name every label, style them,
		/// attach them to the panel, then lay them out and set their text. SetWidgetLayout and
		/// UpdateLanguage touch every label field, so calling either before the labels exist would
		/// throw a NullReferenceException.
		/// </summary>
		private void InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			// Each label's Name matches its field name, which gives a string handle for finding a
			// widget by name.
			this.position1num = new Sce.PlayStation.HighLevel.UI.Label();
			this.position1num.Name = "position1num";
			this.position2num = new Sce.PlayStation.HighLevel.UI.Label();
			this.position2num.Name = "position2num";
			this.position3num = new Sce.PlayStation.HighLevel.UI.Label();
			this.position3num.Name = "position3num";
			this.position4num = new Sce.PlayStation.HighLevel.UI.Label();
			this.position4num.Name = "position4num";
			this.position5num = new Sce.PlayStation.HighLevel.UI.Label();
			this.position5num.Name = "position5num";
			this.position1name = new Sce.PlayStation.HighLevel.UI.Label();
			this.position1name.Name = "position1name";
			this.position2name = new Sce.PlayStation.HighLevel.UI.Label();
			this.position2name.Name = "position2name";
			this.position3name = new Sce.PlayStation.HighLevel.UI.Label();
			this.position3name.Name = "position3name";
			this.position4name = new Sce.PlayStation.HighLevel.UI.Label();
			this.position4name.Name = "position4name";
			this.position5name = new Sce.PlayStation.HighLevel.UI.Label();
			this.position5name.Name = "position5name";
			this.position1value = new Sce.PlayStation.HighLevel.UI.Label();
			this.position1value.Name = "position1value";
			this.position2value = new Sce.PlayStation.HighLevel.UI.Label();
			this.position2value.Name = "position2value";
			this.position3value = new Sce.PlayStation.HighLevel.UI.Label();
			this.position3value.Name = "position3value";
			this.position4value = new Sce.PlayStation.HighLevel.UI.Label();
			this.position4value.Name = "position4value";
			this.position5value = new Sce.PlayStation.HighLevel.UI.Label();
			this.position5value.Name = "position5value";
			this.PageNameLabel = new Sce.PlayStation.HighLevel.UI.Label();
			this.PageNameLabel.Name = "PageNameLabel";
			// Every rank label gets opaque white text (all four channels 1.0), the 24-point
			// regular system font and per-character line breaking. These system fonts are what
			// BackupFonts records, and ChangeLanguage brings them back through RestoreFonts.
			this.position1num.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position1num.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position1num.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position1num.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.position1num.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position2num.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position2num.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position2num.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position2num.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.position2num.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position3num.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position3num.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position3num.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position3num.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.position3num.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position4num.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position4num.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position4num.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position4num.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.position4num.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position5num.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position5num.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position5num.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position5num.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			this.position5num.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// The name and score labels set no HorizontalAlignment, so they keep the Label
			// default. Only the rank and title labels are aligned here.
			this.position1name.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position1name.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position1name.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position1name.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position2name.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position2name.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position2name.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position2name.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position3name.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position3name.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position3name.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position3name.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position4name.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position4name.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position4name.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position4name.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position5name.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position5name.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position5name.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position5name.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position1value.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position1value.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position1value.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position1value.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position2value.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position2value.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position2value.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position2value.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position3value.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position3value.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position3value.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position3value.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position4value.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position4value.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position4value.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position4value.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			this.position5value.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.position5value.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.position5value.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.position5value.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// The title uses a 25-point system font, one size larger than the rows, and is centred
			// across its own width.
			this.PageNameLabel.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this.PageNameLabel.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.PageNameLabel.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.PageNameLabel.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			this.PageNameLabel.VerticalAlignment = Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;
			// An alpha of 0.0 makes the panel background fully transparent, so only the labels
			// draw over what lies behind it.
			this.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			// Clip keeps the children's drawing within the panel's own bounds, so a label
			// extending past the set size is cut off at the edge.
			this.Clip = true;
			// Attaching happens after styling and before layout. Sixteen children are appended:
			// five rank, five name and five score labels, then the title.
			this.AddChildLast(this.position1num);
			this.AddChildLast(this.position2num);
			this.AddChildLast(this.position3num);
			this.AddChildLast(this.position4num);
			this.AddChildLast(this.position5num);
			this.AddChildLast(this.position1name);
			this.AddChildLast(this.position2name);
			this.AddChildLast(this.position3name);
			this.AddChildLast(this.position4name);
			this.AddChildLast(this.position5name);
			this.AddChildLast(this.position1value);
			this.AddChildLast(this.position2value);
			this.AddChildLast(this.position3value);
			this.AddChildLast(this.position4value);
			this.AddChildLast(this.position5value);
			this.AddChildLast(this.PageNameLabel);
			// Layout runs before the text is set. Positions and sizes do not depend on the text,
			// so the two calls could swap, but both need the labels created above.
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Sets the panel size and every label's position, size, anchors and visibility for the
		/// given orientation. Vertical has its own branch, and every other value, including
		/// Horizontal, takes the default branch. Every branch sets all sixteen labels visible and
		/// removes their anchors, so their positions stay fixed when the panel is resized.
		/// </summary>
		public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			switch ( orientation ) {
			// Portrait arrangement: the panel becomes 366 wide by 854 tall, and each label gets
			// the fixed coordinates written below.
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
			{
				// Width and height are the landscape default's 854 swapped into the height.
				this.SetSize(366.0f, 854.0f);
				this.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1num.SetPosition(48.0f, 149.0f);
				this.position1num.SetSize(214.0f, 36.0f);
				this.position1num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1num.Visible = true;
				this.position2num.SetPosition(48.0f, 149.0f);
				this.position2num.SetSize(214.0f, 36.0f);
				this.position2num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position2num.Visible = true;
				this.position3num.SetPosition(48.0f, 149.0f);
				this.position3num.SetSize(214.0f, 36.0f);
				this.position3num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position3num.Visible = true;
				this.position4num.SetPosition(48.0f, 149.0f);
				this.position4num.SetSize(214.0f, 36.0f);
				this.position4num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position4num.Visible = true;
				this.position5num.SetPosition(48.0f, 149.0f);
				this.position5num.SetSize(214.0f, 36.0f);
				this.position5num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position5num.Visible = true;
				this.position1name.SetPosition(294.0f, 140.0f);
				this.position1name.SetSize(214.0f, 36.0f);
				this.position1name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1name.Visible = true;
				this.position2name.SetPosition(294.0f, 140.0f);
				this.position2name.SetSize(214.0f, 36.0f);
				this.position2name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position2name.Visible = true;
				this.position3name.SetPosition(294.0f, 140.0f);
				this.position3name.SetSize(214.0f, 36.0f);
				this.position3name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position3name.Visible = true;
				this.position4name.SetPosition(294.0f, 140.0f);
				this.position4name.SetSize(214.0f, 36.0f);
				this.position4name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position4name.Visible = true;
				this.position5name.SetPosition(294.0f, 140.0f);
				this.position5name.SetSize(214.0f, 36.0f);
				this.position5name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position5name.Visible = true;
				this.position1value.SetPosition(557.0f, 140.0f);
				this.position1value.SetSize(214.0f, 36.0f);
				this.position1value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1value.Visible = true;
				this.position2value.SetPosition(557.0f, 140.0f);
				this.position2value.SetSize(214.0f, 36.0f);
				this.position2value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position2value.Visible = true;
				this.position3value.SetPosition(557.0f, 140.0f);
				this.position3value.SetSize(214.0f, 36.0f);
				this.position3value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position3value.Visible = true;
				this.position4value.SetPosition(557.0f, 140.0f);
				this.position4value.SetSize(214.0f, 36.0f);
				this.position4value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position4value.Visible = true;
				this.position5value.SetPosition(557.0f, 140.0f);
				this.position5value.SetSize(214.0f, 36.0f);
				this.position5value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position5value.Visible = true;
				this.PageNameLabel.SetPosition(314.0f, 69.0f);
				this.PageNameLabel.SetSize(214.0f, 36.0f);
				this.PageNameLabel.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.PageNameLabel.Visible = true;
			}
			break;
			// Landscape arrangement, used by the constructor. Rows are 36 pixels tall and stacked
			// with no gap.
			default:
			{
				// The height of 232 fits the title band and five rows. The last row starts at
				// y=188 and ends at 188+36=224, leaving 8 pixels below it.
				this.SetSize(854.0f, 232.0f);
				this.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				// Each row's y is 44 plus 36 times the row index: 44, 80, 116, 152, 188. The rank
				// column runs from x=96 to 96+32=128, narrow because it only holds "1." to "5.".
				this.position1num.SetPosition(96.0f, 44.0f);
				this.position1num.SetSize(32.0f, 36.0f);
				this.position1num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1num.Visible = true;
				this.position2num.SetPosition(96.0f, 80.0f);
				this.position2num.SetSize(32.0f, 36.0f);
				this.position2num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position2num.Visible = true;
				this.position3num.SetPosition(96.0f, 116.0f);
				this.position3num.SetSize(32.0f, 36.0f);
				this.position3num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position3num.Visible = true;
				this.position4num.SetPosition(96.0f, 152.0f);
				this.position4num.SetSize(32.0f, 36.0f);
				this.position4num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position4num.Visible = true;
				this.position5num.SetPosition(96.0f, 188.0f);
				this.position5num.SetSize(32.0f, 36.0f);
				this.position5num.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position5num.Visible = true;
				// The name column runs from x=152 to 152+352=504, which leaves a 24-pixel gap
				// after the rank column. Each name label shares its row's y value.
				this.position1name.SetPosition(152.0f, 44.0f);
				this.position1name.SetSize(352.0f, 36.0f);
				this.position1name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1name.Visible = true;
				this.position2name.SetPosition(152.0f, 80.0f);
				this.position2name.SetSize(352.0f, 36.0f);
				this.position2name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position2name.Visible = true;
				this.position3name.SetPosition(152.0f, 116.0f);
				this.position3name.SetSize(352.0f, 36.0f);
				this.position3name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position3name.Visible = true;
				this.position4name.SetPosition(152.0f, 152.0f);
				this.position4name.SetSize(352.0f, 36.0f);
				this.position4name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position4name.Visible = true;
				this.position5name.SetPosition(152.0f, 188.0f);
				this.position5name.SetSize(352.0f, 36.0f);
				this.position5name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position5name.Visible = true;
				// The score column runs from x=520 to 520+312=832, ending 22 pixels inside the
				// 854-wide panel.
				this.position1value.SetPosition(520.0f, 44.0f);
				this.position1value.SetSize(312.0f, 36.0f);
				this.position1value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position1value.Visible = true;
				this.position2value.SetPosition(520.0f, 80.0f);
				this.position2value.SetSize(312.0f, 36.0f);
				this.position2value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position2value.Visible = true;
				this.position3value.SetPosition(520.0f, 116.0f);
				this.position3value.SetSize(312.0f, 36.0f);
				this.position3value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position3value.Visible = true;
				this.position4value.SetPosition(520.0f, 152.0f);
				this.position4value.SetSize(312.0f, 36.0f);
				this.position4value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position4value.Visible = true;
				this.position5value.SetPosition(520.0f, 188.0f);
				this.position5value.SetSize(312.0f, 36.0f);
				this.position5value.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.position5value.Visible = true;
				// The title spans x=8 to 848 and y=0 to 40, so it sits just above the first row at
				// y=44. Being centred, its text lands in the middle of the panel.
				this.PageNameLabel.SetPosition(8.0f, 0.0f);
				this.PageNameLabel.SetSize(840.0f, 40.0f);
				this.PageNameLabel.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.PageNameLabel.Visible = true;
			}
			break;
			}
			// The orientation is stored only after the labels are placed, so the effect methods
			// always see the layout that was actually applied.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Writes the fixed texts: the rank numbers, the same name in all five name rows, and the
		/// title token. It leaves the score labels alone. It runs at the end of InitializeWidget.
		/// Calling it again later overwrites the player names from UpdateTable and any title set
		/// with SetName.
		/// </summary>
		public void UpdateLanguage()
		{
			// The rank texts are fixed by row position, and UpdateTable never changes them.
			this.position1num.Text = "1.";
			this.position2num.Text = "2.";
			this.position3num.Text = "3.";
			this.position4num.Text = "4.";
			this.position5num.Text = "5.";
			// These name texts stay on screen until UpdateTable runs with an id from 0 to 7.
			this.position1name.Text = "Example Studio";
			this.position2name.Text = "Example Studio";
			this.position3name.Text = "Example Studio";
			this.position4name.Text = "Example Studio";
			this.position5name.Text = "Example Studio";
			// The title gets this literal token as its text. SetName replaces it with a
			// caller-supplied string.
			this.PageNameLabel.Text = "(@ID_GAMETYPE1@)";
		}
		
		/// <summary>
		/// Switches on the stored orientation, but both branches are empty, so calling it changes
		/// nothing for any orientation.
		/// </summary>
		public void InitializeDefaultEffect()
		{
			switch ( _currentLayoutOrientation ) {
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
			{
			}
			break;
			default:
			{
			}
			break;
			}
		}
		
		/// <summary>
		/// Same shape as InitializeDefaultEffect. Both branches are empty, so it starts no effect
		/// in either layout.
		/// </summary>
		public void StartDefaultEffect()
		{
			switch ( _currentLayoutOrientation ) {
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
			{
			}
			break;
			default:
			{
			}
			break;
			}
		}

		/// <summary>
		/// The order of calls is required. The labels must exist before their fonts can be read.
		/// The system fonts must be saved before OverrideFonts replaces them. OverrideFonts calls
		/// AppMain.FrontendScene(), so the frontend scene must already be available when this page
		/// is constructed.
		/// </summary>
		public HighScorePage()
		{
			// -1 matches none of the ids 0 to 7 that UpdateTable handles, so the table keeps its
			// fixed texts until SetId gives a real id.
			m_id = -1;
			// This builds the labels in the landscape layout. A portrait layout needs a separate
			// call to SetWidgetLayout.
			InitializeWidget();
			// The system fonts set by InitializeWidget are recorded first, so RestoreFonts can
			// bring them back.
			BackupFonts();
			// The page therefore starts out showing the shared scene fonts, not the system fonts
			// set in InitializeWidget.
			OverrideFonts();
		}

		/// <summary>
		/// Selects one of eight score tables. 0 to 3 are the points tables for Easy, Medium, Hard
		/// and PVP. 4 to 7 are the timed tables in the same order. Any other value, including the
		/// starting -1, makes UpdateTable do nothing.
		/// </summary>
		int m_id;
		/// <summary>
		/// One saved font per label, filled once by BackupFonts in the constructor and read only by
		/// RestoreFonts. Together they hold the system fonts InitializeWidget assigned: 25-point
		/// for the title and 24-point for the rest.
		/// </summary>
		Sce.PlayStation.HighLevel.UI.UIFont pageNameLabelFont;
		Sce.PlayStation.HighLevel.UI.UIFont position1numFont;
		Sce.PlayStation.HighLevel.UI.UIFont position2numFont;
		Sce.PlayStation.HighLevel.UI.UIFont position3numFont;
		Sce.PlayStation.HighLevel.UI.UIFont position4numFont;
		Sce.PlayStation.HighLevel.UI.UIFont position5numFont;
		Sce.PlayStation.HighLevel.UI.UIFont position1nameFont;
		Sce.PlayStation.HighLevel.UI.UIFont position2nameFont;
		Sce.PlayStation.HighLevel.UI.UIFont position3nameFont;
		Sce.PlayStation.HighLevel.UI.UIFont position4nameFont;
		Sce.PlayStation.HighLevel.UI.UIFont position5nameFont;
		Sce.PlayStation.HighLevel.UI.UIFont position1valueFont;
		Sce.PlayStation.HighLevel.UI.UIFont position2valueFont;
		Sce.PlayStation.HighLevel.UI.UIFont position3valueFont;
		Sce.PlayStation.HighLevel.UI.UIFont position4valueFont;
		Sce.PlayStation.HighLevel.UI.UIFont position5valueFont;

		/// <summary>
		/// Copies each label's current font reference into its matching field. It runs only in the
		/// constructor, after InitializeWidget and before OverrideFonts, so what it saves is the
		/// system font set. Calling it after an override would replace the saved set with the scene
		/// fonts.
		/// </summary>
		private void BackupFonts()
		{
			pageNameLabelFont = this.PageNameLabel.Font;
			position1numFont = this.position1num.Font;
			position2numFont = this.position2num.Font;
			position3numFont = this.position3num.Font;
			position4numFont = this.position4num.Font;
			position5numFont = this.position5num.Font;
			position1nameFont = this.position1name.Font;
			position2nameFont = this.position2name.Font;
			position3nameFont = this.position3name.Font;
			position4nameFont = this.position4name.Font;
			position5nameFont = this.position5name.Font;
			position1valueFont = this.position1value.Font;
			position2valueFont = this.position2value.Font;
			position3valueFont = this.position3value.Font;
			position4valueFont = this.position4value.Font;
			position5valueFont = this.position5value.Font;
		}
		
		/// <summary>
		/// Every label gets a shared font from the frontend scene: openSansBold26 for the title and
		/// openSans24 for all fifteen row labels. The scene is fetched again for each assignment.
		/// </summary>
		private void OverrideFonts()
		{
			this.PageNameLabel.Font = AppMain.FrontendScene().openSansBold26;
			this.position1num.Font = AppMain.FrontendScene().openSans24;
			this.position2num.Font = AppMain.FrontendScene().openSans24;
			this.position3num.Font = AppMain.FrontendScene().openSans24;
			this.position4num.Font = AppMain.FrontendScene().openSans24;
			this.position5num.Font = AppMain.FrontendScene().openSans24;
			this.position1name.Font = AppMain.FrontendScene().openSans24;
			this.position2name.Font = AppMain.FrontendScene().openSans24;
			this.position3name.Font = AppMain.FrontendScene().openSans24;
			this.position4name.Font = AppMain.FrontendScene().openSans24;
			this.position5name.Font = AppMain.FrontendScene().openSans24;
			this.position1value.Font = AppMain.FrontendScene().openSans24;
			this.position2value.Font = AppMain.FrontendScene().openSans24;
			this.position3value.Font = AppMain.FrontendScene().openSans24;
			this.position4value.Font = AppMain.FrontendScene().openSans24;
			this.position5value.Font = AppMain.FrontendScene().openSans24;
		}
		
		/// <summary>
		/// Reassigns the fonts saved by BackupFonts, undoing OverrideFonts label by label. The
		/// constructor always runs BackupFonts first, so the fields hold the system fonts by the
		/// time ChangeLanguage can call this.
		/// </summary>
		private void RestoreFonts()
		{
			this.PageNameLabel.Font = pageNameLabelFont;
			this.position1num.Font = position1numFont;
			this.position2num.Font = position2numFont;
			this.position3num.Font = position3numFont;
			this.position4num.Font = position4numFont;
			this.position5num.Font = position5numFont;
			this.position1name.Font = position1nameFont;
			this.position2name.Font = position2nameFont;
			this.position3name.Font = position3nameFont;
			this.position4name.Font = position4nameFont;
			this.position5name.Font = position5nameFont;
			this.position1value.Font = position1valueFont;
			this.position2value.Font = position2valueFont;
			this.position3value.Font = position3valueFont;
			this.position4value.Font = position4valueFont;
			this.position5value.Font = position5valueFont;
		}

		/// <summary>
		/// Japanese puts back the fonts recorded by BackupFonts; every other index applies the
		/// shared scene fonts. BackupFonts runs in the constructor, before any override.
		/// </summary>
		public void ChangeLanguage(int languageIndex)
		{
			// Only Japanese is special here; any other index, including negative or
			// out-of-range ones, takes the override branch.
			if ( languageIndex == (int)UILanguage.Japanese ) {
				// The system fonts set in InitializeWidget come back for the Japanese index.
				RestoreFonts();
			} else {
				// The scene fonts are fetched from the frontend scene again here, not taken from a
				// saved copy.
				OverrideFonts();
			}
		}

		/// <summary>
		/// Replaces the title text, including the token set by UpdateLanguage. It does not change
		/// m_id or the rows, so the title and the table shown can be set separately.
		/// </summary>
		public void SetName(string name)
		{
			this.PageNameLabel.Text = name;
		}

		/// <summary>
		/// Only stores the id. The labels keep their old text until UpdateTable runs, so call
		/// UpdateTable after changing the id.
		/// </summary>
		public void SetId(int id)
		{
			m_id = id;
		}

		/// <summary>
		/// Fills the name and score labels for the table selected by m_id, reading the high-score
		/// data through AppMain.loadSaveManager each time. Every branch reads indexes 0 to 4, so
		/// each array must hold at least five entries or an IndexOutOfRangeException is thrown. An
		/// id outside 0 to 7 leaves every label as it was.
		/// </summary>
		public void UpdateTable()
		{
			// Id 0 is the Easy points table. Row n shows entry n-1 of the names and scores arrays,
			// so index 0 goes to rank 1.
			if ( m_id == 0 )
			{
				// Names are copied straight into the labels with no formatting.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesEasy[4]);
				// Points scores go through ConvertPointsScoreToString. Ids 4 to 7 use
				// ConvertTimedScoreToString instead, so the table kind decides how a score is
				// shown.
				position1value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[0]));
				position2value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[1]));
				position3value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[2]));
				position4value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[3]));
				position5value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresEasy[4]));
			}
			else if ( m_id == 1 )
			{
				// Id 1 is the Medium points table, filled in the same row order as id 0.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesMedium[4]);
				position1value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[0]));
				position2value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[1]));
				position3value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[2]));
				position4value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[3]));
				position5value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresMedium[4]));
			}
			else if ( m_id == 2 )
			{
				// Id 2 is the Hard points table. Its values are still formatted as points.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesHard[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesHard[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesHard[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesHard[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesHard[4]);
				position1value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[0]));
				position2value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[1]));
				position3value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[2]));
				position4value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[3]));
				position5value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresHard[4]));
			}
			else if ( m_id == 3 )
			{
				// Id 3 is the PVP points table, the last one formatted with
				// ConvertPointsScoreToString.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_pointNamesPVP[4]);
				position1value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[0]));
				position2value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[1]));
				position3value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[2]));
				position4value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[3]));
				position5value.Text = (AppMain.Game().ConvertPointsScoreToString(AppMain.loadSaveManager.highScoreData.m_pointScoresPVP[4]));
			}
			else if ( m_id == 4 )
			{
				// Id 4 starts the timed tables with Easy. The names come from the timed arrays,
				// not the points arrays.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesEasy[4]);
				// Timed scores go through ConvertTimedScoreToString, so the same row shows a
				// formatted time, not a point count.
				position1value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[0]));
				position2value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[1]));
				position3value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[2]));
				position4value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[3]));
				position5value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresEasy[4]));
			}
			else if ( m_id == 5 )
			{
				// Id 5 is the Medium timed table, filled row by row like the others.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesMedium[4]);
				position1value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[0]));
				position2value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[1]));
				position3value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[2]));
				position4value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[3]));
				position5value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresMedium[4]));
			}
			else if ( m_id == 6 )
			{
				// Id 6 is the Hard timed table, using the timed formatter.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesHard[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesHard[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesHard[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesHard[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesHard[4]);
				position1value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[0]));
				position2value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[1]));
				position3value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[2]));
				position4value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[3]));
				position5value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresHard[4]));
			}
			else if ( m_id == 7 )
			{
				// Id 7 is the PVP timed table, the highest id handled. Any larger id falls through
				// every branch and changes nothing.
				position1name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[0]);
				position2name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[1]);
				position3name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[2]);
				position4name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[3]);
				position5name.Text = (AppMain.loadSaveManager.highScoreData.m_timedNamesPVP[4]);
				position1value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[0]));
				position2value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[1]));
				position3value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[2]));
				position4value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[3]));
				position5value.Text = (AppMain.Game().ConvertTimedScoreToString(AppMain.loadSaveManager.highScoreData.m_timedScoresPVP[4]));
			}
		}
	}
}
