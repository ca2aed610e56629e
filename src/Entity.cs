/*
 * Holds a game object's motion state, its collision bit flags and its collision shape, plus the
 * static pair tests that EntityMgr dispatches to by shape type. Each test sweeps a sphere from
 * PrevPos to Pos, moves the entities to the touch position on a hit while keeping PrevPos, and
 * pushes a Contact to CollisionMgr for later resolution. The casts in the tests assume the
 * dispatcher has already matched the shape types.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;

namespace FlickHockey
{
	public class Entity
	{
		// An entity can be a member of one or more flags
		//
		// An entity can only collide with entities that are members of the same flags
		private uint m_flags;
		
		private Vector3 	m_pos;
		private Vector3 	m_prevPos;
		private Vector3 	m_vel;
		private Vector3 	m_accel;
		/// <summary>
		/// Scales the impulse this entity receives during contact resolution; 0 means it is never
		/// pushed.
		/// </summary>
		private float	  	m_invMass;

		private CollisionObject m_collisionObject;
		
		// Constructors
		public Entity()
		{}
		
		public Entity( Vector3 pos, float invMass )
		{
			m_pos		= pos;
			m_prevPos 	= pos;
			m_vel 		= new Vector3(0.0f, 0.0f, 0.0f);
			m_accel 	= new Vector3(0.0f, 0.0f, 0.0f);
			m_invMass 	= invMass;
			m_flags 	= 0;

		}
		

		// Setters
		public void SetPos(Vector3 pos, bool bSetPrevPos = true)
		{
			// Passing false moves the entity without touching m_prevPos, so the start of the swept
			// move is kept for the collision tests.
			if( bSetPrevPos )
			{
				m_prevPos = m_pos;
			}
			m_pos = pos;
		}

		public void SetVel(Vector3 vel)
		{
			m_vel = vel;
		}

		public void SetAccel(Vector3 accel)
		{
			m_accel = accel;
		}

		public void SetInvMass(float invMass)
		{
			m_invMass = invMass;
		}
		
		public void SetCollisionObject( ref CollisionObject collisionObject )
		{
			m_collisionObject = collisionObject;
		}

		
		// Getters
		public Vector3 Pos()
		{
			return m_pos;
		}		

		public void SetFlags(uint flags)
		{
			// Flags accumulate by bitwise OR; e.g. 0b01 then 0b10 gives 0b11, and ClearFlags(0b01)
			// then leaves 0b10.
			m_flags |= flags;
		}
		public void ClearFlags(uint flags)
		{
			m_flags &= ~flags;
		}
		public uint Flags()
		{
			return m_flags;
		}
		
		//
		public void ForceY( float val )
		{
			// Pins the entity to height val and zeroes its vertical velocity and acceleration.
			m_pos.Y = val;
			m_vel.Y = 0.0f;
			m_accel.Y = 0.0f;
		}
		public Vector3 PrevPos()
		{
			return m_prevPos;
		}

		public Vector3 Vel()
		{
			return m_vel;
		}
		public Vector3 Accel()
		{
			return m_accel;
		}

		public float InvMass()
		{
			return m_invMass;
		}
		public void Reset( Vector3 pos )
		{
			// SetPos is called twice so that both m_prevPos and m_pos end at pos: the first call
			// moves the old position into m_prevPos, and the second overwrites it.
			SetPos(pos);
			SetPos(pos);
			m_vel = new Vector3(0.0f, 0.0f, 0.0f);
			m_accel = new Vector3(0.0f, 0.0f, 0.0f);
			
			if( m_collisionObject != null )
			{
				m_collisionObject.SetCollisionOccured(false);
			}			
		}
	
		public CollisionObject CollisionObject()
		{
			return m_collisionObject;
		}
		
		//----------------------------------- Collision Checks ---------------------------

		public static bool CheckCollisionSpherePlane( ref Entity entity0, ref Entity entity1, float gameTime)
		{
	
			Vector3         	intersect = new Vector3(0.0f, 0.0f, 0.0f);
        	float           	time = float.MaxValue;

			CollisionSphere sphere = (CollisionSphere)entity0.CollisionObject();
			CollisionPlane  plane = (CollisionPlane)entity1.CollisionObject();
			
			Vector3 sphereStart = entity0.PrevPos();
			Vector3 sphereEnd = entity0.Pos();
			
			// The pair is tested only when the two entities share at least one flag bit.
			if( (entity1.Flags() & entity0.Flags()) == 0 )
			{
				return false;
			}
			
			bool bCollided = CollisionMgr.SpherePlaneSweep(sphere.Radius(), ref sphereStart, ref sphereEnd, plane.Plane(), out intersect, out time );
			CollisionMgr.EnableDebug(false);
			if( bCollided )
			{
				// Set Position of Sphere to intersection
				entity0.SetPos(intersect, false);
				
				// Create Contact
				Contact contact;
				contact.m_entity0		= entity0;
				// A null second entity marks a static surface, so resolution pushes only entity0.
				contact.m_entity1 		= null;
				contact.m_restitution	= 0.7f;
				contact.m_contactNormal	= plane.Plane().Normal;
				// The sweep fraction is converted to game time; e.g. gameTime 10, time 0.5 and a
				// TimeDelta of 0.02 give 10.01.
				contact.m_collisionTime 	
					= gameTime + time * Game.TimeDelta();
				
				CollisionMgr.AddContact(contact);
								
				
				return true;
			}
			
			return false;
		}
		
		public static bool CheckCollisionSphereQuad( ref Entity entity0, ref Entity entity1, float gameTime )
		{
			Vector3			intersect 	= new Vector3(0.0f, 0.0f, 0.0f);
			float			time 		= float.MaxValue;
			
			CollisionSphere sphere = (CollisionSphere)entity0.CollisionObject();
			CollisionQuad  quad = (CollisionQuad)entity1.CollisionObject();
			
			Vector3 sphereStart = entity0.PrevPos();
			Vector3 sphereEnd = entity0.Pos();
			
			if( (entity1.Flags() & entity0.Flags()) == 0 )
			{
				return false;
			}
			
			bool bCollided = CollisionMgr.SpherePlaneSweep(sphere.Radius(), ref sphereStart, ref sphereEnd, quad.Plane(), out intersect, out time );
			if( bCollided )
			{
				// intersect is the sphere centre at the moment of touch; stepping back one radius
				// along the normal gives the point on the quad's plane.
				Vector3 intersectPoint = intersect - sphere.Radius() * quad.Plane().Normal;
				// The quad is split into triangles 0-1-2 and 2-1-3 along the edge from corner 1 to
				// corner 2, so the corners are expected in that order.
				bool bIn0 = CollisionMgr.PointInTriangle( intersectPoint, quad.m_points[0], quad.m_points[1], quad.m_points[2] );
				bool bIn1 = CollisionMgr.PointInTriangle( intersectPoint, quad.m_points[2], quad.m_points[1], quad.m_points[3] );
				
				if( bIn0 || bIn1 )
				{
					// Set Position of Sphere to intersection
					entity0.SetPos(intersect, false);
					
					// Create Contact
					Contact contact;
					contact.m_entity0		= entity0;
					contact.m_entity1 		= null;
					contact.m_restitution	= 0.7f;
					contact.m_contactNormal	= quad.Plane().Normal;
					contact.m_collisionTime 	
						= gameTime + time * Game.TimeDelta();
					
					CollisionMgr.AddContact(contact);
									
					
					return true;
				}

			}
			
			return false;
		}
		
		
		public static bool CheckCollisionSphereSphere( ref Entity entity0, ref Entity entity1, float gameTime )
		{
			float 			time0 		= -1.0f;
			float			time1 		= -1.0f;
			
			CollisionSphere sphere0 = (CollisionSphere)entity0.CollisionObject();
			CollisionSphere sphere1 = (CollisionSphere)entity1.CollisionObject();
			
			Vector3 sphere0Start = entity0.PrevPos();
			Vector3 sphere0End = entity0.Pos();

			Vector3 sphere1Start = entity1.PrevPos();
			Vector3 sphere1End = entity1.Pos();
						
			bool bCollided = CollisionMgr.SphereSphereSweep(sphere0.Radius(), ref sphere0Start, ref sphere0End, 
															   sphere1.Radius(), ref sphere1Start, ref sphere1End, 
															   out time0, out time1 );
			
			// time0 must lie in (0, 1]: a start that already overlaps gives 0 and no relative
			// motion gives -1, and both are skipped.
			if( bCollided && time0 > 0.0f  && time0 <= 1.0f )
			{
				// Both spheres move to their positions at the first touch, each using the same
				// fraction of its own move.
				Vector3 v = Vector3.Lerp(sphere0Start, sphere0End, time0);
				entity0.SetPos( v, false);
				Vector3 v1 = Vector3.Lerp(sphere1Start, sphere1End, time0);
				entity1.SetPos( v1, false);
				
								
				// Create Contact
				Vector3 diff = entity1.Pos() - entity0.Pos();
				Vector3 normDiff = Vector3.Normalize(diff);
				Vector3 normScaled = normDiff * 0.7f;
				
				Vector3 surfacePoint = entity0.Pos() + normScaled;
				// normal works out to -0.7 times the unit vector from entity0 to entity1, so the
				// normalized contact normal points from entity1 towards entity0.
				Vector3 normal = entity0.Pos() - surfacePoint;


				Contact contact;
				contact.m_entity0		= entity0;
				contact.m_entity1 		= entity1;
				contact.m_restitution	= 0.7f;
				contact.m_contactNormal	= Vector3.Normalize( normal );
				contact.m_collisionTime 	
					= gameTime + time0 * Game.TimeDelta();
				
				CollisionMgr.AddContact(contact);

				return true;
			}
			
			return false;
		}
		
	}
}
