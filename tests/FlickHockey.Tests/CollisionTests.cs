/*
 * Checks CollisionMgr's static sweep helpers against hand-worked cases: a sphere of radius 1 swept
 * along z toward the plane z = 0, two spheres passing each other, and a point-in-triangle test.
 * Each assertion fixes the returned flag and the out values, including what the helpers report on
 * a miss and when the sphere starts already touching.
 */
using Sce.PlayStation.Core;
using Xunit;

namespace FlickHockey.Tests
{
	public class CollisionTests
	{
		// The plane z = 0 with its normal along +z.
		static readonly ion.Plane kPlane = new ion.Plane(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0));

		/// <summary>
		/// Sweeps a radius-1 sphere along the z axis from fromZ to toZ against kPlane, returning
		/// the hit flag, the centre at touch and the touch time as a fraction of the move.
		/// </summary>
		static bool Sweep(float fromZ, float toZ, out Vector3 hit, out float time)
		{
			Vector3 from = new Vector3(0, 0, fromZ);
			Vector3 to = new Vector3(0, 0, toZ);
			return CollisionMgr.SpherePlaneSweep(1.0f, ref from, ref to, kPlane, out hit, out time);
		}

		[Fact]
		public void SpherePlaneSweepFindsTheTouchTimeAndPoint()
		{
			Vector3 hit;
			float time;
			// From z = 3 to z = -1 is a move of 4; the sphere touches when its centre reaches z =
			// 1, after 2 units, so time = 2 / 4 = 0.5.
			Assert.True(Sweep(3.0f, -1.0f, out hit, out time));
			Assert.Equal(0.5f, time, 3);
			Assert.Equal(1.0f, hit.Z, 3);

			// A sphere's own check against a plane puts it at that point.
			CollisionSphere sphere = new CollisionSphere(new Vector3(0, 0, 3), 1.0f);
			// Moved from z = 3 to z = -1 past the plane, so the sphere's own check sees the same
			// sweep as above.
			sphere.SetPos(new Vector3(0, 0, -1));
			CollisionObject plane = new CollisionPlane(kPlane);
			sphere.CheckCollision(ref plane, 0.0f);
			Assert.Equal(0.0f, sphere.Pos().X);
			Assert.Equal(1.0f, sphere.Pos().Z, 3);
		}

		[Fact]
		public void SpherePlaneSweepIgnoresASphereMovingAway()
		{
			Vector3 hit;
			float time;
			// The sphere moves away from the plane, so there is no hit and -1 marks the miss.
			Assert.False(Sweep(3.0f, 5.0f, out hit, out time));
			Assert.Equal(-1.0f, time);
		}

		[Fact]
		public void SpherePlaneSweepStartingInsideStaysWhereItStarted()
		{
			Vector3 hit;
			float time;
			// At z = 0.5 the sphere already overlaps the plane; this reports no hit, time 0 and
			// the start as the point.
			Assert.False(Sweep(0.5f, -2.0f, out hit, out time));
			Assert.Equal(0.0f, time);
			Assert.Equal(0.5f, hit.Z);
		}

		[Fact]
		public void SphereSphereSweepGivesTheFirstTouchFirst()
		{
			Vector3 a0 = new Vector3(0, 0, 0), a1 = new Vector3(10, 0, 0);
			Vector3 b0 = new Vector3(5, 0, 0), b1 = new Vector3(5, 0, 0);
			float time0, time1;
			// A moves from x = 0 to 10 and B stays at 5; they touch when the centres are 2 apart,
			// at x = 3 (t = 0.3), and part at x = 7 (t = 0.7).
			Assert.True(CollisionMgr.SphereSphereSweep(1.0f, ref a0, ref a1, 1.0f, ref b0, ref b1, out time0, out time1));
			Assert.Equal(0.3f, time0, 3);
			Assert.Equal(0.7f, time1, 3);

			Vector3 c0 = new Vector3(0, 5, 0), c1 = new Vector3(10, 5, 0);
			// Along y = 5 the centres stay at least 5 apart, more than the radius sum of 2.
			Assert.False(CollisionMgr.SphereSphereSweep(1.0f, ref c0, ref c1, 1.0f, ref b0, ref b1, out time0, out time1));
		}

		[Fact]
		public void PointInTriangleCountsInsideAndEdgesOnly()
		{
			Vector3 a = new Vector3(0, 0, 0), b = new Vector3(4, 0, 0), c = new Vector3(0, 4, 0);
			Assert.True(CollisionMgr.PointInTriangle(new Vector3(1, 1, 0), a, b, c));
			// A point on edge ab counts as inside; (3, 3) lies past the hypotenuse, since 3 + 3 >
			// 4.
			Assert.True(CollisionMgr.PointInTriangle(new Vector3(2, 0, 0), a, b, c));
			Assert.False(CollisionMgr.PointInTriangle(new Vector3(3, 3, 0), a, b, c));
		}
	}
}
