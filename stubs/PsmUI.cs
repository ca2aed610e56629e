// Stand-in for the PSM UI toolkit (Sce.PlayStation.HighLevel.UI): scenes and widgets that keep
// what the game sets, with positions relative to the parent on the 854 x 480 screen. UISystem
// gives each finger to the topmost visible Button, CheckBox, Slider, EditableText or PagePanel
// under it. Nothing is drawn; transitions are accepted and the scene is shown at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public enum LayoutOrientation { Horizontal, Vertical }
	[Flags] public enum Anchors { None = 0, Top = 1, Bottom = 2, Height = 4, Left = 8, Right = 16, Width = 32 }
	public enum LineBreak { Character, Word, Clip }
	public enum HorizontalAlignment { Left, Center, Right }
	public enum VerticalAlignment { Top, Middle, Bottom }
	public enum ImageScaleType { Stretch, AspectInside }
	public enum CheckBoxStyle { CheckBox, RadioButton }
	public enum CrossFadeTransitionInterpolator { Linear, EaseIn, EaseOutQuad, Smooth, AcceleratedIncreaseDeceleratedDecrease }

	public struct UIColor
	{
		public float R, G, B, A;

		public UIColor(float r, float g, float b, float a) { R = r; G = g; B = b; A = a; }
	}

	public class UIFont
	{
		readonly Font m_font;

		public UIFont(FontAlias alias, int size, FontStyle style) { m_font = new Font(alias, size, style); }
		public UIFont(string filename, int size, FontStyle style) { m_font = new Font(filename, size, style); }

		public override string ToString()
		{
			return m_font.Name + " " + m_font.Size + (m_font.Style == FontStyle.Bold ? " Bold" : "");
		}
	}

	public class ImageAsset : IDisposable
	{
		public ImageAsset(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Image not found", filename);
			FileName = filename;
		}

		public string FileName { get; private set; }
		public void Dispose() { }
	}

	public class TouchEventArgs : EventArgs { }
	public class SliderValueChangeEventArgs : EventArgs { }

	public abstract class Transition { }

	public class CrossFadeTransition : Transition
	{
		public CrossFadeTransition() { }
		public CrossFadeTransition(float time, CrossFadeTransitionInterpolator interpolator) { }
		public bool NextSceneFront { get; set; }
	}

	public class SlideTransition : Transition { }

	public class Widget
	{
		readonly List<Widget> m_children = new List<Widget>();

		public string Name { get; set; }
		public float X { get; private set; }
		public float Y { get; private set; }
		public float Width { get; private set; }
		public float Height { get; private set; }
		public bool Visible { get; set; } = true;
		public Anchors Anchors { get; set; }
		public Widget Parent { get; private set; }

		public void SetPosition(float x, float y) { X = x; Y = y; }
		public void SetSize(float width, float height) { Width = width; Height = height; }

		public void AddChildLast(Widget child)
		{
			child.Parent = this;
			m_children.Add(child);
		}

		/// <summary>The children that are drawn and touched, in drawing order.</summary>
		internal virtual IEnumerable<Widget> Shown { get { return m_children; } }

		internal virtual bool TakesTouch { get { return false; } }
		internal virtual string Describe() { return ""; }
		internal virtual void TouchDown(float x, float y) { }
		internal virtual void TouchMove(float x, float y) { }
		internal virtual void TouchUp(float x, float y, bool inside) { }

		internal float AbsoluteX { get { return X + (Parent == null ? 0.0f : Parent.AbsoluteX); } }
		internal float AbsoluteY { get { return Y + (Parent == null ? 0.0f : Parent.AbsoluteY); } }

		internal bool Contains(float x, float y)
		{
			return x >= AbsoluteX && x < AbsoluteX + Width && y >= AbsoluteY && y < AbsoluteY + Height;
		}

		/// <summary>The topmost visible widget that takes touches under the point.</summary>
		internal Widget HitTest(float x, float y)
		{
			List<Widget> shown = new List<Widget>(Shown);
			for (int i = shown.Count - 1; i >= 0; i--)
			{
				if (!shown[i].Visible)
					continue;
				Widget hit = shown[i].HitTest(x, y);
				if (hit != null)
					return hit;
			}
			return TakesTouch && Contains(x, y) ? this : null;
		}

		internal Widget Find(string name)
		{
			foreach (Widget child in Shown)
			{
				if (!child.Visible)
					continue;
				if (child.Name == name)
					return child;
				Widget found = child.Find(name);
				if (found != null)
					return found;
			}
			return null;
		}

		internal void Print(StringBuilder text, int depth)
		{
			foreach (Widget child in Shown)
			{
				if (!child.Visible)
					continue;
				if (child.Name != null)
					text.Append(new string(' ', depth * 2)).Append(child.Name).Append(child.Describe()).Append('\n');
				child.Print(text, child.Name == null ? depth : depth + 1);
			}
		}

		internal static string Quote(string text, UIFont font)
		{
			string quoted = " \"" + (text ?? "").Replace("\n", "\\n") + "\"";
			return font == null ? quoted : quoted + " [" + font + "]";
		}
	}

	public class Panel : Widget
	{
		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }
	}

	public class Label : Widget
	{
		public string Text { get; set; } = "";
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }

		internal override string Describe() { return Quote(Text, Font); }
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }

		internal override string Describe() { return Image == null ? "" : " [" + Path.GetFileName(Image.FileName) + "]"; }
	}

	public class Button : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont TextFont { get; set; }
		public UIColor BackgroundFilterColor { get; set; }
		public ImageAsset IconImage { get; set; }
		public event EventHandler<TouchEventArgs> ButtonAction;

		internal override bool TakesTouch { get { return true; } }
		internal override string Describe() { return Text == null ? "" : Quote(Text, TextFont); }

		internal override void TouchUp(float x, float y, bool inside)
		{
			if (inside && ButtonAction != null)
				ButtonAction(this, new TouchEventArgs());
		}
	}

	public class CheckBox : Widget
	{
		public CheckBoxStyle Style { get; set; }
		public bool Checked { get; set; }
		public event EventHandler<TouchEventArgs> CheckedChanged;

		internal override bool TakesTouch { get { return true; } }
		internal override string Describe() { return Checked ? " checked" : " unchecked"; }

		internal override void TouchUp(float x, float y, bool inside)
		{
			if (!inside)
				return;
			Checked = !Checked;
			if (CheckedChanged != null)
				CheckedChanged(this, new TouchEventArgs());
		}
	}

	public class Slider : Widget
	{
		public float MinValue { get; set; }
		public float MaxValue { get; set; }
		public float Value { get; set; }
		public float Step { get; set; }
		public event EventHandler<SliderValueChangeEventArgs> ValueChanging;
		public event EventHandler<SliderValueChangeEventArgs> ValueChanged;

		internal override bool TakesTouch { get { return true; } }
		internal override string Describe() { return " value=" + Value; }

		internal override void TouchDown(float x, float y) { Follow(x); }
		internal override void TouchMove(float x, float y) { Follow(x); }

		internal override void TouchUp(float x, float y, bool inside)
		{
			if (ValueChanged != null)
				ValueChanged(this, new SliderValueChangeEventArgs());
		}

		void Follow(float x)
		{
			float value = MinValue + (x - AbsoluteX) / Width * (MaxValue - MinValue);
			if (Step > 0.0f)
				value = MinValue + (float)Math.Round((value - MinValue) / Step) * Step;
			value = Math.Max(MinValue, Math.Min(MaxValue, value));
			if (value == Value)
				return;
			Value = value;
			if (ValueChanging != null)
				ValueChanging(this, new SliderValueChangeEventArgs());
		}
	}

	/// <summary>A tap opens the on-screen keyboard, which gives the text of the last `type`.</summary>
	public class EditableText : Label
	{
		public string DefaultText { get; set; }

		internal override bool TakesTouch { get { return true; } }

		/// <summary>
		/// The text is replaced as soon as the finger lifts inside, with no dialog and no way to
		/// cancel, unlike the SDK's on-screen keyboard. An empty last `type`, or no `type` at all,
		/// clears the field.
		/// </summary>
		internal override void TouchUp(float x, float y, bool inside)
		{
			if (inside)
				Text = UISystem.KeyboardText;
		}
	}

	/// <summary>Shows one page at a time; a swipe of a quarter of its width turns the page.</summary>
	public class PagePanel : Widget
	{
		readonly List<Panel> m_pages = new List<Panel>();
		float m_touchStartX;

		public int CurrentPageIndex { get; private set; }

		public void AddPage(Panel page)
		{
			AddChildLast(page);
			m_pages.Add(page);
		}

		public Panel GetPage(int index) { return m_pages[index]; }

		internal override IEnumerable<Widget> Shown
		{
			get { return m_pages.Count == 0 ? new Widget[0] : new Widget[] { m_pages[CurrentPageIndex] }; }
		}

		internal override bool TakesTouch { get { return true; } }
		internal override string Describe() { return " page " + (CurrentPageIndex + 1) + "/" + m_pages.Count; }

		internal override void TouchDown(float x, float y) { m_touchStartX = x; }

		internal override void TouchUp(float x, float y, bool inside)
		{
			if (x - m_touchStartX < -Width / 4 && CurrentPageIndex < m_pages.Count - 1)
				CurrentPageIndex++;
			else if (x - m_touchStartX > Width / 4 && CurrentPageIndex > 0)
				CurrentPageIndex--;
		}
	}

	public class Scene
	{
		public Scene()
		{
			RootWidget = new Panel();
			RootWidget.SetSize(Sce.PlayStation.Core.Environment.Display.Width, Sce.PlayStation.Core.Environment.Display.Height);
		}

		public Widget RootWidget { get; private set; }
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }
		public Transition Transition { get; set; }
	}

	public static class UISystem
	{
		static readonly object ms_lock = new object();
		static readonly Dictionary<int, Widget> ms_captured = new Dictionary<int, Widget>();
		static Scene ms_scene;

		/// <summary>What the on-screen keyboard gives: the text of the device's last `type`.</summary>
		internal static string KeyboardText = "";

		public static Scene CurrentScene { get { lock (ms_lock) return ms_scene; } }

		/// <summary>
		/// Initialize and Render do nothing in this stub, unlike the SDK, where the UI system draws
		/// the shown scene through the graphics context. Here the scene serves only for touches and
		/// for the device's `show`.
		/// </summary>
		public static void Initialize(GraphicsContext graphics) { }

		public static void SetScene(Scene scene, Transition transition = null)
		{
			lock (ms_lock)
			{
				ms_scene = scene;
				ms_captured.Clear();
				// The printed scene line is this stub's own addition, so a run's output shows each
				// scene change; the SDK prints nothing.
				Console.WriteLine("scene: " + scene.GetType().Name);
			}
		}

		public static void Update(List<TouchData> touches)
		{
			lock (ms_lock)
			{
				foreach (TouchData touch in touches)
				{
					float x = (touch.X + 0.5f) * Sce.PlayStation.Core.Environment.Display.Width;
					float y = (touch.Y + 0.5f) * Sce.PlayStation.Core.Environment.Display.Height;
					Widget widget;
					if (touch.Status == TouchStatus.Down)
					{
						widget = ms_scene == null ? null : ms_scene.RootWidget.HitTest(x, y);
						if (widget != null)
						{
							ms_captured[touch.ID] = widget;
							widget.TouchDown(x, y);
						}
					}
					else if (ms_captured.TryGetValue(touch.ID, out widget))
					{
						if (touch.Status == TouchStatus.Move)
						{
							widget.TouchMove(x, y);
						}
						else
						{
							ms_captured.Remove(touch.ID);
							widget.TouchUp(x, y, widget.Contains(x, y));
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws nothing here; the SDK renders the current scene.
		/// </summary>
		public static void Render() { }

		/// <summary>Centre of the visible widget of the shown scene with that name, in pixels.</summary>
		internal static bool FindCentre(string name, out float x, out float y)
		{
			lock (ms_lock)
			{
				Widget widget = ms_scene == null ? null : ms_scene.RootWidget.Find(name);
				x = widget == null ? 0.0f : widget.AbsoluteX + widget.Width / 2;
				y = widget == null ? 0.0f : widget.AbsoluteY + widget.Height / 2;
				return widget != null;
			}
		}

		internal static string Describe()
		{
			lock (ms_lock)
			{
				StringBuilder text = new StringBuilder("scene: " + (ms_scene == null ? "none" : ms_scene.GetType().Name) + "\n");
				if (ms_scene != null)
					ms_scene.RootWidget.Print(text, 1);
				return text.ToString();
			}
		}
	}
}
