/*
 * Saves and loads two objects, the high-score tables and the game options, as BinaryFormatter
 * files at fixed paths, and exposes them through public fields to the rest of the game. Each save
 * writes a shared temporary file, deletes the target, copies the temporary file into its place and
 * then deletes the temporary file. Each load reads its target through a restricting binder, or
 * falls back to fresh defaults when the file is missing. Because both saves use the same temporary
 * path, saves must not run at the same time.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace FlickHockey
{
	public class LoadSaveMgr
	{
		/// <summary>
		/// Starting with default objects keeps highScoreData and optionsData non-null before any
		/// load; both flags stay false until the matching Load call finishes.
		/// </summary>
		public LoadSaveMgr ()
		{
			highScoreData = new HighScoreData();
			optionsData = new OptionsData();
			bStateLoaded = false;
			bDataLoaded = false;
		}
		
			// save the high scores to file
			public void SaveHighScores()
			{
			    var fileStream = new FileStream(tempSaveFile, FileMode.Create, FileAccess.Write);
			    var binSerializer = new BinaryFormatter();
			    try
			    {
			        binSerializer.Serialize(fileStream, highScoreData);
			    }
			    catch (System.Runtime.Serialization.SerializationException e)
			    {
			        Console.WriteLine("Exception caught (Serialization) : {0}", e.ToString());
			        // The finally block still closes the stream before the exception leaves, and
			        // the real save file is left untouched because the copy step below is never
			        // reached.
			        throw;
			    }
			    finally
			    {
			        fileStream.Close();
			    }
				
				if(File.Exists(tempSaveFile))
				{
					// File.Copy without an overwrite flag throws when the target exists, so the
					// old file is deleted first; File.Delete does nothing when the file is already
					// missing.
					DeleteHighScoresFile();
					File.Copy(tempSaveFile, highScoreName);
					File.Delete(tempSaveFile);
				}
				else
				{
					Console.WriteLine("Save Failed");
					File.Delete(tempSaveFile);
				}
			}

			// deserialize the data and create it
			public void LoadHighScores()
			{
				if(File.Exists(highScoreName))
				{
				    var fileStream = new FileStream(highScoreName, FileMode.Open, FileAccess.Read);
				    var binSerializer = new BinaryFormatter();
				    // The binder limits which types the file may name, and any other type ends the
				    // load with a SerializationException.
				    binSerializer.Binder = new SaveDataBinder();
				    try
				    {
				        highScoreData =  (HighScoreData)binSerializer.Deserialize(fileStream);
				    }
				    catch (System.Runtime.Serialization.SerializationException e)
				    {
				        Console.WriteLine("Failed to load: {0}", e.ToString());
				        throw;
				    }
				    finally
				    {
				        fileStream.Close();
				    }
				}
				else
				{
					highScoreData = new HighScoreData();
				}
				// This line runs after a successful read or after defaults are used, but not when
				// deserialization throws, so bDataLoaded stays false for an unreadable file;
				// bStateLoaded follows the same rule in LoadState.
				bDataLoaded = true;
			}
			
			public void SaveState()
			{	
			    var fileStream = new FileStream(tempSaveFile, FileMode.Create, FileAccess.Write);
			    var binSerializer = new BinaryFormatter();
			    try
			    {
			        binSerializer.Serialize(fileStream, optionsData);
			    }
			    catch (System.Runtime.Serialization.SerializationException e)
			    {
			        Console.WriteLine("Exception caught (Serialization) : {0}", e.ToString());
			        throw;
			    }
			    finally
			    {
			        fileStream.Close();
			    }
				
				if(File.Exists(tempSaveFile))
				{
					DeleteSaveFile();
					File.Copy(tempSaveFile, saveFileName);
					File.Delete(tempSaveFile);
				}
				else
				{
					Console.WriteLine("Save Failed");
					File.Delete(tempSaveFile);
				}
			}
			
			public void LoadState()
			{
				if(File.Exists(saveFileName))
				{
				    var fileStream = new FileStream(saveFileName, FileMode.Open, FileAccess.Read);
				    var binSerializer = new BinaryFormatter();
				    binSerializer.Binder = new SaveDataBinder();
				    try
				    {
				        optionsData =  (OptionsData)binSerializer.Deserialize(fileStream);
				    }
				    catch (System.Runtime.Serialization.SerializationException e)
				    {
				        Console.WriteLine("Failed to load: {0}", e.ToString());
				        throw;
				    }
				    finally
				    {
				        fileStream.Close();
				    }
				}
				else
				{
					optionsData = new OptionsData();
				}
				bStateLoaded = true;
			}
			
			// print data to console window 
			public void PrintData(bool highScores = false)
			{
				// Only the options are ever printed; passing true returns at once with no output.
				if(highScores)
				{
					return;
				}
				
				Console.WriteLine("LoadSaveData:\nDifficulty: {0}\nTimedGame: {1}\nPaddleOffset: {2}\nPoints: {3}\n3DView: {4}\nVolume: {5}\nTimed: {6}"
					, optionsData.Difficulty, optionsData.TimedGame, optionsData.PaddleOffset,
					optionsData.Points, optionsData.View3D, optionsData.Volume, optionsData.Timed);
			}
			// deletes the save file not the actual object 
			public void DeleteSaveFile()
			{
				File.Delete(saveFileName);
			}
			
			public void DeleteHighScoresFile()
			{
				File.Delete(highScoreName);
			}

		// only lets the save data types (and plain values) come back out of a save file
		private sealed class SaveDataBinder : SerializationBinder
		{
			/// <summary>
			/// The two save types are matched by full type name alone, ignoring the assembly name.
			/// Any other type is resolved from both names and allowed only when it, or its array
			/// element type, is a primitive or string. For example, System.Int32[] has element type
			/// Int32 and passes, while a name that resolves to null throws.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				if(typeName == typeof(HighScoreData).FullName)
					return typeof(HighScoreData);
				if(typeName == typeof(OptionsData).FullName)
					return typeof(OptionsData);

				Type type = Type.GetType(typeName + ", " + assemblyName);
				Type element = (type != null && type.IsArray) ? type.GetElementType() : type;
				if(element != null && (element.IsPrimitive || element == typeof(string)))
					return type;

				throw new SerializationException("Unexpected type in save file: " + typeName);
			}
		}

		public HighScoreData		highScoreData;
		public OptionsData			optionsData;
		
		// define the file names 
		private const string 	saveFileName  	= "/Documents/FlickHockeySave.dat";
		/// <summary>
		/// The same temporary path serves both SaveHighScores and SaveState.
		/// </summary>
		private const string 	tempSaveFile 	= "/Documents/tempSaveFile.dat";
		private const string 	highScoreName	= "/Documents/HighScoreSave.dat";
		public bool 			bStateLoaded;
		public bool				bDataLoaded;
	}
}
