using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using ion;

namespace FlickHockey
{
	public class AppMain
	{
		//Main application
		public static void Main (string[] args)
		{
			//setup game stuff
			Initialize();
			
			bool hasFocus = true;
			
			// Update always returns true, so this loop never ends on its own.
			while ( hasFocus )
			{
				//query System Events
				SystemEvents.CheckEvents();
				
				hasFocus = Update();
				Render();
			}
		}
		
		
		
		//Properties
		public static int untexturedModelViewProjPos;
		public static int untexturedModelViewPos;
		public static int untexturedMaterialColorPos;
		public static int untexturedLight0PosPos;
		
		public static Vector3 light0Pos;
		
		public static Game AppGame { get { return game; } }
		public static LoadSaveMgr LoadSaveMgr { get { return loadSaveManager; } }
		public static bool UseOffScreenBuffer { get { return useOffScreenBuffer; } }
		
		static Game game;
		
		public static Matrix4 proj;
		public static Matrix4 camViewMatrix;
		
		//free camera properties
		public static Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
		public static float rotationX = 0;
		public static float rotationY = 0;
		public static int count = 0;
		public static bool bUseFreeCam;
		
		static bool useOffScreenBuffer;

		static volatile bool bBackgroundThreadCompleted;
		private static BackgroundWorker workerThread = new BackgroundWorker();
		
		static int[] playerTouchID;
		
		static LoadBar loadBar;
		static bool bLoadBarFinished = false;
		
		static int frameNum;
		
		//init static scene ptrs at null
		static Frontend				frontendScene				    = null;
		static InGameMenu			inGameMenuScene				    = null;
		static OptionsMenu			optionsMenuScene			    = null;
		static HighScore			highScoreScreenScene		    = null;
		static HallOfFame			hallOfFameScene				    = null;
		static Credits				creditsScene				    = null;
		static LanguageSelect		languageScene				    = null;
		
		//save load manager
		public static LoadSaveMgr	loadSaveManager = null;
		
		
		
		
		
		static void BackgroundInitialisationThread ( object sender, DoWorkEventArgs e )
        {
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			//**************************
			// 	AUDIO
			//**************************
			AudioSystem.Initialize();
			
			//**************************
			// 	COLLISION
			//**************************
			
			//initialise collision system
			CollisionMgr.Initialise();
			
			//**************************
			// 	ENTITIES
			//**************************
			
			//initialise entity manager
			EntityMgr.Initialise();
			
			
			
			AiPlayer.Initialize();
			
			//set light position on the high vec x, move up the y towards the def vec, and back on the z
			light0Pos = new Vector3(4.0f, 8.0f, 8.0f);
			
			Console.WriteLine ("System Initialised...\n");
			
			
			
			loadSaveManager = new LoadSaveMgr();
			loadSaveManager.LoadState();
			loadSaveManager.LoadHighScores();
			
			game.Initialise();
	
			float t1 = stopwatch.ElapsedMilliseconds;
			
			Console.WriteLine ("Background Initialisation Thread took {0} milliseconds\n", t1);
		}
		
		
		static void BackgroundThreadCompleted ( object sender, RunWorkerCompletedEventArgs e )
		{
            // On cancel bBackgroundThreadCompleted stays false. An error ends the app, since the
            // start cannot go on without what failed to load.
            if (e.Cancelled)
			{
				System.Console.WriteLine ("BackgroundThread: Cancelled\n");
				return;
			}
			
            if (e.Error != null)
			{
				System.Console.WriteLine ("BackgroundThread: Error\n");
				throw e.Error;
			}
			
			// Set only when loading finished without cancel or error. Initialize reads this flag
			// before it shows the first scene.
			bBackgroundThreadCompleted = true;
		}


		
		
		//Setup the games properties/status/etc
		public static void Initialize ()
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			Engine.Initialise();
			//Create the GfxDevice (graphics)
			GfxDevice.Create(PixelFormat.Rgb565, PixelFormat.Depth16, MultiSampleMode.Msaa4x);
			GfxDevice.Instance.Context.Enable(EnableMode.Blend);
			GfxDevice.Instance.Context.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
				
			Console.WriteLine ("GfxDevice created...\n");
			
			
			// The load bar is drawn as soon as the graphics device exists, before the background
			// loading starts.
			loadBar = new LoadBar();
			loadBar.Render ( 10 );
		    
		
			
			
			float t1 = stopwatch.ElapsedMilliseconds;
			
			
			
			
			//initialise game; the graphics setup below uses it while the worker loads it
			game = new Game();
			
			//start background loading of everything else
			bBackgroundThreadCompleted = false;
			// From here on the game, audio, collision, entity, AI and save data load on the worker
			// thread. The graphics and UI setup below runs on the main thread at the same time.
			workerThread.DoWork += BackgroundInitialisationThread;
    		workerThread.RunWorkerCompleted += BackgroundThreadCompleted;
    		workerThread.RunWorkerAsync("Background Thread Started...\n");
			
			Console.WriteLine ("Game Initialising...\n");

			
	
			/////////////////////////
			useOffScreenBuffer = false;
			GfxDevice.Instance.Initialise();
		
			float t2 = stopwatch.ElapsedMilliseconds;
					
			loadBar.Render ( 42 );
		
			//Initialise the UI
			UISystem.Initialize( GfxDevice.Instance.Context );
	
			float t3 = stopwatch.ElapsedMilliseconds;
			
			loadBar.Render ( 91 );
		
			//find out about system
			QuerySystemCaps();
			
			//setup static game gfx stuffs
			game.InitialiseGfx();
			
			float t4 = stopwatch.ElapsedMilliseconds;
			
			loadBar.Render ( 100 );
			
			//print some stats
			Console.WriteLine ("LoadBar Initialised in {0} milliseconds.\n", t1);
			
			Console.WriteLine ("Graphics Initialised in {0} milliseconds.\n", (t2 - t1));
			
			Console.WriteLine ("UISystem Initialised in {0} milliseconds.\n", (t3 - t2));
			
			//disable unneeded states
			GfxDevice.Instance.Disable(EnableMode.Blend);
			
			GfxDevice.Instance.Disable ( EnableMode.ScissorTest );
			
			//Setup Profiling bars
			Profiler.Create();
			
			//setup free roam camera
			bUseFreeCam = false;
			
			//frame count
			frameNum = 0;
			
			//init touch locations
			playerTouchID = new int[2];
			// -1 means no finger owns that player.
			playerTouchID[0] = -1;
			playerTouchID[1] = -1;
			
			Console.WriteLine ("Game starting...\n");
			
			float t5 = stopwatch.ElapsedMilliseconds;
			
			Console.WriteLine ("Startup took {0} milliseconds\n", t5);
			
		    while(bBackgroundThreadCompleted == false);
			
			// Collect the garbage left by loading before the first frame runs.
			GC.Collect ();
			
			// Building the language scene applies the saved language to every scene.
			LanguageSelectScene();
			
			//Show the Front-end/Titlescreen first
			UISystem.SetScene ( FrontendScene() );
		}
		
		static void QuerySystemCaps()
		{
			//do we even need an offscreen buffer?
			if ( GfxDevice.Instance.RecommendOffScreenBuffer )
			{
				useOffScreenBuffer = true;
			}
		}

		
		
		
		
		
		//Update the game for this fram
		public static bool Update ()
		{
			//Update Profiler
			Profiler.Instance.BeginBlock ( ProfileColor.PROFILE_ALL );
			
			//Invalidate touch state
			game.InvalidateTouch();
			
			//update touch
			List<TouchData> touchData = Touch.GetData ( 0 );
			
			//Update Front-end UI
			UISystem.Update( touchData );

			//check for no touch
			if ( touchData.Count == 0 )
			{
				// With no touches at all, both players are released.
				playerTouchID[0] = -1;
				playerTouchID[1] = -1;
			}
			
			//query touchflags
			var touchCount = 0;
			bool bSetLastPlayer1 = false;
			bool bSetLastPlayer2 = false;
			
			foreach ( TouchData o in touchData ) 
			{
				if ( (o.Status == TouchStatus.Down) 
					|| (o.Status == TouchStatus.Move)
				    )
				{
					//check which side of the screen they're on
					float convertedX;
					float convertedY;
					
					if ( AppMain.loadSaveManager.optionsData.View3D )
					{
						// Touch coordinates run from -0.5 to 0.5, so adding 0.5 maps them to 0..1.
						// Y is flipped so the bottom edge is 0. With a width of 960, o.X = 0 gives
						// 480, and o.Y = -0.5 gives the full height.
						convertedX = (o.X + 0.5f) * GfxDevice.Instance.Width;
						convertedY = (1.0f - (o.Y + 0.5f)) * GfxDevice.Instance.Height;
					}
					else
					{
						convertedX = (o.X + 0.5f) * GfxDevice.Instance.Width;
						convertedY = (1.0f - (o.Y + 0.5f)) * GfxDevice.Instance.Height;
					}
					
					bool bActionTap = false;
					
					if ( o.Status == TouchStatus.Move ) 
					{
						// Only a moving finger counts as an action tap; a fresh Down does not.
						bActionTap = true;
					}
					
					// The centre line belongs to player 1.
					if ( convertedX <= (GfxDevice.Instance.Width/2) )
					{
						//left hand side of the screen - player 1
						if ( (o.Status == TouchStatus.Down) 
						    )
						{
							// Each half keeps the first finger that went down on it until that
							// finger is no longer reported.
							if ( playerTouchID[0] == -1 )
							{
								playerTouchID[0] = o.ID;
							}
						}
					}
					else
					{
						if ( (o.Status == TouchStatus.Down)
						    )
						{
							if ( playerTouchID[1] == -1 )
							{
								playerTouchID[1] = o.ID;
							}
						}
					}
					
					// The match is by ID, so a finger that slides across the centre still steers
					// the player it started on.
					if ( o.ID == playerTouchID[0] )
					{
						//player 1
						game.SetTouchLocation ( 0, convertedX, convertedY, bActionTap );
						bSetLastPlayer1 = true;
					}
					else if ( o.ID == playerTouchID[1] )
					{
						//player 2
						game.SetTouchLocation ( 1, convertedX, convertedY, bActionTap );
						bSetLastPlayer2 = true;
					}
					
					// At most two Down or Move touches are handled per frame. Any further touches
					// are ignored.
					if ( touchCount >= 1 )
					{
						//only record 2 touches for now
						break;
					}
					
					touchCount++;
				}
			}
			
			// A player whose finger was not seen this frame is released, so a new finger can take
			// it over next frame.
			if ( bSetLastPlayer1 == false )
			{
				playerTouchID[0] = -1;
			}
			
			if ( bSetLastPlayer2 == false )
			{
				playerTouchID[1] = -1;
			}
			
		
			
			
			//Update Game Simulation
			Profiler.Instance.BeginBlock ( ProfileColor.PROFILE_APP_UPDATE );
			// frameNum is passed before it is incremented, so the first frame is 0. The game's
			// timer handlers lock the game too, so none of them runs in the middle of a frame.
			lock ( game )
			{
				game.Update ( frameNum );
			}
			frameNum++;
			
			// Game can never end, return true so that main loop continues
			return true;
		}
		
		
		//Render a frame of the game
		public static void Render ()
		{
			Profiler.Instance.BeginBlock ( ProfileColor.PROFILE_APP_RENDER );
			
			//Render the actual game gfx
			game.Render();
			
			//Render the Front-end UI
			Profiler.Instance.BeginBlock ( ProfileColor.PROFILE_UI );

			UISystem.Render();
			// Blending was disabled during Initialize. It is switched on here so the load bar and
			// profiler can draw over the frame.
			GfxDevice.Instance.Context.Enable ( EnableMode.Blend );

			if ( bLoadBarFinished == false )
			{
				// Render(-1) keeps animating the bar until it reports it has finished. The bar is
				// then cleaned up once, on the following frame.
				bLoadBarFinished = loadBar.Render ( -1 );
			}
			else if (loadBar != null)
			{
				loadBar.CleanUp();
				loadBar = null;
				GC.Collect();
			}
			
			//This needs to be after everything else has rendered each frame
			Profiler.Instance.Render();
			
			// Display back buffer on screen
			GfxDevice.Instance.SwapBuffers();
		}
		
		public static Game Game()
		{
			return game;
		}
		
		//Return frontend scene ptr. Creates new object if null
		public static Frontend FrontendScene()
		{
			if ( frontendScene == null )
				frontendScene = new Frontend();
			
			return frontendScene;
		}
		
	
		
		public static Credits CreditsScene()
		{
			if ( creditsScene == null )
				creditsScene = new Credits();
			
			return creditsScene;
		}
		public static LanguageSelect LanguageSelectScene()
		{
			if ( languageScene == null )
				languageScene = new LanguageSelect();
			
			return languageScene;
		}
		public static HallOfFame HallOfFameScene()
		{
			if ( hallOfFameScene == null )
				hallOfFameScene = new HallOfFame();
			
			return hallOfFameScene;
		}
		//Return game menu scene ptr. Creates new object if null
		public static InGameMenu InGameMenuScene()
		{
			if ( inGameMenuScene == null )
				inGameMenuScene = new InGameMenu();
			
			return inGameMenuScene;
		}
		
		//Return options menu scene ptr. Creates new object if null
		public static OptionsMenu OptionsMenuScene()
		{
			if ( optionsMenuScene == null )
				optionsMenuScene = new OptionsMenu();
	
			return optionsMenuScene;
		}
	
		//Return highscore scene ptr. Creates new object if null
		public static HighScore HighScoreScene()
		{
			if ( highScoreScreenScene == null )
				highScoreScreenScene = new HighScore();
			
			return highScoreScreenScene;
		}
	}
}
