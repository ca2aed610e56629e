/*
 * Holds the player's settings (difficulty, timed mode flag, timed value, points target, paddle
 * offset, 3D view, volume and language) behind plain get/set properties, and saves them through
 * ISerializable under fixed keys. LoadSaveMgr writes and reads one instance as the options file
 * and prints its values.
 */
using System;
using System.Runtime.Serialization;

namespace FlickHockey
{
	[Serializable]

	public class OptionsData : ISerializable
	{
		
		/// <summary>
		/// These values are used when no options file exists. The properties do no range checks, so
		/// any value set later is stored and saved exactly as given.
		/// </summary>
		public OptionsData ()
		{
			m_difficulty	 				= 0;
			m_timedGame 					= false;
			m_paddleOffset 					= 20.0f;
			m_points 						= 7;
			m_3dView 						= true;
			m_volume 						= 6.0f;
			m_timed 						= 1;
			m_languageSelection				= 0;
		}

		public int Language
		{
			get
			{
				return m_languageSelection;
			}

			set
			{
				m_languageSelection = value;
			}
		}
		
		
		public int Timed
		{
			get
			{
				return m_timed;
			}
			
			set
			{
				m_timed = value;
			}	
		}

		public bool TimedGame
		{
			get
			{
				return m_timedGame;
			}

			set
			{
				m_timedGame = value;
			}
		}
		
		public bool View3D
		{
			get
			{
				return m_3dView;
			}
			
			set
			{
				m_3dView = value;
				
			}
		}
		
		public int Points
		{
			get 
			{
				return m_points;
			}
			
			set
			{ 
				m_points = value; 
			}
		}
		
		public int Difficulty
		{
			get
			{
				return m_difficulty;
			}
			
			set
			{
				m_difficulty = value;
				
			}
		}
		
		public float Volume
		{
			get
			{
				return m_volume;
			}
			
			set
			{
				m_volume = value;
			}
		}
		
		public float PaddleOffset
		{
			get 
			{
				return m_paddleOffset;
			}
			
			set
			{ 
				m_paddleOffset = value; 
			}
		}
		
		/// The constructor for the OptionsData that de-serializes an object
		public OptionsData(SerializationInfo info, StreamingContext context)
		{			
			m_3dView = (bool)info.GetValue("m_3dView", typeof(bool));
			m_difficulty = (int)info.GetValue("m_difficulty", typeof(int));
			m_paddleOffset = (float)info.GetValue("m_paddleOffset", typeof(float));
			m_points = (int)info.GetValue("m_points", typeof(int));
			// The timed-game flag is stored under the key "m_pointsGame". This key must match the
			// one in GetObjectData exactly, and files already written use it, so renaming it would
			// make GetValue throw on those files.
			m_timedGame = (bool)info.GetValue("m_pointsGame", typeof(bool));
			m_volume = (float)info.GetValue("m_volume", typeof(float));
			m_timed = (int)info.GetValue("m_timed", typeof(int));
			m_languageSelection = (int)info.GetValue("m_languageSelection", typeof(int)); 
		}
		
		/// The method for serializing the data
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The keys here and in the deserializing constructor must be the same strings; their
			// order does not matter because values are looked up by name.
			info.AddValue("m_3dView", m_3dView);
			info.AddValue("m_difficulty", m_difficulty);
			info.AddValue("m_paddleOffset", m_paddleOffset);
			info.AddValue("m_points", m_points);
			info.AddValue("m_pointsGame", m_timedGame);
			info.AddValue("m_volume", m_volume);
			info.AddValue("m_timed", m_timed);
			info.AddValue("m_languageSelection", m_languageSelection);
		}
		
	private bool						m_3dView;
	private bool 						m_timedGame;
	private float						m_volume;
	private float						m_paddleOffset;
	private int							m_points;
	private int							m_timed;
	private int 						m_difficulty;
	private int							m_languageSelection;
	}

}
