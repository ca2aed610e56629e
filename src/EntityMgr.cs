/*
 * Keeps lists of static and dynamic entities and runs one collision pass per update. Every dynamic
 * entity is tested against every static one and against each other dynamic once. The resulting
 * contacts collect in CollisionMgr, and ResolveCollisions then turns them into velocity changes
 * and sounds. Initialise must run before RegisterEntity or Update.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;

// Managing Entity Lists
namespace FlickHockey
{
	public class EntityMgr
	{
		private static List<Entity> ms_dynamicEntities;
		private static List<Entity> ms_staticEntities;

		public static void Initialise()
		{
			ms_staticEntities = new List<Entity>();
			ms_dynamicEntities = new List<Entity>();
		}
		
		public static void RegisterEntity( ref Entity entity, EntityState state )
		{
			switch( state )
			{
				case EntityState.kESStatic:
					ms_staticEntities.Add( entity );
					break;
				case EntityState.kESDynamic:
				// Any state other than kESStatic is treated as dynamic.
				default:
					ms_dynamicEntities.Add( entity );
					break;
			}
		}
		
		public static List<Entity> Entities( EntityState state )
		{
			if( state == EntityState.kESStatic)
			{
				return ms_staticEntities;
			}
			else
			{
				return ms_dynamicEntities;
			}
		}
		
		
		//
		public static void Update( float gameTime)
		{
			// reset collision manager 
			CollisionMgr.Reset();
			

			// The counts are read once, so the pass covers only entities registered before it
			// starts.
			int numDynamics = ms_dynamicEntities.Count;
			int numStatics = ms_staticEntities.Count;
			
			// for each dynamic, run against all the statics
			for( int i = 0; i < numDynamics; ++i)
			{
				Entity dynamic = ms_dynamicEntities[i];
				for( int j = 0; j < numStatics; ++j )
				{
					Entity staticEnt = ms_staticEntities[j];
					
					CheckCollision(ref dynamic, ref staticEnt, gameTime);
				}
			}
			
			// for each pair of dynamics, run them against each other
			for( int i = 0; i < numDynamics-1; ++i)
			{
				Entity dynamic0 = ms_dynamicEntities[i];
				// Starting j at i + 1 tests each unordered pair once; e.g. three dynamics give the
				// pairs 0-1, 0-2 and 1-2.
				for(int j = i + 1; j < numDynamics; ++j)
				{
					Entity dynamic1 = ms_dynamicEntities[j];

					CheckCollision(ref dynamic0, ref dynamic1, gameTime);
				}
			}
			
			ResolveCollisions();
			
		}
		
		private static bool CheckCollision( ref Entity entity1, ref Entity entity2, float gameTime)
		{
			// A test runs only when entity1 is a sphere; the shape of entity2 then picks the pair
			// test, and every other ordering returns false.
			if( entity1.CollisionObject() as CollisionSphere != null )
			{
				if( entity2.CollisionObject() as CollisionSphere != null )
				{
					return Entity.CheckCollisionSphereSphere(ref entity1, ref entity2, gameTime);
				}
				else if( entity2.CollisionObject() as CollisionPlane != null )
				{
					return Entity.CheckCollisionSpherePlane(ref entity1, ref entity2, gameTime);
				}
				else if( entity2.CollisionObject() as CollisionQuad != null)
				{
					return Entity.CheckCollisionSphereQuad(ref entity1, ref entity2, gameTime);
				}
				else 
				{
					System.Console.WriteLine("Unsupported Collision Type (entity2)");
					return false;
				}
			}
			else if( entity1.CollisionObject() as CollisionPlane != null )
			{
				return false;
			}
			else
			{
				return false;
			}
			
		}
		
		
		private static void ResolveCollisions()
		{
			int numContacts = CollisionMgr.NumContacts();
			for(int i = 0; i < numContacts; ++i)
			{
				Contact collision = CollisionMgr.Contact(i);
				
				// This is entity0's velocity relative to entity1, or its own velocity when it hits
				// a static surface.
				Vector3 difVelocity = collision.m_entity0.Vel();
				// Every contact marks its shapes as collided, including contacts that are already
				// separating.
				collision.m_entity0.CollisionObject().SetCollisionOccured(true);

				if( collision.m_entity1	!= null)
				{
					collision.m_entity1.CollisionObject().SetCollisionOccured(true);
					difVelocity = difVelocity - collision.m_entity1.Vel();
				}
				float contactVelocitySep = Vector3.Dot(difVelocity, collision.m_contactNormal);
					
				// A positive dot means entity0 is already moving away along the normal.
				if (contactVelocitySep > 0.0f)
				{
					// Already separating
					// Do nothing
				}
				else
				{
					// This is the target separation speed after the bounce; e.g. -10 with
					// restitution 0.7 gives 7, so deltaVelocity is 17.
					float newContactVelocitySep = -contactVelocitySep * collision.m_restitution;
					float deltaVelocity = newContactVelocitySep - contactVelocitySep;

					float totalInverseMass = collision.m_entity0.InvMass();
					if( collision.m_entity1 != null )
					{
						totalInverseMass += collision.m_entity1.InvMass();
					}
					
					// When neither entity can be pushed, entity0 is simply stopped.
					if (totalInverseMass <= 0.0f)
					{
						// setVelocity zero;
						collision.m_entity0.SetVel( new Vector3(0.0f, 0.0f, 0.0f) );
					}
					else
					{
						// The impulse is shared by inverse mass; with both inverse masses at 1 and
						// deltaVelocity 17, impulse is 8.5, and each entity changes by 8.5 in
						// opposite directions, a relative change of 17.
						float impulse = deltaVelocity / totalInverseMass;
	 					Vector3 impulsePerIMass =  collision.m_contactNormal * impulse;
						
						Vector3 extra = impulsePerIMass * collision.m_entity0.InvMass();
						collision.m_entity0.SetVel( collision.m_entity0.Vel() + extra);
						
						// A paddle sound plays for two-entity contacts and a cushion sound for
						// static ones, placed at entity0's position.
						AudioSource source = AudioSystem.NextSource;
						source.Position = collision.m_entity0.Pos();
						if( collision.m_entity1 != null )
						{
							source.Play((int)SoundId.kPaddleHit);
						}
						else
						{
							source.Play((int)SoundId.kCushionHit);
						}

						if(collision.m_entity1 != null )
						{
							extra = impulsePerIMass * -collision.m_entity1.InvMass();
							collision.m_entity1.SetVel( collision.m_entity1.Vel() + extra);
						}					
						
					}
				}
				
			}
		}
	}

}
