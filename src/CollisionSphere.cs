/*
 * A moving sphere shape that tracks its current and previous centre so the sweeps can test the
 * whole move. Its own CheckCollision forwards sphere-plane pairs to CollisionMgr.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;


namespace FlickHockey
{
	public class CollisionSphere : CollisionObject
	{
		private Vector3 m_pos;
		private Vector3 m_prevPos;
		private float	m_radius;
		private bool	m_collisionOccured;
		
		public CollisionSphere(Vector3 center, float radius)
		{
			m_pos = center;
			// Both centres start equal, so the first sweep covers no motion.
			m_prevPos = center;
			m_radius = radius;
		}
		
		public Vector3 Pos()
		{
			return m_pos;
		}
		
		public Vector3 PrevPos()
		{
			return m_prevPos;
		}
		
		public float Radius()
		{
			return m_radius;
		}
		
		public void SetPos(Vector3 pos)
		{
			// Each move keeps the previous centre for the next sweep.
			m_prevPos = m_pos;
			m_pos = pos;
		}
		
		//
		// Base Class Methods
		//
		public override void CheckCollision( ref CollisionObject collisionObject, float gameTime )
		{
			// Sphere pairs are ignored here, and pairs with any shape other than a plane fall
			// through without a test.
			if( collisionObject as CollisionSphere != null )
			{
				return;
			}
			else if( collisionObject as CollisionPlane != null)
			{
				CollisionSphere sphere = this;
				CollisionPlane plane   = collisionObject as CollisionPlane;
				CollisionMgr.CheckCollisionSpherePlane( ref sphere, ref plane, gameTime );
			}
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
