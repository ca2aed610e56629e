/*
 * Runs one EntityMgr update on a puck-flagged sphere that has already been moved through a static
 * obstacle, then checks the contact count, position and velocity. The tests expect a bounce that
 * puts the sphere back in front of the obstacle with its normal speed scaled by 0.7. They expect
 * no bounce when the crossing point lies outside a quad or when the two entities share no flag
 * bit.
 */
using Sce.PlayStation.Core;
using Xunit;

namespace FlickHockey.Tests
{
	public class EntityTests
	{
		// A sphere of radius 0.5 that moved from z = 2 to z = -0.5 (x = 0.25) at 10 units/s toward the
		// obstacle at z = 0, both registered as the game registers its entities.
		static Entity Cross(CollisionObject obstacle, uint obstacleFlags)
		{
			// Both managers are reset so that entities and contacts from an earlier test don't
			// count.
			CollisionMgr.Initialise();
			EntityMgr.Initialise();

			Entity wall = new Entity();
			wall.SetCollisionObject(ref obstacle);
			wall.SetFlags(obstacleFlags);
			EntityMgr.RegisterEntity(ref wall, EntityState.kESStatic);

			Entity ball = new Entity(new Vector3(0.25f, 0, 2), 1.0f);
			CollisionObject sphere = new CollisionSphere(ball.Pos(), 0.5f);
			ball.SetCollisionObject(ref sphere);
			ball.SetFlags(Game.kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref ball, EntityState.kESDynamic);
			// Registered at z = 2 and only then moved to z = -0.5, so the update sees a move
			// across the obstacle rather than a sphere starting inside it.
			ball.SetPos(new Vector3(0.25f, 0, -0.5f));
			ball.SetVel(new Vector3(0, 0, -10));

			EntityMgr.Update(0.0f);
			return ball;
		}

		[Fact]
		public void ASphereCrossingAPlaneBouncesWithRestitution()
		{
			CollisionObject plane = new CollisionPlane(new ion.Plane(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0)));
			Entity ball = Cross(plane, Game.kEntityFlagPuck);

			Assert.Equal(1, CollisionMgr.NumContacts());
			// Radius 0.5 puts the touch at z = 0.5; the velocity of -10 is reversed and scaled, 10
			// × 0.7 = 7.
			Assert.Equal(0.5f, ball.Pos().Z, 3);
			Assert.Equal(7.0f, ball.Vel().Z, 3);
			Assert.True(ball.CollisionObject().CollisionOccured());
		}

		[Fact]
		public void ASphereCrossingAQuadBouncesOnlyInsideIt()
		{
			CollisionObject quad = new CollisionQuad(new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0));
			Entity ball = Cross(quad, Game.kEntityFlagPuck);
			Assert.Equal(1, CollisionMgr.NumContacts());
			Assert.Equal(7.0f, ball.Vel().Z, 3);

			CollisionObject aside = new CollisionQuad(new Vector3(2, -1, 0), new Vector3(4, -1, 0), new Vector3(2, 1, 0), new Vector3(4, 1, 0));
			// This quad spans x = 2 to 4, so the crossing at x = 0.25 misses it and the velocity
			// stays at -10.
			ball = Cross(aside, Game.kEntityFlagPuck);
			Assert.Equal(0, CollisionMgr.NumContacts());
			Assert.Equal(-10.0f, ball.Vel().Z);
		}

		[Fact]
		public void EntitiesWithNoSharedFlagDoNotCollide()
		{
			CollisionObject plane = new CollisionPlane(new ion.Plane(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0)));
			// Paddle and puck flags share no bit, so the pair is never tested and the sphere stays
			// past the plane.
			Entity ball = Cross(plane, Game.kEntityFlagPaddle);

			Assert.Equal(0, CollisionMgr.NumContacts());
			Assert.Equal(-0.5f, ball.Pos().Z);
			Assert.Equal(-10.0f, ball.Vel().Z);
		}
	}
}
