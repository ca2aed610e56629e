// Stand-in for the handheld device itself (Sce.PlayStation.Core.Environment): its 854 x 480
// display, paced at 60 frames a second, and its touch screen and keyboard, driven by an input
// script read from standard input, one command a line:
//   tap NAME        a finger goes down on the centre of the visible widget NAME, lifts next frame
//   touch ID X Y    finger ID is down at pixel X, Y from this frame on
//   release ID      finger ID lifts
//   type TEXT       the text the on-screen keyboard gives the next tapped EditableText
//   wait N          N frames run before the next command
//   show            prints the shown scene's visible widgets and the models drawn last frame
// Once the input has ended and every command is done, the device closes the app.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Sce.PlayStation.Core.Environment
{
	public static class Display
	{
		public const int Width = 854;
		public const int Height = 480;

		static readonly object ms_lock = new object();
		static readonly Stopwatch ms_clock = Stopwatch.StartNew();
		static List<string> ms_drawing = new List<string>();
		static List<string> ms_shown = new List<string>();
		static double ms_nextFrame;

		internal static void Draw(string item)
		{
			lock (ms_lock)
				ms_drawing.Add(item);
		}

		/// <summary>Waits for the next 1/60 s, like a display's vsync, and shows the frame.</summary>
		internal static void Present()
		{
			double now = ms_clock.Elapsed.TotalSeconds;
			ms_nextFrame = Math.Max(ms_nextFrame + 1.0 / 60.0, now);
			if (ms_nextFrame > now)
				Thread.Sleep(TimeSpan.FromSeconds(ms_nextFrame - now));
			lock (ms_lock)
			{
				ms_shown = ms_drawing;
				ms_drawing = new List<string>();
			}
		}

		internal static List<string> LastFrame()
		{
			lock (ms_lock)
				return new List<string>(ms_shown);
		}
	}

	public static class SystemEvents
	{
		class Finger
		{
			public float X, Y;
			public TouchStatus Status;
		}

		const int kTapFinger = 99;

		static readonly ConcurrentQueue<string> ms_commands = new ConcurrentQueue<string>();
		static readonly SortedDictionary<int, Finger> ms_fingers = new SortedDictionary<int, Finger>();
		static volatile bool ms_inputEnded;
		static Thread ms_reader;
		static int ms_waitFrames;
		static bool ms_tapDown;
		static List<TouchData> ms_touches = new List<TouchData>();

		/// <summary>Applies the input script's commands that are due this frame.</summary>
		public static void CheckEvents()
		{
			if (ms_reader == null)
			{
				ms_reader = new Thread(ReadInput) { IsBackground = true };
				ms_reader.Start();
			}

			foreach (KeyValuePair<int, Finger> finger in new List<KeyValuePair<int, Finger>>(ms_fingers))
			{
				if (finger.Value.Status == TouchStatus.Up)
					ms_fingers.Remove(finger.Key);
				else
					finger.Value.Status = TouchStatus.Move;
			}

			if (ms_tapDown)
			{
				ms_fingers[kTapFinger].Status = TouchStatus.Up;
				ms_tapDown = false;
			}
			else if (ms_waitFrames > 0)
			{
				ms_waitFrames--;
			}
			else
			{
				RunCommands();
			}

			List<TouchData> touches = new List<TouchData>();
			foreach (KeyValuePair<int, Finger> finger in ms_fingers)
			{
				TouchData data;
				data.ID = finger.Key;
				data.Status = finger.Value.Status;
				data.X = finger.Value.X / Display.Width - 0.5f;
				data.Y = finger.Value.Y / Display.Height - 0.5f;
				touches.Add(data);
			}
			ms_touches = touches;
		}

		internal static List<TouchData> Touches()
		{
			return new List<TouchData>(ms_touches);
		}

		static void ReadInput()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
				ms_commands.Enqueue(line.Trim());
			ms_inputEnded = true;
		}

		/// <summary>Runs commands until one that takes frames (tap, touch, release, wait).</summary>
		static void RunCommands()
		{
			while (true)
			{
				bool ended = ms_inputEnded;
				string line;
				if (!ms_commands.TryDequeue(out line))
				{
					if (ended)
					{
						Console.Out.Flush();
						System.Environment.Exit(0);
					}
					return;
				}

				string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#"))
					continue;

				switch (words[0])
				{
				case "tap":
					float x, y;
					if (words.Length < 2 || !UISystem.FindCentre(words[1], out x, out y))
					{
						Console.WriteLine("device: no visible widget " + (words.Length < 2 ? "" : words[1]));
						continue;
					}
					ms_fingers[kTapFinger] = new Finger { X = x, Y = y, Status = TouchStatus.Down };
					ms_tapDown = true;
					return;
				case "touch":
					int id = int.Parse(words[1]);
					Finger finger;
					if (!ms_fingers.TryGetValue(id, out finger))
						ms_fingers[id] = finger = new Finger { Status = TouchStatus.Down };
					finger.X = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
					finger.Y = float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
					return;
				case "release":
					if (ms_fingers.TryGetValue(int.Parse(words[1]), out finger))
						finger.Status = TouchStatus.Up;
					return;
				case "type":
					UISystem.KeyboardText = line.Length > 5 ? line.Substring(5) : "";
					continue;
				case "wait":
					int frames = int.Parse(words[1]);
					if (frames <= 0)
						continue;
					ms_waitFrames = frames - 1;
					return;
				case "show":
					Console.Write(UISystem.Describe());
					foreach (string item in Display.LastFrame())
						Console.WriteLine("  " + item);
					continue;
				default:
					Console.WriteLine("device: unknown command " + words[0]);
					continue;
				}
			}
		}
	}
}
