/*
 * Runs a two-player air hockey game. Initialise builds the paddle and puck entities, the static
 * planes and quads in EntityMgr, the AI controllers and the one-shot timers, then resets into
 * attract mode. InitialiseGfx spins until Initialise has finished, then creates the models, the
 * camera state and an optional off-screen target. Each frame, Update paces time, springs the
 * camera, drives the paddles from touches or AI, integrates the puck, resolves collisions, detects
 * goals and decides kickoff or game end. Timer callbacks and the frame loop share the kickoff,
 * in-play and touch flags.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core.Imaging;
using ion;
using System;
using System.Timers;
using System.Diagnostics;

namespace FlickHockey
{
	/// <summary>
	/// Keeps its state in instance fields, except the kickoff, in-play, touch-ignore and
	/// frame-delta fields, which are static so they can be read without a Game reference.
	/// </summary>
	public class Game
	{
		// game type
		public enum GameType
		{
			/// <summary>
			/// Attract and end-sequence modes are handled alike in most branches: both paddles
			/// become AI, the camera orbits and no HUD sequence is started.
			/// </summary>
			kAttractMode,
			kSinglePlayer,
			kMultiPlayer,
            /// <summary>
            /// Entered through Reset when a real game ends; endGameTimer later hands control to the
            /// in-game menu scene.
            /// </summary>
            kEndSequence,
            kGoalSequence
		}

		//view type
		public enum ViewType
		{
			/// <summary>
			/// Only single player with k3D gets the low follow camera behind player 0; every other
			/// combination of mode and view uses the overhead camera.
			/// </summary>
			k3D,
			k2D
		}

		//Camera 
		private float m_attractModeCamPosAngle = 0.0f;

		/// <summary>
		/// Rebuilt in every Update; Render uses it, and touch picking uses the inverse of its
		/// product with the view matrix.
		/// </summary>
		private Matrix4 proj;
		private Matrix4 camViewMatrix;

		//Models
		private ModelLoader roomResource;
		private ModelLoader tableResource;
		private ModelLoader paddle0Resource;
		private ModelLoader puckResource;

		private Model room;
		private Model table;
		private Model paddle0;
		private Model paddle1;
		private Model puck;

		/// <summary>
		/// Every camera branch of Update overwrites this, so the value set in InitialiseGfx lasts
		/// only until the first frame.
		/// </summary>
		private Vector3 up;
		private Vector3 cameraPos;
		/// <summary>
		/// Spring velocity for cameraPos; cameraTargetDelta and cameraFovDelta play the same role
		/// for the target and the field of view.
		/// </summary>
		private Vector3 cameraVel;
		private Vector3 cameraTarget;
		private Vector3 cameraTargetDelta;
		private Vector3 cameraFov;
		/// <summary>
		/// X holds the vertical field of view in radians and Y the height/width ratio, so one
		/// Vector3 spring can smooth both; Z stays 0.
		/// </summary>
		private Vector3 cameraFovDelta;
		private readonly float[] kInitialCamPos = { 18.0f, 18.0f, 24.0f };

		/// <summary>
		/// Only X and Z are used: the puck is always placed 10 units above this spot and brought
		/// down during kickoff.
		/// </summary>
		private Vector3 puckRestartPosition;

		/// <summary>
		/// Screen coordinates of player 0's touch after the paddle offset is added; Update converts
		/// them to world space every frame.
		/// </summary>
		private float m_touchX;
		private float m_touchY;

		/// <summary>
		/// Player 1's touch, written only in multiplayer.
		/// </summary>
		private float m_touchXP2;
		private float m_touchYP2;

		private bool m_bDragging;
		/// <summary>
		/// Update moves a human paddle to the touched point only while this is set;
		/// SetTouchLocation sets it, and InvalidateTouch or an ignored touch clears it.
		/// </summary>
		private bool m_bValidTouch;
		private bool m_bPaused;
        private bool m_bFirstTime;
        /// <summary>
        /// Volatile so the polling loop in InitialiseGfx sees the write made at the end of
        /// Initialise.
        /// </summary>
        private volatile bool m_bInitialised;

		private Player[] m_players;
		/// <summary>
		/// Paddle start spots: player 0 at z = +7 and player 1 at z = -7, on opposite sides of the
		/// centre planes at z = 0.
		/// </summary>
		private readonly float[] kInitialPlayer0Pos = { 0.0f, 0.0f, 7.0f };
		private readonly float[] kInitialPlayer1Pos = { 0.0f, 0.0f, -7.0f };

		private Entity m_puck;
		/// <summary>
		/// Puck restart spots: z = +5 is used at Reset and after player 1 scores, z = -5 after
		/// player 0 scores.
		/// </summary>
		private readonly float[] kInitialPuckPos0 = { 0.0f, 0.0f, 5.0f };
		private readonly float[] kInitialPuckPos1 = { 0.0f, 0.0f, -5.0f };

		/// <summary>
		/// Bit values passed to SetFlags; the two x-planes combine them with | so they carry both.
		/// </summary>
		public const uint kEntityFlagPaddle = 1;
		public const uint kEntityFlagPuck = 16;

		private AiPlayer[] m_aiPlayers;

		private GameType m_gameType;
		private ViewType m_viewMode;

		/// <summary>
		/// Index order matters to Update and the AI: 0 and 1 lie at x = -5 and +5, 2 and 3 at z =
		/// -10.35 and +10.35, and 4 and 5 both lie at z = 0 facing opposite ways.
		/// </summary>
		private Plane[] m_collisionPlanes;

		/// <summary>
		/// Wall clock read each frame; Pause stops it, so time spent paused never appears as a
		/// frame delta.
		/// </summary>
		private Stopwatch m_gameTimer;
		/// <summary>
		/// Seconds of play, advanced only while touches are accepted, so the kickoff drop and goal
		/// sequences do not count against a timed game.
		/// </summary>
		private float m_gameTime;

		private float m_currentTime;

		/// <summary>
		/// Set by the reset and goal-sequence timers; while it is set, Update brings the puck down
		/// and then puts it into play.
		/// </summary>
		public static bool m_allowKickoff;
        public static bool m_bInPlay;
        /// <summary>
        /// Clamped frame step between 1/60 and 1/15 s, read by the spring helpers and through
        /// TimeDelta.
        /// </summary>
        private static float m_timeDelta;

		/// <summary>
		/// One-shot timers (AutoReset is turned off in Initialise) with intervals in milliseconds;
		/// their Elapsed handlers run on a thread-pool thread, not inside Update.
		/// </summary>
		private System.Timers.Timer resetTimer = new System.Timers.Timer(1000);
        private System.Timers.Timer goalSequenceTimer = new System.Timers.Timer(1000);
		private System.Timers.Timer endGameTimer = new System.Timers.Timer(1500);

		private const float kPaddleMass = 1.0f;
		private const float kPuckMass = 0.01f;

		private static bool m_ignoreTouch;

		// off screen buffer
		private FrameBuffer frameBuffer;
		/// <summary>
		/// Colour and depth targets of 854x480, created only when AppMain.UseOffScreenBuffer is
		/// set; Present stretches this texture over the real screen.
		/// </summary>
		private Texture2D renderTexture;
		private DepthBuffer depthBuffer;

		private readonly int kRenderTargetWidth = 854;
		private readonly int kRenderTargetHeight = 480;

		/// <summary>
		/// Four corners and six indices, built by CreateFullscreenQuad and drawn by Present.
		/// </summary>
		private VertexBuffer fullscreenQuad;

		private ShaderProgram textureShader;

		// sounds for game
		private readonly string[] paddleHitSoundNames =
		{
			"/Application/assets/audio/paddlehit01.wav",
			"/Application/assets/audio/paddlehit02.wav",
			"/Application/assets/audio/paddlehit03.wav",
			"/Application/assets/audio/paddlehit04.wav",
			"/Application/assets/audio/paddlehit05.wav",
		};

		/// <summary>
		/// Each of these arrays, like the paddle-hit list, is loaded in Initialise as the bank for
		/// one SoundId.
		/// </summary>
		private readonly string[] goalSoundNames =
		{
		"/Application/assets/audio/goal01.wav",
		"/Application/assets/audio/goal02.wav",
		"/Application/assets/audio/goal03.wav",
		"/Application/assets/audio/goal04.wav",
		"/Application/assets/audio/goal05.wav",
		};

		private readonly string[] cushionHitSoundNames =
		{
		"/Application/assets/audio/cushionhit01.wav",
		"/Application/assets/audio/cushionhit04.wav",
		"/Application/assets/audio/cushionhit05.wav",
		};

		private readonly string[] crowdSoundNames =
		{
		"/Application/assets/audio/crowd01.wav"
		};

		private readonly string[] clickSoundName = { "/Application/assets/audio/click.wav" };
		private readonly string[] buzzerSoundName = { "/Application/assets/audio/buzzer.wav" };

		/// <summary>
		/// Copied from the saved options at each Reset.
		/// </summary>
		private int m_difficultyLevel;

		// construction
		public Game()
		{
            // The flag stays false until Initialise has built everything, which keeps
            // InitialiseGfx waiting.
            m_bInitialised = false;
		}

		// public member functions
		public void Initialise ()
		{			
			// Only file data is loaded here; the drawable Model objects are created in
			// InitialiseGfx from these loaders.
			roomResource = new ModelLoader("/Application/assets/AHRoom04.model");
			tableResource = new ModelLoader("/Application/assets/AHTable10.model");
			paddle0Resource = new ModelLoader("/Application/assets/Paddle6.model");
			puckResource = new ModelLoader("/Application/assets/puck3.model");

			AudioSystem.LoadSoundBank((int)SoundId.kPaddleHit, paddleHitSoundNames);
			AudioSystem.LoadSoundBank((int)SoundId.kGoal, goalSoundNames);
			AudioSystem.LoadSoundBank((int)SoundId.kCushionHit, cushionHitSoundNames);
			AudioSystem.LoadSoundBank((int)SoundId.kCrowd, crowdSoundNames);
			AudioSystem.LoadSoundBank((int)SoundId.kClick, clickSoundName);
			AudioSystem.LoadSoundBank((int)SoundId.kBuzzer, buzzerSoundName);

			// Each paddle is a dynamic sphere of radius 0.696, built from the entity's position at
			// creation, and is registered with EntityMgr so it takes part in collision resolution.
			Entity player0Entity = new Entity(new Vector3(kInitialPlayer0Pos[0], kInitialPlayer0Pos[1], kInitialPlayer0Pos[2]), kPaddleMass);
			CollisionObject player0CO = new CollisionSphere(player0Entity.Pos(), 0.696f);
			player0Entity.SetCollisionObject(ref player0CO);
			player0Entity.SetFlags(kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref player0Entity, EntityState.kESDynamic);

			// setup player 1's paddle (ai)
			Entity player1Entity = new Entity(new Vector3(kInitialPlayer1Pos[0], kInitialPlayer1Pos[1], kInitialPlayer1Pos[2]), kPaddleMass);
			CollisionObject player1CO = new CollisionSphere(player1Entity.Pos(), 0.696f);
			player1Entity.SetCollisionObject(ref player1CO);
			player1Entity.SetFlags(kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref player1Entity, EntityState.kESDynamic);

			// setup players
			m_players = new Player[2];

			// These are only the starting roles; every Reset reassigns human and AI types
			// according to the game mode.
			m_players[0] = new Player("Player 1", 0, PlayerType.kHumanPlayer);
			m_players[0].SetEntity(player0Entity);
			m_players[1] = new Player("Player 2", 1, PlayerType.kAiPlayer);
			m_players[1].SetEntity(player1Entity);

			// setup puck
			m_puck = new Entity(new Vector3(0.0f, 0.0f, 5.0f), 100.0f);
			CollisionObject puckCO = new CollisionSphere(m_puck.Pos(), 0.464f);
			m_puck.SetCollisionObject(ref puckCO);
			m_puck.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref m_puck, EntityState.kESDynamic);

			// setup collision planes

			// goal 1 - y up, x and z axis from left end of table from player0 point of view
			m_collisionPlanes = new Plane[6];

			Vector3 p0 = new Vector3(-5.0f,0.0f,0.0f);
			Vector3 p1 = new Vector3(-5.0f,1.0f,0.0f);
			Vector3 p2 = new Vector3(-5.0f,0.0f,-1.0f);
			
			// Update treats a positive signed distance from these planes as the table side, so the
			// order of the three points matters: swapping any two of them flips the plane.
			m_collisionPlanes[0] = new Plane(p0,p2,p1);
			
			CollisionObject plane0CO = new CollisionPlane(m_collisionPlanes[0]);
			Entity goal0Entity = new Entity();
			goal0Entity.SetCollisionObject(ref plane0CO);
			goal0Entity.SetFlags(kEntityFlagPuck | kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref goal0Entity, EntityState.kESStatic);
			
			// goal 1		
			Vector3 p5 = new Vector3(5.0f,0.0f,0.0f);
			Vector3 p6 = new Vector3(5.0f,1.0f,0.0f);
			Vector3 p7 = new Vector3(5.0f,0.0f,-1.0f);
			
			m_collisionPlanes[1] = new Plane(p5,p6,p7);
			CollisionObject plane1CO = new CollisionPlane(m_collisionPlanes[1]);
			Entity goal1Entity = new Entity();
			goal1Entity.SetCollisionObject(ref plane1CO);
			goal1Entity.SetFlags(kEntityFlagPuck | kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref goal1Entity, EntityState.kESStatic);
			
			// restart plane - row closest to player0
			Vector3 p10 = new Vector3(0.0f,0.0f,-10.35f);
			Vector3 p11 = new Vector3(0.0f,1.0f,-10.35f);
			Vector3 p12 = new Vector3(1.0f,0.0f,-10.35f);
			
			// Plane 2 lies across the z = -10.35 end; Update counts a goal for player 0 when the
			// puck's signed distance from it goes negative.
			m_collisionPlanes[2] = new Plane(p10,p12,p11);
			CollisionObject plane2CO = new CollisionPlane(m_collisionPlanes[2]);
			Entity restart0Entity = new Entity();
			restart0Entity.SetCollisionObject(ref plane2CO);
			restart0Entity.SetFlags(kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref restart0Entity, EntityState.kESStatic);
			
			// restart plane - row closest to player1
			Vector3 p15 = new Vector3(0.0f,0.0f,10.35f);
			Vector3 p16 = new Vector3(0.0f,1.0f,10.35f);
			Vector3 p17 = new Vector3(1.0f,0.0f,10.35f);
			
			// Plane 3 lies across the z = +10.35 end; a negative distance from it counts a goal
			// for player 1.
			m_collisionPlanes[3] = new Plane(p15,p16,p17);
			CollisionObject plane3CO = new CollisionPlane(m_collisionPlanes[3]);
			Entity restart1Entity = new Entity();
			restart1Entity.SetCollisionObject(ref plane3CO);
			restart1Entity.SetFlags(kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref restart1Entity, EntityState.kESStatic);

			// middle plane - y up, x and z axis from left end of table from player0 point of view
			Vector3 p20 = new Vector3(0.0f,0.0f,0.0f);
			Vector3 p21 = new Vector3(0.0f,1.0f,0.0f);
			Vector3 p22 = new Vector3(1.0f,0.0f,0.0f);
			
			// Planes 4 and 5 share the line z = 0 with opposite facing and carry only the paddle
			// flag.
			m_collisionPlanes[4] = new Plane(p20,p22,p21);
			CollisionObject plane4CO = new CollisionPlane(m_collisionPlanes[4]);
			Entity middleEntity = new Entity();
			middleEntity.SetCollisionObject(ref plane4CO);
			middleEntity.SetFlags(kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref middleEntity, EntityState.kESStatic);
			
			// add a second collision plane, on the opposite side of the middle plane
			m_collisionPlanes[5] = new Plane(p20,p21,p22);
			CollisionObject plane5CO = new CollisionPlane(m_collisionPlanes[5]);
			Entity additionalMiddleEntity = new Entity();
			additionalMiddleEntity.SetCollisionObject(ref plane5CO);
			additionalMiddleEntity.SetFlags(kEntityFlagPaddle);
			EntityMgr.RegisterEntity(ref additionalMiddleEntity, EntityState.kESStatic);
			
			// allows the paddle to hit the puck in the goalkeeper space without the restart going off in the middle			
			Vector3 p30 = new Vector3(-1.5f, 1.0f, -10.35f);
			Vector3 p31 = new Vector3(-5.0f, 1.0f, -10.35f);
			Vector3 p32 = new Vector3(-1.5f, -1.0f, -10.35f);
			Vector3 p33 = new Vector3(-5.0f, -1.0f, -10.35f);
			
			CollisionObject goal0KeeperSpace = new CollisionQuad(p30, p31, p32, p33);
			Entity goal0KeeperSpaceEntity = new Entity();
			goal0KeeperSpaceEntity.SetCollisionObject(ref goal0KeeperSpace);
			goal0KeeperSpaceEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal0KeeperSpaceEntity, EntityState.kESStatic);
			
			Vector3 p40 = new Vector3(5.0f, 1.0f, -10.35f);
			Vector3 p41 = new Vector3(1.5f, 1.0f, -10.35f);
			Vector3 p42 = new Vector3(5.0f, -1.0f, -10.35f);
			Vector3 p43 = new Vector3(1.5f, -1.0f, -10.35f);
			
			CollisionObject goal1KeeperSpace = new CollisionQuad(p40, p41, p42, p43);
			Entity goal1KeeperSpaceEntity = new Entity();
			goal1KeeperSpaceEntity.SetCollisionObject(ref goal1KeeperSpace);
			goal1KeeperSpaceEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal1KeeperSpaceEntity, EntityState.kESStatic);
			
			Vector3 p50 = new Vector3(-5.0f, 1.0f, 10.35f);
			Vector3 p51 = new Vector3(-1.5f, 1.0f, 10.35f);
			Vector3 p52 = new Vector3(-5.0f, -1.0f, 10.35f);
			Vector3 p53 = new Vector3(-1.5f, -1.0f, 10.35f);
			
			CollisionObject goal2KeeperSpace = new CollisionQuad(p50, p51, p52, p53);
			Entity goal2KeeperSpaceEntity = new Entity();
			goal2KeeperSpaceEntity.SetCollisionObject(ref goal2KeeperSpace);
			goal2KeeperSpaceEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal2KeeperSpaceEntity, EntityState.kESStatic);
			
			Vector3 p60 = new Vector3(1.5f, 1.0f, 10.35f);
			Vector3 p61 = new Vector3(5.0f, 1.0f, 10.35f);
			Vector3 p62 = new Vector3(1.5f, -1.0f, 10.35f);
			Vector3 p63 = new Vector3(5.0f, -1.0f, 10.35f);
			
			CollisionObject goal3KeeperSpace = new CollisionQuad(p60, p61, p62, p63);
			Entity goal3KeeperSpaceEntity = new Entity();
			goal3KeeperSpaceEntity.SetCollisionObject(ref goal3KeeperSpace);
			goal3KeeperSpaceEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal3KeeperSpaceEntity, EntityState.kESStatic);
			
			// These quads stand in the planes x = ±1.5 and reach from the table end 1 unit further
			// out (|z| from 10.35 to 11.35), lining both sides of each gap.
			Vector3 p70 = new Vector3(-1.5f, 1.0f, -11.35f);
			Vector3 p71 = new Vector3(-1.5f, 1.0f, -10.35f);
			Vector3 p72 = new Vector3(-1.5f, -1.0f, -11.35f);
			Vector3 p73 = new Vector3(-1.5f, -1.0f, -10.35f);
			
			CollisionObject goal0KeeperSpaceEnds = new CollisionQuad(p70, p71, p72, p73);
			Entity goal0KeeperSpaceEndsEntity = new Entity();
			goal0KeeperSpaceEndsEntity.SetCollisionObject(ref goal0KeeperSpaceEnds);
			goal0KeeperSpaceEndsEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal0KeeperSpaceEndsEntity, EntityState.kESStatic);
			
			Vector3 p80 = new Vector3(1.5f, 1.0f, -10.35f);
			Vector3 p81 = new Vector3(1.5f, 1.0f, -11.35f);
			Vector3 p82 = new Vector3(1.5f, -1.0f, -10.35f);
			Vector3 p83 = new Vector3(1.5f, -1.0f, -11.35f);
			
			CollisionObject goal1KeeperSpaceEnds = new CollisionQuad(p80, p81, p82, p83);
			Entity goal1KeeperSpaceEndsEntity = new Entity();
			goal1KeeperSpaceEndsEntity.SetCollisionObject(ref goal1KeeperSpaceEnds);
			goal1KeeperSpaceEndsEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal1KeeperSpaceEndsEntity, EntityState.kESStatic);
			
			Vector3 p90 = new Vector3(-1.5f, 1.0f, 10.35f);
			Vector3 p91 = new Vector3(-1.5f, 1.0f, 11.35f);
			Vector3 p92 = new Vector3(-1.5f, -1.0f, 10.35f);
			Vector3 p93 = new Vector3(-1.5f, -1.0f, 11.35f);
			
			CollisionObject goal2KeeperSpaceEnds = new CollisionQuad(p90, p91, p92, p93);
			Entity goal2KeeperSpaceEndsEntity = new Entity();
			goal2KeeperSpaceEndsEntity.SetCollisionObject(ref goal2KeeperSpaceEnds);
			goal2KeeperSpaceEndsEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal2KeeperSpaceEndsEntity, EntityState.kESStatic);
			
			Vector3 p100 = new Vector3(1.5f, 1.0f, 11.35f);
			Vector3 p101 = new Vector3(1.5f, 1.0f, 10.35f);
			Vector3 p102 = new Vector3(1.5f, -1.0f, 11.35f);
			Vector3 p103 = new Vector3(1.5f, -1.0f, 10.35f);
			
			CollisionObject goal3KeeperSpaceEnds = new CollisionQuad(p100, p101, p102, p103);
			Entity goal3KeeperSpaceEndsEntity = new Entity();
			goal3KeeperSpaceEndsEntity.SetCollisionObject(ref goal3KeeperSpaceEnds);
			goal3KeeperSpaceEndsEntity.SetFlags(kEntityFlagPuck);
			EntityMgr.RegisterEntity(ref goal3KeeperSpaceEndsEntity, EntityState.kESStatic);
			
			// create the AI
			m_aiPlayers = new AiPlayer[2];

			// Each AiPlayer is bound by reference to one Player, the puck and one end plane: AI 0
			// gets plane 2 and AI 1 gets plane 3. Both start idle, and Reset chooses their real
			// states.
			m_aiPlayers[0] = new AiPlayer(ref m_players[0], ref m_puck, ref m_collisionPlanes[2]);
			m_aiPlayers[1] = new AiPlayer(ref m_players[1], ref m_puck, ref m_collisionPlanes[3]);
			
			m_aiPlayers[0].Init(AiPlayerState.kAiNone);
			m_aiPlayers[1].Init(AiPlayerState.kAiNone);

			// Each handler sets m_allowKickoff; AutoReset is false, so each Start gives one
			// firing.
			goalSequenceTimer.Elapsed += new ElapsedEventHandler(HandleGoalSequenceTimeEvent);
			goalSequenceTimer.AutoReset = false;

			resetTimer.Elapsed += new ElapsedEventHandler(HandleStartGameTimeEvent);
			resetTimer.AutoReset = false;

			endGameTimer.Elapsed += new ElapsedEventHandler(HandleEndGameTimerElapsed);
			endGameTimer.AutoReset = false;

			//game trackers
			m_gameTimer = new Stopwatch();
			m_gameTimer.Start();
		
			m_gameTime = 0.0f;

			// Touches stay ignored and kickoff stays off until resetTimer fires after the Reset
			// below.
			m_ignoreTouch = true;
			m_allowKickoff = false;
            m_bFirstTime = true;

			// Reset needs m_players, m_aiPlayers and m_puck, so it has to come after them;
			// m_bInitialised is set last so InitialiseGfx goes on only once everything exists.
			SetViewMode(AppMain.loadSaveManager.optionsData.View3D);
			Reset(GameType.kAttractMode);
			m_bInitialised = true;
		}

		public void InitialiseGfx()
		{		
            // Busy-waits with an empty body on the volatile flag. It returns only after Initialise
            // finishes, and never returns if Initialise is not called.
            do
		    {  
            } while (!m_bInitialised);

			GraphicsContext gc = GfxDevice.Instance.Context;
			int width = gc.Screen.Width;
			int height = gc.Screen.Height;

			// Without the off-screen option, none of the frame buffer, texture, quad or shader
			// objects are created, and Render draws straight to the screen.
			if (AppMain.UseOffScreenBuffer)
			{
				// create double buffer
				frameBuffer = new FrameBuffer();
				renderTexture = new Texture2D(kRenderTargetWidth, kRenderTargetHeight, true, PixelFormat.Rgba, PixelBufferOption.Renderable);
				depthBuffer = new DepthBuffer(kRenderTargetWidth, kRenderTargetHeight, PixelFormat.Depth24Stencil8);
				frameBuffer.SetColorTarget(renderTexture, 0);
				frameBuffer.SetDepthTarget(depthBuffer);
	
				fullscreenQuad = CreateFullscreenQuad();
	
				// Uniform 0 is the matrix and 1 the alpha, matching the SetUniformValue indices in
				// Present; attributes 0 and 1 match the position and texcoord streams of the quad.
				textureShader = new ShaderProgram("/Application/shaders/Texture.cgx");
				textureShader.SetUniformBinding(0, "WorldViewProj");
				textureShader.SetUniformBinding(1, "Alpha");
				textureShader.SetAttributeBinding(0, "a_Position");
				textureShader.SetAttributeBinding(1, "a_TexCoord");	
			}

			// Red diffuse, white specular and no diffuse map (-1); only the cloned paddle1 gets
			// this material, and paddle0 keeps the model's own.
			Material paddleMat = new Material();

			paddleMat.SetDiffuseColor(0.7f, 0.0f, 0.0f);
			paddleMat.SetSpecularColor(1.0f,1.0f,1.0f);
			paddleMat.SetDiffuseMap(-1);

			room = new Model(roomResource);			
			table = new Model(tableResource);
			paddle0 = new Model(paddle0Resource);
			paddle1 = paddle0.Clone(ref paddleMat);
			puck = new Model(puckResource);

			up = new Vector3(1.0f,1.0f,1.0f);
		
			m_attractModeCamPosAngle = 0.0f;
			cameraPos = new Vector3(kInitialCamPos[0],kInitialCamPos[1],kInitialCamPos[2]);

			cameraVel = new Vector3(0.0f,0.0f,0.0f);

			// Starts at a 60° vertical FOV and the real screen ratio, the same targets Update uses
			// outside the 3D single-player view.
			cameraFov = new Vector3(FMath.Radians(60.0f),(float)height/(float)width,0.0f);
			cameraFovDelta = new Vector3(0.0f,0.0f,0.0f);

			cameraTargetDelta = new Vector3(0.0f,0.0f,0.0f);

			puckRestartPosition = new Vector3(kInitialPuckPos0[0], kInitialPuckPos0[1], kInitialPuckPos0[2]); 

			// Runs after the models exist and the flag wait has passed; the HUD strings themselves
			// are added later, by Reset.
			HUDMgr.Initialise ();
		}

		// accessors
		public bool AllowKickoff
		{
			get { return m_allowKickoff; }
		}

        public bool InPlay
        {
            get { return m_bInPlay; }
        }
		public GameType gameType
		{
			get { return m_gameType; }
		}

		/// <summary>
		/// The backing field is static, so setting this affects every Game instance.
		/// </summary>
		public bool IgnoreTouch
		{
			get { return m_ignoreTouch; }
			set { m_ignoreTouch = value; }
		}

		/// <summary>
		/// Records the mode only; Update reads it on the next frame, and the camera springs move to
		/// the new view over several frames.
		/// </summary>
		public void SetViewMode(bool set3DView = true)
		{
			if(set3DView)
			{
				m_viewMode = ViewType.k3D;
			}
			else
			{
				m_viewMode = ViewType.k2D;
			}
		}

		public int DifficultyLevel
		{
			get { return m_difficultyLevel; }
		}

        public ViewType ViewMode
        {
            get { return m_viewMode; }
        }

		// game management

		public void Reset(GameType type)
		{
			// Restores the start of a match for the given mode. It zeroes goals, assigns human or
			// AI roles, parks both paddles, lifts the puck over its restart spot and starts
			// resetTimer, whose handler allows kickoff about one second later.
			m_difficultyLevel = AppMain.loadSaveManager.optionsData.Difficulty;

			m_gameTime = 0.0f;

			m_gameType = type;
		
			m_players[0].SetGoals(0);
			m_players[1].SetGoals(0);

			// Attract and end sequence: both paddles are AI, AI 0 kicks off and AI 1 waits.
			if(m_gameType == GameType.kAttractMode || m_gameType == GameType.kEndSequence)
			{
				m_players[0].SetType(PlayerType.kAiPlayer);
				m_players[1].SetType(PlayerType.kAiPlayer);

				m_aiPlayers[0].Init(AiPlayerState.kAiKickOff);
				m_aiPlayers[1].Init(AiPlayerState.kAiWaiting);

				// stop motion
				m_puck.SetVel(new Vector3(0.0f,0.0f,0.0f));
			}
			else
			{
				// The HUD strings are added only on the first non-attract reset, after the saved
				// language has been applied to the string table and the HUD.
				if (m_bFirstTime)
				{
					int language = AppMain.loadSaveManager.optionsData.Language;
					UIStringTable.UILanguage = (UILanguage)language;
		
					HUDMgr.Get().Reset(language);
				
					InitialiseHUD();
					m_bFirstTime = false;
				}				

				if(AppMain.loadSaveManager.optionsData.TimedGame)
				{
					// Timed is in minutes; for example Timed = 3 sets the HUD clock to 180
					// seconds.
					float gameTimeInit = (AppMain.LoadSaveMgr.optionsData.Timed * 60.0f);
					
					HUDMgr.Get().ResetTime(gameTimeInit);
				}
				
				// Single player: player 0 is human and AI 1 waits. Multiplayer: both are human and
				// both AIs are idle.
				if(type == GameType.kSinglePlayer)
				{
					m_players[0].SetType(PlayerType.kHumanPlayer);
					m_players[1].SetType(PlayerType.kAiPlayer);
					
					m_aiPlayers[0].Init(AiPlayerState.kAiNone);
					m_aiPlayers[1].Init(AiPlayerState.kAiWaiting);

					// stop motion
					m_puck.SetVel(new Vector3(0.0f,0.0f,0.0f));

					SetViewMode(AppMain.loadSaveManager.optionsData.View3D);
				}
				else
				{
					m_players[0].SetType(PlayerType.kHumanPlayer);
					m_players[1].SetType(PlayerType.kHumanPlayer);
					
					m_aiPlayers[0].Init(AiPlayerState.kAiNone);
					m_aiPlayers[1].Init(AiPlayerState.kAiNone);
					
					// stop motion
					m_puck.SetVel(new Vector3(0.0f,0.0f,0.0f));
				}
			}
			
			
			// Every reset restarts the puck on player 0's half, at z = +5.
			puckRestartPosition.X = kInitialPuckPos0[0];
			puckRestartPosition.Y = kInitialPuckPos0[1];
			puckRestartPosition.Z = kInitialPuckPos0[2];

			// stop puck motion
			
			Vector3 puckPos = new Vector3(puckRestartPosition.X,10.0f,puckRestartPosition.Z);
			// The puck starts 10 units up. Once kickoff is allowed, Update clamps it to 2 and
			// springs it down, and RenderScene hides it while it is above 2.
			m_puck.Reset(puckPos);

			m_players[0].Entity().Reset(new Vector3(kInitialPlayer0Pos[0], kInitialPlayer0Pos[1], kInitialPlayer0Pos[2]));
			m_players[1].Entity().Reset(new Vector3(kInitialPlayer1Pos[0], kInitialPlayer1Pos[1], kInitialPlayer1Pos[2]));

			// no input until game begins
			m_ignoreTouch = true;

			// defer start of game until after delay
			m_allowKickoff = false;

            // game is no longer in play 
            m_bInPlay = false;

			// Input and play stay off until this one-shot timer's handler sets m_allowKickoff.
			resetTimer.Start();

			// The HUD start sequence runs only for real games, so attract and end-sequence resets
			// show no countdown.
			if(m_gameType != GameType.kAttractMode && m_gameType != GameType.kEndSequence)
			{
				HUDMgr.Get().BeginStartSequence();
			}
		}

		/// <summary>
		/// Advances one frame and always returns true. When paused in a real game it returns at
		/// once and everything stays frozen; in attract or end sequence a pause is cancelled at
		/// once and the frame runs.
		/// </summary>
		public bool Update(int frameNum)
		{
			if(m_bPaused)
			{
				if(m_gameType == GameType.kAttractMode || m_gameType == GameType.kEndSequence)
				{
					// if were not in game then quit
					UnPause();
				}
				else
				{
					return true;
				}
			}

			// Spins on the stopwatch until at least 1/60 s has passed since the last frame, then
			// caps the step at 1/15 s. For example, a 0.2 s stall is simulated as 0.0667 s, so the
			// springs and the puck do not jump.
			float lastTime = m_currentTime;

			// target 60 frames per second but cap frame rate to 15 fps
			while(true)
			{
				m_currentTime = (float)m_gameTimer.ElapsedMilliseconds/1000.0f;
				m_timeDelta = m_currentTime - lastTime;
				if(m_timeDelta >= (1.0f/60.0f))
				{
					break;
				}
			}
			
			if(m_timeDelta > (1.0f/15.0f))
			{
				m_timeDelta = (1.0f/15.0f);
			}
			
			// Play time grows only while touches are accepted, which excludes the kickoff drop and
			// the goal pauses.
			if(!m_ignoreTouch)
			{
				m_gameTime = m_gameTime + m_timeDelta;
			}

			GraphicsContext gc = GfxDevice.Instance.Context;
			int width = gc.Screen.Width;
			int height = gc.Screen.Height;
			
			// we need to calculate the correct vertical fov
			float vFov;
			float aspectRatio;
			// The 3D single-player view targets a narrower 40° FOV with a fixed 0.85 height/width
			// ratio, and other views 60° with the real screen ratio. These are targets, reached
			// gradually by CameraMoveToDesiredFov.
			if(m_gameType == GameType.kSinglePlayer && m_viewMode == ViewType.k3D)
			{
				vFov = FMath.Radians(40.0f);
				aspectRatio = 0.85f;
			}
			else
			{
				vFov = FMath.Radians(60.0f);
				aspectRatio = (float)height/(float)width;
			}
			
			// The follow camera targets only its x axis. 
			Vector3 camPositionDesired;
			Vector3 camTargetDesired;

			if(m_gameType == GameType.kAttractMode || m_gameType == GameType.kEndSequence)
			{
				// The camera swings along z as the cosine of an angle that grows by 0.0025 each
				// frame, so z runs between -24 and +24 while x and y stay at 20 and 14.
				double camSwing = Math.Cos(m_attractModeCamPosAngle);
				m_attractModeCamPosAngle = m_attractModeCamPosAngle + 0.0025f;
				if(m_attractModeCamPosAngle >= 360.0f)
				{
					m_attractModeCamPosAngle = m_attractModeCamPosAngle - 360.0f;
				}
				// want to circle around game  
				camPositionDesired = new Vector3(20.0f,14.0f,24.0f * (float)camSwing);

				// The target is set outright rather than sprung, and zeroing cameraVel every frame
				// means the position spring never builds momentum: it moves by only one step of
				// acceleration per frame.
				cameraTarget = new Vector3(0.0f,0.0f,0.0f);

				camTargetDesired = new Vector3(0.0f,0.0f,0.0f);
				cameraVel = new Vector3(0.0f,0.0f,0.0f);

				up = new Vector3(0.0f,1.0f,0.0f);
			}
			else if(m_gameType == GameType.kSinglePlayer && m_viewMode == ViewType.k3D)
			{
				Entity player0 = m_players[0].Entity ();

				// The camera slides sideways only once player 0 is more than 1 unit off centre and
				// lags by that unit, so X = -3.5 gives a target X of -2.5. At X = 0 the sign is
				// 0/0, but the dead-zone branch does not use it.
				float dist = FMath.Abs(player0.Pos().X);

				float sign = player0.Pos().X / dist;

				float targetX = 0.0f;
				if(dist >= 1.0f)
				{
					targetX = sign * (dist - 1.0f);
				}
				else
				{
					cameraVel.X = 0.0f;
					cameraVel.Y = 0.0f;
					cameraVel.Z = 0.0f;
				}

				camPositionDesired.X = targetX;
				camPositionDesired.Y = +6.0f;
				
				camPositionDesired.Z = +18.0f;

				cameraTarget.X = 0.0f;
				cameraTarget.Y = 0.0f;				
				cameraTarget.Z = +3.5f;
				
				camTargetDesired.X = 0.0f;
				camTargetDesired.Y = 0.0f;
				camTargetDesired.Z = +3.0f;

				up.X = 0.0f;
				up.Y = 1.0f;
				up.Z = 0.0f;
			}
			else
			{
				// Overhead view from 19 units above the centre; up = -X turns the table so its
				// long z axis runs across the screen.
				camPositionDesired.X = 0.0f;
				camPositionDesired.Y = +19.0f;
				camPositionDesired.Z = 0.0f;

				cameraTarget.X = 0.0f;
				cameraTarget.Y = 0.0f;
				cameraTarget.Z = 0.0f;
		
				camTargetDesired.X = 0.0f;
				camTargetDesired.Y = 0.0f;
				camTargetDesired.Z = 0.0f;

				up.X = -1.0f;
				up.Y = 0.0f;
				up.Z = 0.0f;
			}

			Vector3 camFovDesired;
			camFovDesired.X = vFov;
			camFovDesired.Y = aspectRatio;
			camFovDesired.Z = 0.0f;

			// Position and target share one spring law, each with its own velocity vector, and the
			// FOV uses a softer spring.
			CameraMoveToDesiredPos(ref cameraPos,ref cameraVel,camPositionDesired);
			CameraMoveToDesiredPos(ref cameraTarget,ref cameraTargetDelta,camTargetDesired);
			CameraMoveToDesiredFov(ref cameraFov,ref cameraFovDelta,camFovDesired);
			
			cameraTarget.Normalize ();
			
			// calculate frustum corners based on camera
			// for initialisation - calculate for later use when picking
			// or touching screen we need the matrix
			float fov = cameraFov.X;
			float scrAspect = cameraFov.Y;
			// Symmetric frustum at a near distance of 0.5: half width = 0.5·tan(fov/2) and half
			// height = that times the ratio. A 60° FOV gives a half width of ≈0.289, and at
			// 480/854 a half height of ≈0.162.
			float cotHalfFov = 1.0f/ (float)Math.Tan (fov * 0.5f);
			float nearDist = 0.5f;
			float farDist = 100.0f;
			float left = -nearDist / cotHalfFov;
			float right = nearDist / cotHalfFov;
			float top = -scrAspect * nearDist / cotHalfFov;
			float bottom = scrAspect * nearDist / cotHalfFov;
			proj = Matrix4.Frustum (left, right, top, bottom, nearDist, farDist);

			camViewMatrix = Matrix4.LookAt(cameraPos, cameraTarget, up);

			// The audio listener follows the camera, so sounds are placed relative to the current
			// view.
			AudioSystem.LookAt (cameraPos, cameraTarget, up);

			Matrix4 viewProj = proj * camViewMatrix;
			// The inverse turns touch points back into world-space rays for paddle placement.
			Matrix4 invViewProj = Matrix4.Inverse(viewProj);

			float scrX = 0.0f;
			float scrY = 0.0f;
			Vector3 worldPoint;

			// animation ( targeted animation)
			float invDt = (1.0f/m_timeDelta);
			float lastSpeed = 0.0f;

			for(int i=0; i<2;i++)
			{
				Entity e = m_players[i].Entity();
				
				if(m_players[i].Type() == PlayerType.kHumanPlayer)
				{
					if(i==0)
					{// convert touch into world space.

						// Maps pixels to -1..1, so x = 427 on an 854-wide screen gives 0. y keeps
						// the screen's direction, and CalculateWorldPos intersects the resulting
						// ray with the table plane y = 0.
						scrX = (m_touchX / gc.Screen.Width) * 2.0f - 1.0f;
						scrY = (m_touchY / gc.Screen.Height) * 2.0f - 1.0f;
						
						worldPoint = CalculateWorldPos(scrX,scrY,invViewProj);

						CollisionSphere sphere = (CollisionSphere)e.CollisionObject();
						float radius = sphere.Radius();
						float distance;
						
						// The touch is used only if the world point is more than one paddle radius
						// on the table side of planes 0 to 3; otherwise this frame sets neither
						// the paddle's position nor its velocity.
						distance = Vector4.Dot (worldPoint.Xyz1, m_collisionPlanes[0].m_equation);
						if(distance > radius)
						{
							distance = Vector4.Dot (worldPoint.Xyz1, m_collisionPlanes[1].m_equation);
							if(distance > radius)
							{
								distance = Vector4.Dot (worldPoint.Xyz0, m_collisionPlanes[2].m_equation);
								if(distance > radius)
								{
									distance = Vector4.Dot (worldPoint.Xyz1, m_collisionPlanes[3].m_equation);

									if(distance > radius)
									{
										// Without a valid touch the paddle is not moved here, but
										// its velocity is still recomputed from how far it moved
										// since the previous frame.
										if(m_bValidTouch)
										{
											// #Ignore Collision
											e.SetPos(worldPoint,true);
										}
										
										Vector3 direction = e.Pos() - e.PrevPos();
										
										// new velocity
										Vector3 newVel = direction * invDt;
										
										// Speed is capped at 40 units/s. A 1-unit move in a 1/60 s
										// frame gives 60 units/s, which becomes 40 in the same
										// direction.
										float len = newVel.Length();
										
										if( len > 40.0f)
										{
											len = 40.0f;
											
											Vector3 newDir = direction.Normalize();
											
											newVel = newDir * len;
										}
										
										e.SetVel(newVel);
										
										
										if(len>lastSpeed)
										{									
											lastSpeed = len;
										}
									}
								}
							}
						}
					}
					else
					{
						// Player 1 uses its own touch fields and the same radius checks against
						// planes 0 to 3.
						scrX = (m_touchXP2 / gc.Screen.Width) * 2.0f - 1.0f;
						scrY = (m_touchYP2 / gc.Screen.Height) * 2.0f - 1.0f;
						
						worldPoint = CalculateWorldPos(scrX,scrY,invViewProj);
						
						CollisionSphere sphere = (CollisionSphere)e.CollisionObject();
						float radius = sphere.Radius();
						float distance;
						distance = Vector4.Dot (worldPoint.Xyz1, m_collisionPlanes[0].m_equation);
						if(distance > radius)
						{
							distance = Vector4.Dot (worldPoint.Xyz1, m_collisionPlanes[1].m_equation);
							if(distance > radius)
							{
								distance = Vector4.Dot (worldPoint.Xyz1, m_collisionPlanes[2].m_equation);
								if(distance > radius)
								{
									distance = Vector4.Dot (worldPoint.Xyz0, m_collisionPlanes[3].m_equation);
									
									if(distance > radius)
									{
										if(m_bValidTouch)
										{
											// #Ignore Collision
											e.SetPos(worldPoint,true);
										}
										
										Vector3 direction = e.Pos() - e.PrevPos();

										// new velocity
										Vector3 newVel = direction * invDt;
										
										float len = newVel.Length();

										if( len > 40.0f)
										{
											len = 40.0f;
											
											Vector3 newDir = direction.Normalize();
											
											newVel = newDir * len;
										}
										
										e.SetVel(newVel);


										if(len>lastSpeed)
										{
										
											lastSpeed = len;
										}
									}
								}
							}
						}
					}																			
				}
				else 
				{
					// AI paddles are moved by their controller, which was given the puck and an
					// end plane in Initialise.
					if(m_players[i].Type() == PlayerType.kAiPlayer)
					{
						m_aiPlayers[i].Update();
					}
				}
			}

			// set puck velocity
	        m_puck.CollisionObject().SetCollisionOccured(false);
			float invMass = m_puck.InvMass();
			
			Vector3 puckVec = m_puck.Vel () * -0.001f;
			Vector3 movement = puckVec * invMass;

			float dt = TimeDelta ();
			Vector3 movementDelta = movement * dt;
			
			m_puck.SetVel(m_puck.Vel() + movementDelta);
			
			Vector3 posDelta = m_puck.Vel () * dt;
			
			m_puck.SetPos(m_puck.Pos() + posDelta, true);

			// Collisions resolve after all paddles and the puck have moved, so the goal tests
			// below see the resolved puck position.
			EntityMgr.Update(m_gameTime);

			CollisionMgr.ResolveAll();

			// Kickoff drop: above 2 the puck is snapped to 2; between 0.1 and 2 a stiff spring
			// pulls it toward y = 0; at or below 0.1 play starts, kickoff ends and touches are
			// accepted.
			if(m_allowKickoff)
			{
				Vector3 p = m_puck.Pos();
				if(p.Y > 2.0f)
				{
					m_puck.ForceY(2.0f);
				}
				else if(p.Y > 0.1f)
				{
					Vector3 pos = m_puck.Pos();
					Vector3 vel = m_puck.Vel();
					
					Vector3 desiredPos;
					desiredPos.X = pos.X;
					desiredPos.Y = 0.0f;
					desiredPos.Z = pos.Z;
					
					m_puck.SetPos(MovePuckToDesiredPos(ref pos,ref vel,desiredPos),true);
				}
				else
				{
					m_bInPlay = true;
					m_allowKickoff = false;
					m_ignoreTouch = false;
				}
			}

			// Once in play the puck is pinned to the table surface every frame.
			if(m_bInPlay)
			{
				m_puck.ForceY(0.0f);
			}

			bool bKickoff = false;
			int kickingPlayer = 0;

			Vector3 puckPos;
			puckPos = m_puck.Pos();
			// A negative distance from plane 2 means the puck has passed z = -10.35, so player 0
			// scores. Both paddles go to AI, the stored touch values are reset to fixed numbers,
			// the puck is lifted over the z = -5 spot, and AI 1 is set to kick off once it has
			// reset.
			if(Vector4.Dot(puckPos.Xyz1,m_collisionPlanes [2].m_equation) < 0.0f)
			{
				AudioSystem.Play((int)SoundId.kGoal,false,0.5f);

				m_players[0].SetType(PlayerType.kAiPlayer);
				m_players[1].SetType(PlayerType.kAiPlayer);

				m_touchX = m_touchXP2 = 0.0f;
				m_touchY = +7.0f;
				m_touchYP2 = -7.0f;

				puckRestartPosition.X = kInitialPuckPos1[0];
				puckRestartPosition.Y = kInitialPuckPos1[1];
				puckRestartPosition.Z = kInitialPuckPos1[2];

				Vector3 pos = new Vector3(puckRestartPosition.X,10.0f,puckRestartPosition.Z);
				m_puck.Reset(pos);

				m_players[0].m_goals++;

				kickingPlayer = 0;

				m_aiPlayers [0].SetState(AiPlayerState.kAiResetting,AiPlayerState.kAiWaiting);
				m_aiPlayers [1].SetState(AiPlayerState.kAiResetting,AiPlayerState.kAiKickOff);
				
				bKickoff = true;				
			}
			
			puckPos = m_puck.Pos();
			// Mirror case: past z = +10.35 player 1 scores, the puck is lifted over z = +5 and AI
			// 0 kicks off after resetting.
			if(Vector4.Dot(puckPos.Xyz1 ,m_collisionPlanes [3].m_equation) < 0.0f)
			{
				AudioSystem.Play((int)SoundId.kGoal,false,0.5f);

				m_players[0].SetType(PlayerType.kAiPlayer);
				m_players[1].SetType(PlayerType.kAiPlayer);

				m_touchX = m_touchXP2 = 0.0f;
				m_touchY = +7.0f;
				m_touchYP2 = -7.0f;
				
				puckRestartPosition.X = kInitialPuckPos0[0];
				puckRestartPosition.Y = kInitialPuckPos0[1];
				puckRestartPosition.Z = kInitialPuckPos0[2];
				
				Vector3 pos = new Vector3(puckRestartPosition.X,10.0f,puckRestartPosition.Z);
				m_puck.Reset(pos);
				
				m_players[1].m_goals = m_players[1].m_goals + 1;
				kickingPlayer = 1;

				m_aiPlayers [0].SetState(AiPlayerState.kAiResetting,AiPlayerState.kAiKickOff);
				m_aiPlayers [1].SetState(AiPlayerState.kAiResetting,AiPlayerState.kAiWaiting);

				bKickoff = true;
			}

			bool bEndGame = false;
			
			// Timed games end when play time reaches Timed minutes; Timed = 2 and m_gameTime = 121
			// gives timeLeft clamped to 0. Untimed games end when either score equals Points
			// exactly.
			if(AppMain.loadSaveManager.optionsData.TimedGame &&
				m_gameType != GameType.kAttractMode && m_gameType != GameType.kEndSequence)
			{
				float gameTimeInit = (AppMain.LoadSaveMgr.optionsData.Timed * 60.0f);
				float  timeLeft = gameTimeInit - m_gameTime;
				if(timeLeft <= 0.0f)
				{
					timeLeft = 0.0f;
					bEndGame = true;
				}
			
				ChangeUITime(timeLeft);
			}
			else // otherwise play till a player reaches the points target
			{
				if(m_players[0].m_goals == AppMain.loadSaveManager.optionsData.Points ||
					m_players[1].m_goals == AppMain.loadSaveManager.optionsData.Points)
				{
					bEndGame = true;
				}
			}
															
			if(bKickoff || bEndGame)
			{
				if(bEndGame)
				{			
					int[] scores={m_players[0].m_goals,m_players[1].m_goals};

					// Play time is kept in hundredths of a second. timeField stores 16383 minus
					// it, which fits 14 bits, so shorter games give larger values and games longer
					// than 163.83 s store 0.
					int gameTimeVal = (int)(m_gameTime * 100.0f);

					int timeField = 0;
					if(gameTimeVal <= 16383){
						timeField = 16383 - gameTimeVal;
					}

                    int player = -1;
					bool singlePlayerGame = false;

					AppMain.HighScoreScene ().SinglePlayer = false;
					if(m_gameType == GameType.kSinglePlayer)
					{
						singlePlayerGame = true;
						AppMain.HighScoreScene ().SinglePlayer = true;
					}

                    //return value to send as highscore
                    int sendValue = 0;

					bool bShowEndSequence = false;

					// Reset zeroes the goals, which is why the scores were copied into the array
					// first. A real game moves to the end sequence; an attract game just restarts
					// attract mode.
					if(m_gameType != GameType.kAttractMode && 
						m_gameType != GameType.kEndSequence)
					{
						bShowEndSequence = true;
						Reset(GameType.kEndSequence);
					}
					else
					{
						Reset(GameType.kAttractMode);
					}
									
					if(bShowEndSequence)
					{
                        endGameTimer.Start();
                        AppMain.InGameMenuScene().HideHUD();
						
						// send the correct high score
						if(scores[0] > scores[1])	
						{
							if(AppMain.loadSaveManager.optionsData.TimedGame)
							{
								// Timed encoding: the winner's score goes in bits 12 and up, the
								// margin in bits 4–11 and 4 - Timed in the low 4 bits. With Timed
								// = 3, a 5–2 win gives (5<<12)|(3<<4)|1.
								int minutesField = 4 - AppMain.LoadSaveMgr.optionsData.Timed;
								// encode the scores
								sendValue = (scores[0] << 12) | ((scores[0] - scores[1])  <<4) | minutesField;
							}
							else
							{
								// Points encoding: the winner's score goes in bits 24 and up, the
								// margin in bits 16–23 and timeField in bits 0–13. A 7–3 win in 60
								// s gives (7<<24)|(4<<16)|10383.
								sendValue = (scores[0] << 24) | ((scores[0] - scores[1])  <<16) | timeField;	
							}

                            //different number between players is a win
                            player = 0; //player1
                            Console.WriteLine("player 1 Won");
                        }
						else if(scores[0] < scores[1])
						{
							// In single player an AI win sends nothing: player stays -1 and
							// sendValue stays 0. A draw does the same in either mode.
							if(!singlePlayerGame)
							{
								// encode the scores for the second player
								if(AppMain.loadSaveManager.optionsData.TimedGame)
								{
									int minutesField = 4 - AppMain.LoadSaveMgr.optionsData.Timed;
									sendValue = (scores[1] << 12) | ((scores[1] - scores[0])  <<4) | minutesField;
								}
								else
								{
									sendValue = (scores[1] << 24) | ((scores[1] - scores[0])  <<16) | timeField;
								}
                                
								player = 1; //player2
							}
                            Console.WriteLine("player 2 Won");
                        }
						else
						{
                            //a draw
                            Console.WriteLine("Its a draw!!");
						}
						
						// The HUD end sequence and the high-score entry both run before
						// endGameTimer fires 1.5 s later.
						HUDMgr.Get().BeginEndSequence(scores[0],scores[1]);
                        AppMain.HighScoreScene().HighScoreEntry(player, sendValue);

                        //stop touching
                        m_ignoreTouch = true;
					}
				}
				else 
				{
					// A goal that does not end the game starts the goal sequence with the index of
					// the player who scored, whose HUD banner is shown and whose timer re-allows
					// kickoff.
					if(AppMain.loadSaveManager.optionsData.TimedGame)
					{
						if(((AppMain.loadSaveManager.optionsData.Timed * 60) - m_gameTime) >= 0.0f)
						{
							BeginGoalSequence(kickingPlayer);
						}
					}
					else
					{
						if(m_players[0].m_goals < AppMain.loadSaveManager.optionsData.Points ||
							m_players[1].m_goals < AppMain.loadSaveManager.optionsData.Points){
							
							BeginGoalSequence(kickingPlayer);
						}
					}
				}
			}

			// Render draws these models, so they must follow the entity positions after collisions
			// have been resolved.
			room.Position = Vector3.Zero;
			table.Position = Vector3.Zero;
			paddle0.Position = m_players[0].Entity().Pos();
			paddle1.Position = m_players[1].Entity().Pos();
			puck.Position = m_puck.Pos();

			return true;
		}
		
		/// <summary>
		/// Decodes the points-game value built in Update: p1 is the winner's score, p2 is p1 minus
		/// the margin, and gt is the 14-bit time field. (7&lt;&lt;24)|(4&lt;&lt;16)|10383 gives "7
		/// - 3 (60 secs)", and a time field of 0 leaves the time out.
		/// </summary>
		public string ConvertPointsScoreToString(int score)
		{
			int p1 = (score >> 24) & 0x000000ff;
			int p2 = p1 - ((score >> 16) & 0x000000ff);
			int gt = (score & 0x00003fff); 
			
			string retString;
			if(gt > 0) {

				float timeElapsed = (16383 - gt)/100.0f;
				retString = string.Format("{0} - {1} ({2} secs)", p1, p2,timeElapsed);
			}
			else {
				retString = string.Format("{0} - {1}",p1,p2);
			}
				
			return retString;
		}
		
		/// <summary>
		/// The low 4 bits hold 4 - Timed and are turned back into minutes, with 0 meaning none.
		/// (5&lt;&lt;12)|(3&lt;&lt;4)|1 gives "5 - 2 (3 …)", followed by the localised minutes
		/// word.
		/// </summary>
		public string ConvertTimedScoreToString(int score)
		{
			int minutes = (score & 0x0000000F);
			if(minutes != 0){
				minutes = 4 - minutes;
			}
			int p1 = (score >> 12) & 0x000000ff;
			int p2 = p1 - ((score >> 4) & 0x000000ff);

			string retString;
			if(minutes > 0) {
				
				retString = string.Format("{0} - {1} ({2} {3})",p1,p2,minutes,UIStringTable.Get(UIStringID.ID_MINUTES));
			}
			else {
				retString = string.Format("{0} - {1}",p1,p2);
			}
			
			return retString;
		}

		/// <summary>
		/// Runs on a timer thread 1.5 s after a real game ends. It clears the menu message, ends
		/// the game in the menu scene, accepts touches again and puts the puck back at z = +5 on
		/// the table.
		/// </summary>
		void HandleEndGameTimerElapsed (object sender, ElapsedEventArgs e)
		{		
			// The game is locked while a frame updates it, so the puck is not reset mid-frame.
			lock (this)
			{
				Vector3 position = new Vector3 (0.0f, 0.0f, 5.0f);
				AppMain.InGameMenuScene ().RemoveMessage ();
				AppMain.InGameMenuScene ().EndGame ();
				m_ignoreTouch = false;
				m_puck.Reset (position);
			}
		}

		/// <summary>
		/// Stops input and play as Reset does, but keeps scores and positions; goalSequenceTimer
		/// re-allows kickoff about one second later.
		/// </summary>
		private void BeginGoalSequence(int playerScored)
		{
			// no input until game begins
			m_ignoreTouch = true;

			// defer start of game until after delay
			m_allowKickoff = false;

            // game is no longer in play 
            m_bInPlay = false;

			if(m_gameType != GameType.kAttractMode && 
				m_gameType != GameType.kEndSequence)
			{
				HUDMgr.Get().BeginGoalSequence(playerScored, m_players[0].m_goals,m_players[1].m_goals);			
			}
			goalSequenceTimer.Start();
		}

		/// <summary>
		/// Both timer handlers only set the flag and sound the buzzer in real games; the puck drop
		/// itself happens in Update.
		/// </summary>
		private void HandleStartGameTimeEvent(object sender, ElapsedEventArgs e)
		{
			m_allowKickoff = true;

			if(m_gameType != GameType.kAttractMode && 
				m_gameType != GameType.kEndSequence)
			{
				AudioSystem.Play((int)SoundId.kBuzzer,false,0.15f);
			}
		}

        private void HandleGoalSequenceTimeEvent(object sender, ElapsedEventArgs e)
        {
			m_allowKickoff = true;

			if(m_gameType != GameType.kAttractMode && 
				m_gameType != GameType.kEndSequence)
			{
				AudioSystem.Play((int)SoundId.kBuzzer,false,0.15f);
			}
        }

		/// <summary>
		/// Unprojects the point at NDC depths 0 and 1 to get a world ray, then intersects it with y
		/// = 0 using t = -point0.Y / (point1.Y - point0.Y). A near y of 10 and a far y of -90 give
		/// t = 0.1; a ray parallel to the table makes the divisor zero.
		/// </summary>
		public Vector3 CalculateWorldPos(float x,float y, Matrix4 invViewProj)
		{
	
			Vector3 nearPoint = new Vector3();
			nearPoint.X = x;
			nearPoint.Y = y;
			nearPoint.Z = 0.0f;
									
			Vector3 farPoint= new Vector3();
			farPoint.X = x;
			farPoint.Y = y;
			farPoint.Z = 1.0f;

			Vector3 point0;
			Vector3 point1;
			Vector3 planeNormal;
			float nearToPlane;
			float rayAlongNormal;
			float t;
			Vector3 worldPos;

			point0 = Matrix4.TransformProjection (invViewProj, nearPoint.Xyz1).Xyz;
			
			point1 = Matrix4.TransformProjection (invViewProj, farPoint.Xyz1).Xyz;
			
			planeNormal.X = 0.0f;
			planeNormal.Y = 1.0f;
			planeNormal.Z = 0.0f;

			nearToPlane = Vector3.Dot (point0, planeNormal);
			nearToPlane = 0.0f - nearToPlane;
			
			Vector3 sub = point1 - point0;
			rayAlongNormal = Vector3.Dot (sub, planeNormal);
			
			t = nearToPlane / rayAlongNormal;
			
			worldPos = Vector3.Lerp (point0, point1, t);

			return worldPos;
		}


		/// <summary>
		/// Sets up blending, back-face culling and depth testing, and picks the off-screen or
		/// screen target. It clears to transparent black, draws the scene, then updates and draws
		/// the HUD with the delta of the last Update.
		/// </summary>
		public void Render()
		{
			GraphicsContext gc = GfxDevice.Instance.Context;
			
			gc.Enable(EnableMode.Blend);
			gc.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
			gc.Enable (EnableMode.CullFace);
			gc.SetCullFace(CullFaceMode.Back, CullFaceDirection.Ccw);
			gc.Enable (EnableMode.DepthTest);
			gc.SetDepthFunc (DepthFuncMode.Less, true);	
			
			if (AppMain.UseOffScreenBuffer)
			{
				gc.SetFrameBuffer(frameBuffer);
				gc.SetViewport(0, 0, frameBuffer.Width, frameBuffer.Height);
			}
			else
			{
				gc.SetViewport (0, 0, gc.Screen.Width, gc.Screen.Height);
			}
			gc.SetClearColor(0.0f, 0.0f, 0.0f, 0.0f);
			gc.Clear ();
			
			GfxDevice.Instance.SetCamera(ref camViewMatrix, ref proj);

			Vector3 lightPos = new Vector3(20.0f,40.0f,2.0f);
			// The light sits at world (20, 40, 2) and is moved into view space every frame,
			// because the view matrix changes.
			GfxDevice.light0Pos = (camViewMatrix * lightPos.Xyz1).Xyz;

			RenderScene();

			HUDMgr.Get().Update (m_timeDelta);
			// Blending is forced on for the HUD and turned off again afterwards; the next Render
			// enables it before anything else is drawn.
			gc.Enable(EnableMode.Blend, true);
			HUDMgr.Get().Render ();
			gc.Enable(EnableMode.Blend, false);
			
			if (AppMain.UseOffScreenBuffer)
			{
				// switch back to on-screen render target
				gc.SetFrameBuffer(gc.Screen);
				
				// Has to follow the switch back to the screen, since it samples renderTexture
				// while drawing onto the screen.
				Present();
			}			
		}

		/// <summary>
		/// Draws the off-screen texture over the whole screen using an ortho projection over -1..1
		/// and full alpha. Depth test and culling are turned off and stay off until the next Render
		/// turns them on.
		/// </summary>
		private void Present()
		{
			GraphicsContext gc = GfxDevice.Instance.Context;
			
			// ortho projection
			Matrix4 worldViewProj = Matrix4.Ortho(-1.0f, 1.0f, -1.0f, 1.0f, -1.0f, 1.0f);
			textureShader.SetUniformValue (0, ref worldViewProj);
			textureShader.SetUniformValue (1, 1.0f);
			
			// draw renderTexture as fullscreen quad
			gc.SetViewport(0, 0, gc.Screen.Width, gc.Screen.Height);
			gc.SetShaderProgram (textureShader);
			gc.SetTexture (0, renderTexture);
			gc.SetVertexBuffer (0, fullscreenQuad);
			gc.Disable(EnableMode.DepthTest);
			gc.Disable(EnableMode.CullFace);
			gc.DrawArrays (DrawMode.Triangles, 0, fullscreenQuad.IndexCount);			
		}

		/// <summary>
		/// Two triangles, 0-1-2 and 1-3-2, made from four corners in clip space, with texture v = 1
		/// at the top; the 6 indices give Present its draw count.
		/// </summary>
		private VertexBuffer CreateFullscreenQuad()
		{
			int vertexCount = 4;
			int indexCount = 6;			
			VertexBuffer vertexBuffer = new VertexBuffer(vertexCount, indexCount, VertexFormat.Float2, VertexFormat.Float2);
			
			float[] quadVertices =
			{ 
				-1.0f, 1.0f, 
				-1.0f, -1.0f, 
				 1.0f, 1.0f, 
				 1.0f, -1.0f, 
			};
			
			float[] texCoords =
			{ 
				0.0f, 1.0f, 
				0.0f, 0.0f, 
				1.0f, 1.0f, 
				1.0f, 0.0f, 
			};
				
			ushort[] quadIndices =
			{
				0, 1, 2,
				1, 3, 2
			};
			
			vertexBuffer.SetVertices(0, quadVertices);
			vertexBuffer.SetVertices(1, texCoords);
			vertexBuffer.SetIndices(quadIndices);
			
			return vertexBuffer;
		}

		/// <summary>
		/// The puck is drawn only once it is at or below 2, which hides it during the drop from 10.
		/// </summary>
		private void RenderScene()
		{
			room.Render();

			table.Render();
			paddle0.Render();

			paddle1.Render();

			if(m_puck.Pos().Y <= 2.0f)
			{
				puck.Render();
			}		
		}

		/// touch
		public void InvalidateTouch()
		{
			// Stops Update from moving human paddles to touch points until a new touch is
			// accepted.
			m_bValidTouch = false;
		}

		/// <summary>
		/// Touches are dropped and marked invalid while they are ignored, and nothing is stored in
		/// attract or end-sequence modes. PaddleOffset shifts the touch by ×2 on y in the 3D
		/// single-player view and by ×3 on x otherwise, and the x shift is subtracted for player 1.
		/// </summary>
		public void SetTouchLocation(int playerID,float x, float y,bool bDragging)
		{
			if(m_ignoreTouch)
			{
				m_bValidTouch = false;
				return;
			}

			if(m_gameType == GameType.kSinglePlayer)
			{
				if(AppMain.loadSaveManager.optionsData.View3D)
				{
					m_touchX = x;
					m_touchY = y + AppMain.loadSaveManager.optionsData.PaddleOffset * 2;
				}
				else
				{
					m_touchX = x + AppMain.loadSaveManager.optionsData.PaddleOffset * 3;
					m_touchY = y;
				}
				m_bDragging = bDragging;
				
				m_bValidTouch = true;
			}
			else if(m_gameType == GameType.kMultiPlayer)
			{
				if(playerID == 0)
				{
					m_touchX = x + AppMain.loadSaveManager.optionsData.PaddleOffset * 3;
					m_touchY = y;
					m_bDragging = bDragging;
					
					m_bValidTouch = true;
				}
				else if(playerID == 1)
				{
					m_touchXP2 = x - AppMain.loadSaveManager.optionsData.PaddleOffset * 3;
					m_touchYP2 = y;
					m_bDragging = bDragging;
					
					m_bValidTouch = true;
				}
				else
				{
					// An unknown playerID leaves every touch field unchanged.
					Console.WriteLine("Invalid Player ID\n");
				}
			}
		}

		// private member functions
		private void CameraMoveToDesiredPos(ref Vector3 camPos,ref Vector3 camVel,Vector3 desiredPos)
		{
			// Damped spring with stiffness 200, damping 20 and a 0.5 factor, stepped velocity
			// first, then position. At 1 unit away, at rest and with dt = 1/60, the velocity
			// becomes ≈1.67 and the move ≈0.028.
			float kCameraK = 200.0f;
			float kCameraB = 20.0f;

			Vector3 accDir = desiredPos - camPos;
			Vector3 force = accDir * kCameraK;
			Vector3 dampForce = camVel * kCameraB;
			Vector3 totForce = force - dampForce;
						
			Vector3 accn = totForce * 0.5f;
			Vector3 newVel = accn * TimeDelta();
			
			camVel = camVel + newVel;
			
			Vector3 posDelta = camVel * TimeDelta();
			
			camPos = camPos + posDelta;
		}

		// For bouncing the puck a little bit closer to the ground
		private Vector3 MovePuckToDesiredPos(ref Vector3 pos,ref Vector3 vel,Vector3 desiredPos)
		{
			// A stiffer spring (750) with light damping (1), and Y is clamped at 0. Update passes
			// local copies, so the changed velocity is never stored back; each frame starts again
			// from the puck's own velocity.
			float kPuckK = 750.0f;
			float kPuckB = 1.0f;

			Vector3 accDir = desiredPos - pos;
			Vector3 force = accDir * kPuckK;
			Vector3 dampForce = vel * kPuckB;
			Vector3 totForce = force - dampForce;
			
			Vector3 accn = totForce * 0.5f;
			Vector3 newVel = accn * TimeDelta();
			
			vel = vel + newVel;
			
			Vector3 posDelta = vel * TimeDelta();
			
			pos = pos + posDelta;
			
			if(pos.Y<0.0f)
			{
				pos.Y = 0.0f;
			}
			
			return pos;
		}

		private void CameraMoveToDesiredFov(ref Vector3 camFov,ref Vector3 camFovVel,Vector3 desiredFov)
		{
			// Softer spring (k 20, damping 10) than the position spring; each component springs on
			// its own, so FOV and aspect ratio change together but independently.
			float kCameraK = 20.0f;
			float kCameraB = 10.0f;

			Vector3 accDir = desiredFov - camFov;
		
			Vector3 force = accDir * kCameraK;
			Vector3 dampForce = camFovVel * kCameraB;
			
			Vector3 totForce = force - dampForce;
			
			Vector3 accn = totForce * 0.5f;
			
			Vector3 newVel = accn * TimeDelta();

			camFovVel = camFovVel + newVel;
			Vector3 posDelta = camFovVel * TimeDelta();

			camFov = camFov + posDelta;
		}

		/// <summary>
		/// The remaining time is passed through unchanged; the HUD does the formatting.
		/// </summary>
		public void ChangeUITime(float timeRemain)
		{
			HUDMgr.Get().SetTime(timeRemain);
		}

		/// <summary>
		/// Update checks m_bPaused before reading the clock, and the stopped stopwatch means
		/// resuming gives no jump in time.
		/// </summary>
		public void Pause()
		{
			m_gameTimer.Stop();
			m_bPaused = true;
		}

		public void UnPause()
		{
			m_bPaused = false;
			m_gameTimer.Start();
		}	

		/// <summary>
		/// Valid indices are 0 to 5, in the order given in Initialise.
		/// </summary>
		public Plane CollisionPlane(int index)
		{
			return m_collisionPlanes[index];
		}

		/// <summary>
		/// Static, so the AI and other classes can read the current frame step.
		/// </summary>
		public static float TimeDelta()
		{
			return m_timeDelta;
		}
		/// <summary>
		/// Adds player 1's items in blue, then player 2's in red and the draw text in magenta, and
		/// builds the font texture only once every string has been added.
		/// </summary>
		public void InitialiseHUD()
		{
			// The order of the Add calls fixes the HUD item indices that HUDMgr uses.
			Vector3 player1Color = new Vector3(0.0f,0.0f,1.0f);
			Vector3 player2Color = new Vector3(1.0f,0.0f,0.0f);
			Vector3 drawColor = new Vector3(1.0f,0.0f,1.0f);
			
			HUDMgr.Get().AddDigits(player1Color);
			HUDMgr.Get().AddString (":", player1Color);						
			HUDMgr.Get().AddString (UIStringTable.Get(UIStringID.ID_GOAL), player1Color);
			HUDMgr.Get().AddString (UIStringTable.Get(UIStringID.ID_P1WINS), player1Color);	
			HUDMgr.Get().AddString (UIStringTable.Get(UIStringID.ID_GOAL), player2Color);
			HUDMgr.Get().AddString (UIStringTable.Get(UIStringID.ID_P2WINS), player2Color);
			HUDMgr.Get().AddDigits(player2Color);
			HUDMgr.Get().AddString(":", player2Color);
			HUDMgr.Get().AddString(UIStringTable.Get(UIStringID.ID_DRAW), drawColor);
			
			HUDMgr.Get().CreateBMFontTexture ();

		}
	}
}
