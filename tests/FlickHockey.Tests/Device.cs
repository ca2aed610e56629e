using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// The tests share /Documents and the game's static state, so none of them runs in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlickHockey.Tests
{
	/// <summary>Runs the built program as the start does, with a device script on its input.</summary>
	static class Device
	{
		/// <summary>Options: a timed game (one minute, the default length), back to the title.</summary>
		public static readonly string[] kTimedOneMinute = { "wait 30", "tap OptionsButton", "wait 5", "tap TimedGameSelect", "tap BackButton", "wait 5" };

		public static string Run(params string[] script)
		{
			return Run(true, script);
		}

		/// <summary>As Run; closes is false where the program must end with an error.</summary>
		public static string Run(bool closes, params string[] script)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "FlickHockey.dll"))
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			using (Process process = Process.Start(info))
			{
				var output = process.StandardOutput.ReadToEndAsync();
				process.StandardInput.Write(string.Join("\n", script) + "\n");
				process.StandardInput.Close();
				Assert.True(process.WaitForExit(300000), "the program did not close at the end of its script");
				Assert.Equal(closes, process.ExitCode == 0);
				return output.Result;
			}
		}

		/// <summary>What each `show` printed: its scene line and the lines under it.</summary>
		public static List<string> Shows(string output)
		{
			List<string> shows = new List<string>();
			string[] lines = output.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				if (!lines[i].StartsWith("scene: ") || i + 1 >= lines.Length || !lines[i + 1].StartsWith("  "))
					continue;
				List<string> block = new List<string> { lines[i] };
				while (i + 1 < lines.Length && lines[i + 1].StartsWith("  "))
					block.Add(lines[++i]);
				shows.Add(string.Join("\n", block));
			}
			return shows;
		}

		/// <summary>The line of the widget or model NAME in a show, trimmed.</summary>
		public static string Line(string show, string name)
		{
			return show.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(name + " ") || l == name);
		}

		/// <summary>The position printed for a model file in a show, or null if it was not drawn.</summary>
		public static float[] ModelPosition(string show, string file, int index = 0)
		{
			string line = show.Split('\n').Where(l => l.Contains("model /Application/assets/" + file)).ElementAtOrDefault(index);
			return line == null ? null : line.Substring(line.IndexOf('(') + 1).TrimEnd(')').Split(", ").Select(float.Parse).ToArray();
		}

		public static void ClearDocuments()
		{
			Directory.CreateDirectory("/Documents");
			foreach (string file in Directory.GetFiles("/Documents"))
				File.Delete(file);
		}
	}
}
