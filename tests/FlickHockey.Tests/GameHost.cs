using System.Reflection;

namespace FlickHockey.Tests
{
	/// <summary>
	/// Builds the game and its table as AppMain's loading thread does, and makes it the game that
	/// AppMain.Game() hands to the AI.
	/// </summary>
	static class GameHost
	{
		public static Game Build()
		{
			AppMain.loadSaveManager = new LoadSaveMgr();
			CollisionMgr.Initialise();
			EntityMgr.Initialise();
			AiPlayer.Initialize();
			Game game = new Game();
			game.Initialise();
			typeof(AppMain).GetField("game", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
			return game;
		}
	}
}
