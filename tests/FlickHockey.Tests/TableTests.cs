/*
 * Checks that Game's collision planes face the table centre and that CalculateWorldPos undoes a
 * top-down projection. Each plane equation is dotted with a point whose w is 1 (Xyz1), so the sign
 * shows which side the point is on.
 */
using System;
using Sce.PlayStation.Core;
using Xunit;

namespace FlickHockey.Tests
{
	public class TableTests
	{
		[Fact]
		public void TheGoalLinesAndCushionsFaceTheTableCentre()
		{
			Game game = GameHost.Build();
			// Past z = -10.35 is behind player 1's goal line, past +10.35 behind player 0's.
			Assert.True(Vector4.Dot(new Vector3(0, 0, -10.5f).Xyz1, game.CollisionPlane(2).m_equation) < 0.0f);
			Assert.True(Vector4.Dot(new Vector3(0, 0, -10.2f).Xyz1, game.CollisionPlane(2).m_equation) > 0.0f);
			Assert.True(Vector4.Dot(new Vector3(0, 0, 10.5f).Xyz1, game.CollisionPlane(3).m_equation) < 0.0f);
			Assert.True(Vector4.Dot(new Vector3(0, 0, 10.2f).Xyz1, game.CollisionPlane(3).m_equation) > 0.0f);
			// The cushions at x = -5 and x = +5 and the two halves at z = 0.
			Assert.Equal(5.0f, Vector4.Dot(Vector3.Zero.Xyz1, game.CollisionPlane(0).m_equation), 3);
			Assert.Equal(5.0f, Vector4.Dot(Vector3.Zero.Xyz1, game.CollisionPlane(1).m_equation), 3);
			// At x = 6 the result is 5 - 6 = -1, so plane 1's normal points toward -x.
			Assert.Equal(-1.0f, Vector4.Dot(new Vector3(6, 0, 0).Xyz1, game.CollisionPlane(1).m_equation), 3);
			// Planes 4 and 5 pass through the origin with opposite z normals.
			Assert.Equal(1.0f, Vector4.Dot(new Vector3(0, 0, 1).Xyz1, game.CollisionPlane(4).m_equation), 3);
			Assert.Equal(-1.0f, Vector4.Dot(new Vector3(0, 0, 1).Xyz1, game.CollisionPlane(5).m_equation), 3);
		}

		[Fact]
		public void CalculateWorldPosPutsAScreenPointOnTheTableUnderIt()
		{
			// The 2D top view as Game.Update sets it up.
			float near = 0.5f, tan = (float)Math.Tan(FMath.Radians(60.0f) * 0.5f), aspect = 480.0f / 854.0f;
			Matrix4 proj = Matrix4.Frustum(-near * tan, near * tan, -aspect * near * tan, aspect * near * tan, near, 100.0f);
			// The camera sits 19 units above the origin and looks straight down, with its up along
			// -x.
			Matrix4 view = Matrix4.LookAt(new Vector3(0, 19, 0), new Vector3(0, 0, 0), new Vector3(-1, 0, 0));
			Matrix4 viewProj = proj * view;

			Vector3 onTable = new Vector3(-3.0f, 0.0f, 4.0f);
			// Only the projected X and Y are passed on, and the test expects the result to land on
			// y = 0.
			Vector4 screen = Matrix4.TransformProjection(viewProj, onTable.Xyz1);
			Vector3 found = new Game().CalculateWorldPos(screen.X, screen.Y, Matrix4.Inverse(viewProj));

			Assert.Equal(onTable.X, found.X, 3);
			Assert.Equal(0.0f, found.Y, 3);
			Assert.Equal(onTable.Z, found.Z, 3);
		}
	}
}
