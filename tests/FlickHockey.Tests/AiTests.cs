using System.Reflection;
using Sce.PlayStation.Core;
using Xunit;

namespace FlickHockey.Tests
{
	public class AiTests
	{
		/// <summary>The computer's paddle at its start spot, defending -z, in a built game.</summary>
		static AiPlayer Computer(Entity puck)
		{
			GameHost.Build();
			Player player = new Player("Player 2", 1, PlayerType.kAiPlayer);
			player.SetEntity(new Entity(new Vector3(0, 0, -7), 1.0f));
			ion.Plane goalLine = AppMain.Game().CollisionPlane(3);
			return new AiPlayer(ref player, ref puck, ref goalLine);
		}

		[Fact]
		public void PredictPositionFollowsThePuckOffACushion()
		{
			// A puck heading for the x = -5 cushion; it bounces off toward player 1's goal line.
			Entity puck = new Entity(new Vector3(-3, 0, -3), 100.0f);
			puck.SetVel(new Vector3(-10, 0, -10));
			AiPlayer ai = Computer(puck);

			ai.PredictPosition();

			// The nearest point to the paddle on the path that bounces off the cushion with
			// restitution 0.7; the straight path never comes back to x > -5.
			Vector3 predicted = (Vector3)typeof(AiPlayer).GetField("m_predictPos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai);
			Assert.Equal(-1.887f, predicted.X, 2);
			Assert.Equal(-8.320f, predicted.Z, 2);
		}

		[Fact]
		public void KickOffArmsOneDelayAndHoldsItUntilThePuckIsHit()
		{
			Entity puck = new Entity(new Vector3(0, 0, -5), 100.0f);
			CollisionObject sphere = new CollisionSphere(puck.Pos(), 0.5f);
			puck.SetCollisionObject(ref sphere);
			AiPlayer ai = Computer(puck);
			ai.Init(AiPlayerState.kAiKickOff);
			ai.SetState(AiPlayerState.kAiKickOff);
			FieldInfo armed = typeof(AiPlayer).GetField("ms_bKickOff", BindingFlags.NonPublic | BindingFlags.Static);

			for (int frame = 0; frame < 4; frame++)
				ai.Update();
			Assert.True((bool)armed.GetValue(null));

			sphere.SetCollisionOccured(true);
			ai.Update();
			Assert.False((bool)armed.GetValue(null));
		}
	}
}
