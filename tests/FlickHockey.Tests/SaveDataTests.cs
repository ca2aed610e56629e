/*
 * Checks LoadSaveMgr's options file and high-score file in /Documents in two ways. First, values
 * set on one manager and saved must come back unchanged in a second manager. Second, files holding
 * a serialized Hashtable must make both loads throw SerializationException and leave both loaded
 * flags false. The program started over such files must exit with an error.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace FlickHockey.Tests
{
	public class SaveDataTests
	{
		[Fact]
		public void OptionsAndHighScoresComeBackFromASave()
		{
			Device.ClearDocuments();
			LoadSaveMgr saved = new LoadSaveMgr();
			saved.optionsData.Difficulty = 2;
			saved.optionsData.TimedGame = true;
			saved.optionsData.Timed = 3;
			saved.optionsData.View3D = false;
			saved.optionsData.PaddleOffset = 12.0f;
			saved.optionsData.Language = 4;
			saved.highScoreData.m_timedScoresHard[0] = 12345;
			saved.highScoreData.m_timedNamesHard[0] = "Ada";
			// Both files are written by separate calls, and each is read back by its own load
			// below.
			saved.SaveState();
			saved.SaveHighScores();

			LoadSaveMgr loaded = new LoadSaveMgr();
			loaded.LoadState();
			loaded.LoadHighScores();
			Assert.Equal(2, loaded.optionsData.Difficulty);
			Assert.True(loaded.optionsData.TimedGame);
			Assert.Equal(3, loaded.optionsData.Timed);
			Assert.False(loaded.optionsData.View3D);
			Assert.Equal(12.0f, loaded.optionsData.PaddleOffset);
			Assert.Equal(4, loaded.optionsData.Language);
			Assert.Equal(12345, loaded.highScoreData.m_timedScoresHard[0]);
			Assert.Equal("Ada", loaded.highScoreData.m_timedNamesHard[0]);
			// The save must not leave its temporary file behind.
			Assert.False(File.Exists("/Documents/tempSaveFile.dat"));
			Device.ClearDocuments();
		}

		[Fact]
		public void ASaveFileHoldingAnotherTypeIsRefused()
		{
			Device.ClearDocuments();
			// Both file names get a valid binary-serialized object of the wrong type, so
			// deserialization succeeds but the load has to refuse the result.
			foreach (string file in new[] { "/Documents/FlickHockeySave.dat", "/Documents/HighScoreSave.dat" })
				using (FileStream stream = File.Create(file))
					new BinaryFormatter().Serialize(stream, new Hashtable { { "m_difficulty", 1 } });

			LoadSaveMgr loader = new LoadSaveMgr();
			Assert.Throws<SerializationException>(() => loader.LoadState());
			Assert.Throws<SerializationException>(() => loader.LoadHighScores());
			// A refused load leaves both loaded flags false, as if no file had been read.
			Assert.False(loader.bStateLoaded);
			Assert.False(loader.bDataLoaded);

			// A start with such a file ends with the error instead of waiting for good.
			Assert.Contains("BackgroundThread: Error", Device.Run(false, "wait 60"));
			Device.ClearDocuments();
		}
	}
}
