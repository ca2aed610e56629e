/*
 * Holds a player's name, id, type and goal count, plus a link to the Entity used as that player's
 * paddle.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;

namespace FlickHockey
{
	public class Player
	{
		private string 		m_name;
		private int     	m_id;
		private PlayerType	m_type;
		/// <summary>
		/// The field is public, so goal counts can also be changed directly without SetGoals.
		/// </summary>
		public int	   	m_goals;
		
		// link to the paddle .. for now
		private Entity 		m_entity;
		
		
		public Player(string name, int id, PlayerType type)
		{
			m_name 	= name;
			m_id 	= id;
			m_type	= type;
		}

		// Setter
		public void SetName(string name)
		{
		}

		public void SetId(int id)
		{
			m_id = id;
		}

		public void SetType(PlayerType type)
		{
			m_type = type;
		}

		public void SetGoals(int goals)
		{
			m_goals = goals;
		}
		
		// link to the paddle
		public void SetEntity( Entity entity )
		{
			// Entity is a class, so this stores a shared reference, and changes to the paddle show
			// through Entity().
			m_entity = entity;
		}

		// Getter
		public int Id()
		{
			return m_id;
		}
		
		public PlayerType Type()
		{
			return m_type;
		}
		public Entity Entity()
		{
			return m_entity;
		}
	}
}
