/*
 * Describes a flat four-cornered surface: a plane for the sweep, the corners used to check that
 * the touch point lies within the quad, and a flag set when a contact involves it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;


namespace FlickHockey
{
	public class CollisionQuad : CollisionObject
	{
		private ion.Plane m_plane;
		public Vector3[] m_points = new Vector3[4];
		private bool m_collisionOccured;

		public CollisionQuad( Vector3 p0, Vector3 p1, 
							  Vector3 p2, Vector3 p3)
		{
			// The plane is built from the first three corners only; the sphere-quad test treats p3
			// as lying on it.
			m_plane = new ion.Plane(p0, p1, p2);
			m_points[0] = p0;
			m_points[1] = p1;
			m_points[2] = p2;
			m_points[3] = p3;
		}
		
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
