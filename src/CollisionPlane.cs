/*
 * Wraps a fixed ion.Plane as a collision shape, together with the flag that EntityMgr sets when a
 * contact involves it and that Entity.Reset clears.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;


namespace FlickHockey
{
	public class CollisionPlane : CollisionObject
	{
		private ion.Plane	m_plane;
		private bool 	m_collisionOccured;
		
		public CollisionPlane(ion.Plane plane)
		{
			m_plane = plane;
		}
		
		/// <summary>
		/// The sphere-plane sweeps use this plane, and its normal becomes the contact normal.
		/// </summary>
		public ion.Plane Plane()
		{
			return m_plane;
		}
		
		// Base Class Methods
		public override void CheckCollision( ref CollisionObject collisionObject, float gameTime )
		{
		}
		

		public override void SetCollisionOccured(bool state)
		{
			m_collisionOccured = state;
		}
		public override bool CollisionOccured()
		{
			return m_collisionOccured;
		}


		
	}
}
