/*
 * Holds the high-score tables for points play and timed play at four levels (Easy, Medium, Hard
 * and PVP), each table kept as an int array of scores and a string array of names. The default
 * constructor fills each table with five zero scores and one fixed default name. The two
 * ISerializable members write and read all sixteen arrays under their field names. LoadSaveMgr
 * saves the object with BinaryFormatter and reads it back through a binder that admits this type,
 * strings, primitives and their arrays.
 */
using System;
using System.Runtime.Serialization;

namespace FlickHockey
{
	/// <summary>
	/// [Serializable] together with ISerializable makes the formatter call GetObjectData on save
	/// and the (SerializationInfo, StreamingContext) constructor on load, instead of copying fields
	/// on its own.
	/// </summary>
	[Serializable]

	public class HighScoreData : ISerializable
	{
		/// <summary>
		/// These tables are used when no high-score file exists; each of the eight score arrays
		/// starts as five zeros, and each of the eight name arrays starts with five identical
		/// entries, so every score array and name array begins with the same length of five.
		/// </summary>
		public HighScoreData ()
		{
			// Default Points
			m_pointScoresEasy 	= new int[5];
			m_timedScoresEasy 	= new int[5]; 
			m_pointScoresMedium = new int[5];
			m_timedScoresMedium = new int[5];
			m_pointScoresHard 	= new int[5];
			m_timedScoresHard 	= new int[5];
			m_pointScoresPVP 	= new int[5];
			m_timedScoresPVP 	= new int[5];

			// default Names
			m_pointNamesEasy 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"};
			m_timedNamesEasy 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"};
			m_pointNamesMedium 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"}; 
			m_timedNamesMedium 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"};
			m_pointNamesHard 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"}; 
			m_timedNamesHard 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"};
			m_pointNamesPVP 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"}; 
			m_timedNamesPVP 	= new string[]{"Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games", "Blue Harbor Games"};

		}

		/// <summary>
		/// The arrays are public and their length is never checked; after a load, each array has
		/// whatever length was saved, so reading code should not assume five entries.
		/// </summary>
		public int[] 		m_pointScoresEasy;
		public string[] 	m_pointNamesEasy;
		public int[] 		m_timedScoresEasy;
		public string[]		m_timedNamesEasy;
		public int[]		m_pointScoresMedium;
		public string[]		m_pointNamesMedium;
		public int[]		m_timedScoresMedium;
		public string[] 	m_timedNamesMedium;
		public int[]		m_pointScoresHard;
		public string[]		m_pointNamesHard;
		public int[]		m_timedScoresHard;
		public string[] 	m_timedNamesHard;
		public int[]		m_pointScoresPVP;
		public string[]		m_pointNamesPVP;
		public int[]		m_timedScoresPVP;
		public string[] 	m_timedNamesPVP;

		/// Deserialize
		public HighScoreData(SerializationInfo info, StreamingContext context)
		{
			m_pointScoresEasy = 	(int[])info.GetValue("m_pointScoresEasy", typeof(int[]));
			m_timedScoresEasy = 	(int[])info.GetValue("m_timedScoresEasy", typeof(int[]));
			m_timedNamesEasy = 		(string[])info.GetValue("m_timedNamesEasy", typeof(string[]));
			m_pointNamesEasy = 		(string[])info.GetValue("m_pointNamesEasy", typeof(string[]));
			m_pointScoresMedium = 	(int[])info.GetValue("m_pointScoresMedium", typeof(int[]));
			m_timedScoresMedium = 	(int[])info.GetValue("m_timedScoresMedium", typeof(int[]));
			m_timedNamesMedium = 	(string[])info.GetValue("m_timedNamesMedium", typeof(string[]));
			m_pointNamesMedium = 	(string[])info.GetValue("m_pointNamesMedium", typeof(string[]));
			m_pointScoresHard = 	(int[])info.GetValue("m_pointScoresHard", typeof(int[]));
			m_timedScoresHard = 	(int[])info.GetValue("m_timedScoresHard", typeof(int[]));
			m_timedNamesHard = 		(string[])info.GetValue("m_timedNamesHard", typeof(string[]));
			m_pointNamesHard = 		(string[])info.GetValue("m_pointNamesHard", typeof(string[]));
			m_pointScoresPVP = 		(int[])info.GetValue("m_pointScoresPVP", typeof(int[]));
			m_timedScoresPVP = 		(int[])info.GetValue("m_timedScoresPVP", typeof(int[]));
			m_timedNamesPVP = 		(string[])info.GetValue("m_timedNamesPVP", typeof(string[]));
			m_pointNamesPVP = 		(string[])info.GetValue("m_pointNamesPVP", typeof(string[]));
		}
		
		/// Serialize
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each key is the field's own name, and these strings must stay identical to the ones
			// read in the deserializing constructor, or files written here will no longer load.
			info.AddValue("m_pointScoresEasy", m_pointScoresEasy);
			info.AddValue("m_timedScoresEasy", m_timedScoresEasy);
			info.AddValue("m_timedNamesEasy", m_timedNamesEasy);
			info.AddValue("m_pointNamesEasy", m_pointNamesEasy);
			info.AddValue("m_pointScoresMedium", m_pointScoresMedium);
			info.AddValue("m_timedScoresMedium", m_timedScoresMedium);
			info.AddValue("m_timedNamesMedium", m_timedNamesMedium);
			info.AddValue("m_pointNamesMedium", m_pointNamesMedium);
			info.AddValue("m_pointScoresHard", m_pointScoresHard);
			info.AddValue("m_timedScoresHard", m_timedScoresHard);
			info.AddValue("m_timedNamesHard", m_timedNamesHard);
			info.AddValue("m_pointNamesHard", m_pointNamesHard);
			info.AddValue("m_pointScoresPVP", m_pointScoresPVP);
			info.AddValue("m_timedScoresPVP", m_timedScoresPVP);
			info.AddValue("m_timedNamesPVP", m_timedNamesPVP);
			info.AddValue("m_pointNamesPVP", m_pointNamesPVP);
		}

	}
}
