/*
 * Drives one hockey player against the puck with a per-frame state machine. Update rebuilds two
 * planes through the player's current position, then runs the handler for the current state. Each
 * handler picks a target point, steers the player toward it with the spring-damper in
 * MoveToDesiredPos, and may switch state. Reacting waits a number of frames set by difficulty,
 * then calls PredictPosition, which traces the puck's path off static surfaces and picks where it
 * will pass the player; from there the player blocks, repositions or strikes. Initialize must run
 * once before any Update, since the random generator and kick-off flag are static and shared, and
 * Init must run before Update to set the facing vectors and planes.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Sce.PlayStation.Core;
using ion.Core;
using ion.Math;
using ion.Debug;
using ion.Graphics;
using ion.Physics;
using ion.Core.Sound;

namespace FlickHockey
{
    /// <summary>
    /// Each instance owns its player, target and planes; the difficulty tables below are indexed by
    /// AppMain.Game().DifficultyLevel, so that value must lie in 0 to 2 or the lookups throw.
    /// </summary>
    public class AiPlayer
    {
        private Player m_player;
        private Entity m_puck;
        /// <summary>
        /// Plane through the player's X with normal m_vecRight, rebuilt in each Update; the sign of
        /// the puck's distance from it tells which side of the player the puck is on.
        /// </summary>
        private ion.Plane m_xPlane;
        /// <summary>
        /// Plane at the player's Z with normal m_vecFwd, rebuilt in each Update; a point with
        /// non-negative distance is on the centre side of the player.
        /// </summary>
        private ion.Plane m_zPlane;
        private ion.Plane m_xPlaneCenter;
        /// <summary>
        /// Plane Z = 0 with normal m_vecFwd; a point in front of it is on the far half from this
        /// player.
        /// </summary>
        private ion.Plane m_zPlaneCenter;
        private Vector3 m_initialPos;
        /// <summary>
        /// Point on the predicted puck path nearest the player, set by PredictPosition; it keeps
        /// its old value when no segment qualifies.
        /// </summary>
        private Vector3 m_predictPos;
        /// <summary>
        /// Target that MoveToDesiredPos pulls toward; it is also written from the kick-off timer
        /// thread.
        /// </summary>
        private Vector3 m_desiredPos;
        private Vector3 m_vecFwd;
        private Vector3 m_vecRight;
        /// <summary>
        /// m_nextState is the state AiResetting switches to once play may start; kAiNone there
        /// means stay resetting.
        /// </summary>
        private AiPlayerState m_state;
        private AiPlayerState m_nextState;
        /// <summary>
        /// Frames counted in the current state; Reacting uses it as its delay and Positioning as
        /// its wait before striking, and each entry into Positioning or Reacting resets it.
        /// </summary>
        private int m_reactFrameCount;
        private float m_randVal;
        /// <summary>
        /// Predicted path segments, start to bounce point; the length 4 equals the largest entry of
        /// predictBounces, so raising that table needs a longer array.
        /// </summary>
        private Ray[] m_aiBounceInfo;
        private int m_aiNumBounces;
        /// <summary>
        /// Shared by every instance: set when a kick-off timer is armed, cleared when the puck is
        /// hit or by Init.
        /// </summary>
        private static bool ms_bKickOff;
        private static System.Random ms_random;

        /// <summary>
        /// Must run before any instance's Update, since ms_random is used by Reacting, KickOff and
        /// Striking and is null until here.
        /// </summary>
        public static void Initialize()
        {
            ms_bKickOff = false;
			ms_random = new System.Random();
        }

        /// <summary>
        /// Each table has one entry per difficulty level, easiest first; reactionTimes counts the
        /// frames AiReacting waits before acting.
        /// </summary>
        private readonly int[] reactionTimes = new int[] { 4, 2, 0 };
        /// <summary>
        /// kMaxStrike and kMinStrike bound the distance from the player to a strike target;
        /// kMaxStrike alone sets the kick-off lunge length.
        /// </summary>
        private readonly float[] kMaxStrike = new float[] { 10.0f, 11.5f, 13.0f };
        private readonly float[] kMinStrike = new float[] { 2.0f, 4.0f, 5.0f };
        /// <summary>
        /// Number of path segments PredictPosition traces.
        /// </summary>
        private readonly int[] predictBounces = new int[] { 2, 3, 4 };
        /// <summary>
        /// Frames AiPositioning waits before it may switch to striking.
        /// </summary>
        private readonly int[] kStrikeReactTimes = new int[] { 30, 25, 20 };
        /// <summary>
        /// Spring constant for MoveToDesiredPos; a stiffer spring closes on the target faster.
        /// </summary>
        private readonly float[] springStrengthArray = new float[] { 70.0f, 85.0f, 100.0f };

        /// <summary>
        /// Records the player's start position; the facing vectors and planes are set only by Init.
        /// </summary>
        public AiPlayer(ref Player player, ref Entity puck, ref ion.Plane goalPlane)
        {
            m_player = player;
            m_puck = puck;
            m_aiBounceInfo = new Ray[4];
            m_aiNumBounces = 0;
            m_initialPos = player.Entity().Pos();
        }

        public void Init(AiPlayerState state)
        {
            Vector3 kUpVec = new Vector3(0.0f, 1.0f, 0.0f);
            // For a player at Z = 7, toCentre is (0, 0, -7), so m_vecFwd is (0, 0, -1) and
            // m_vecRight = fwd × up = (1, 0, 0); at Z = -7 they are (0, 0, 1) and (-1, 0, 0). The
            // player must be off Z = 0, or toCentre has no direction.
            Vector3 toCentre = new Vector3(0.0f, 0.0f, -m_player.Entity().Pos().Z);
            m_vecFwd = Vector3.Normalize(toCentre);
            m_vecRight = Vector3.Cross(m_vecFwd, kUpVec);

            // Every Init starts in resetting, which walks the player home and moves on to the
            // requested state only once the game allows play.
            m_state = AiPlayerState.kAiResetting;
            m_nextState = state;
            // A kick-off left by a new match or demo no longer holds its delay.
            ms_bKickOff = false;

            // These two get their equations in every Update, from the player's position at that
            // time.
            m_zPlane = new ion.Plane();
            m_xPlane = new ion.Plane();
            // m_zPlaneCenter passes through the origin and divides the two halves along Z.
            m_zPlaneCenter = new ion.Plane(m_vecFwd, 0.0f);
            m_xPlaneCenter = new ion.Plane(m_vecRight, 0.0f);

        }

        /// <summary>
        /// Switches state at once; the default nextState of kAiNone clears any pending follow-on
        /// state.
        /// </summary>
        public void SetState(AiPlayerState state, AiPlayerState nextState = AiPlayerState.kAiNone)
        {
            m_state = state;
            m_nextState = nextState;
        }

        public void Update()
        {
            // For a player at Z = 7 with forward (0, 0, -1), W is 7, so n·p + W = 7 - p.Z is zero
            // at the player and positive toward the centre; while the player stays on its own side
            // of Z = 0 the same holds at either end.
            m_zPlane.m_equation.Xyz = m_vecFwd;
            m_zPlane.m_equation.W = FMath.Abs(m_player.Entity().Pos().Z);

            // W puts the plane through the player's X: with right = (1, 0, 0), n·p + W = p.X -
            // player.X; with right = (-1, 0, 0) it is player.X - p.X. Either way a positive
            // distance means the point is on the player's right.
            m_xPlane.m_equation.Xyz = m_vecRight;
            if (m_vecRight.X >= 0.0f)
                m_xPlane.m_equation.W = -m_player.Entity().Pos().X;
            else
                m_xPlane.m_equation.W = m_player.Entity().Pos().X;

			// In multiplayer AiResetting marks the player human, so any other state is only
			// reported here; the switch below still runs it.
			if (AppMain.Game().gameType == Game.GameType.kMultiPlayer)
			{
				if (m_state != AiPlayerState.kAiNone && m_state != AiPlayerState.kAiResetting)
				{
					System.Console.WriteLine("Warning: Multiplayer AI should only ever be AiNone ot AiResetting\n");
				}
			}

            switch (m_state)
            {
                case AiPlayerState.kAiWaiting:
                    AiWaiting();
                    break;
                case AiPlayerState.kAiKickOff:
                    AiKickOff();
                    break;
                case AiPlayerState.kAiReacting:
                    AiReacting();
                    break;
                case AiPlayerState.kAiBlocking:
                    AiBlocking();
                    break;
                case AiPlayerState.kAiPositioning:
                    AiPositioning();
                    break;
                case AiPlayerState.kAiStriking:
                    AiStriking();
                    break;
                case AiPlayerState.kAiResetting:
                    AiResetting();
                    break;
                // kAiNone only logs and leaves the player where it is.
                case AiPlayerState.kAiNone:
                    System.Console.WriteLine("Shouldn't get here!!!");
                    break;
            }
        }

        /// <summary>
        /// A point exactly on the plane counts as in front; dist is the plane's signed distance to
        /// pos.
        /// </summary>
        bool isInfront(Vector3 pos, ion.Plane plane, out float dist)
        {
            dist = plane.DistanceToPoint(ref pos);

            if (dist >= 0.0f)
                return true;
            
            return false;
        }

        /// <summary>
        /// True when the velocity points toward the plane from whichever side pos is on; a velocity
        /// parallel to the plane gives a zero dot product and counts as not moving towards it.
        /// </summary>
        bool isMovingTowards(Vector3 pos, Vector3 vel, ion.Plane plane)
        {
            Vector3 norm = vel.Normalize();

            float dist = 0.0f;
            if (isInfront(pos, plane, out dist))
            {
                if (Vector3.Dot(norm, plane.Normal) < 0.0f)
                    return true;
            }
            else
            {
                if (Vector3.Dot(norm, plane.Normal) > 0.0f)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Traces the puck as a sphere of radius 0.464 through up to predictBounces straight
        /// 30-unit segments, reflecting off the nearest static plane each time. When a bounce lands
        /// beyond |Z| = 9.85 at this player's end, it projects the player onto each recorded
        /// segment and keeps the nearest projection on the player's half as m_predictPos.
        /// </summary>
        public void PredictPosition()
        {
            Player player = m_player;
            Entity puck = m_puck;
            int maxBounces = predictBounces[AppMain.Game().DifficultyLevel];

            Vector3 puckEndPos = puck.Pos() + puck.Vel().Normalize() * 30.0f;
            float puckDist = Vector3.Length(puckEndPos-m_puck.Pos());
            // Returns with m_predictPos unchanged when the first segment has no length.
            if (puckDist <= 0.0f)
                return;

            Vector3 curPos = puck.Pos();
            Vector3 intPos;

            bool bFinished = false;

            Ray puckPath;
            puckPath.p1 = puck.Pos();
            puckPath.p2 = puckEndPos;
            Vector3 bouncePos = new Vector3();
            ion.Plane bouncePlane = new ion.Plane();

            m_aiNumBounces = 0;
            int playerId = player.Id();

            while ((m_aiNumBounces < maxBounces) && !bFinished)
            {
                // Get Bounce Position
                float earliestIntTime = float.MaxValue;

                List<Entity> staticEnts = EntityMgr.Entities(EntityState.kESStatic);
                int numEnts = staticEnts.Count, j;

                for (j = 0; j < numEnts; j++)
                {
                    CollisionObject ptr = staticEnts[j].CollisionObject();
                    uint flags = staticEnts[j].Flags();

                    // Only static entities whose flags have bit 16 set act as bounce surfaces;
                    // each must hold a CollisionPlane or a CollisionQuad, since anything else
                    // fails the cast.
                    if ((flags & 16u) != 0)
                    {
                        ion.Plane plane = null;
                        if (ptr is CollisionPlane)
                            plane = ((CollisionPlane)ptr).Plane();
                        else
                            plane = ((CollisionQuad)ptr).Plane();

                        float timeIncrement = 0.0f;
                        CollisionMgr.SpherePlaneSweep(0.464f, ref puckPath.p1, ref puckPath.p2, plane, out intPos, out timeIncrement);
                        // Keeps the earliest positive sweep time, so the surface hit first wins; a
                        // hit at exactly time zero is ignored.
                        if (timeIncrement > 0.0f && timeIncrement < earliestIntTime)
                        {
                            earliestIntTime = timeIncrement;
                            bouncePos = intPos;
                            bouncePlane = plane;
                        }
                    }
                }

                // If no plane was hit, bouncePos and bouncePlane keep their values from the
                // previous pass.
                m_aiBounceInfo[m_aiNumBounces].p1 = curPos;
                m_aiBounceInfo[m_aiNumBounces].p2 = bouncePos;
                // Counts the pass whether or not it reflects, so the loop ends after at most
                // maxBounces passes and stays inside the array.
                m_aiNumBounces ++;

                // Check for Strike Zone
                float strikeWallZ = 9.85f;
                // Player 0 guards the +Z end and player 1 the -Z end, matching the home spots in
                // AiResetting.
                if ((playerId == 0 && bouncePos.Z >= strikeWallZ) ||  (playerId == 1 && bouncePos.Z <= -strikeWallZ))
                {
                    // earliestIntTime is reused here as the smallest distance from the player
                    // found so far.
                    earliestIntTime = float.MaxValue;

                    for (int i = 0; i < m_aiNumBounces; i++)
                    {
                        Vector3 dir = m_aiBounceInfo[i].p2 - m_aiBounceInfo[i].p1;
                        float len = dir.Length();
                        Vector3 diff = m_player.Entity().Pos() - m_aiBounceInfo[i].p1;
                        // rat is the player's projection onto the segment as a fraction of its
                        // length, 0 at p1 and 1 at p2; outside 0..1 it falls beyond the ends and
                        // is skipped. Example: segment (0,0,0) to (0,0,10), player at (2,0,6): rat
                        // = 60/100 = 0.6, giving (0,0,6).
                        float rat = Vector3.Dot(diff, dir) / (len * len);
                        if (rat >= 0.0f && rat <= 1.0f)
                        {
                            Vector3 puckHitPos = Vector3.Lerp(m_aiBounceInfo[i].p1, m_aiBounceInfo[i].p2, rat);
                            if ((playerId == 0 && puckHitPos.Z > 0.0f) ||  (playerId == 1 && puckHitPos.Z < 0.0f))
                            {
                                // This is an aiable Position
                                Vector3 diffPos = puckHitPos - m_player.Entity().Pos();
                                float diffDist = diffPos.Length();
                                if (diffDist < earliestIntTime)
                                {
                                    earliestIntTime = diffDist;
                                    m_predictPos = puckHitPos;
                                }
                            }
                        }
                    }

                    // Prediction ends after this pass; the reflection below still runs, but the
                    // loop test stops it.
                    bFinished = true;
                }

                Vector3 velVector = bouncePos - puckPath.p1;
                float puckDot = Vector3.Dot(velVector, bouncePlane.Normal);
                // A segment heading out along the plane normal is not reflected; the next pass
                // sweeps the same path again and still counts as a bounce.
                if (puckDot > 0.0f)
                    continue;

                float puckRefAmtOrig =  -puckDot;
                // puckRefAmt is -1.7 times the normal component; the mass of 100 divides in and
                // multiplies back out, so totVec = -1.7(v·n)n and the new direction is v with its
                // normal part reversed and scaled by 0.7. Example: v = (3, 0, 4) against normal
                // (0, 0, -1): v·n = -4, totVec = (0, 0, -6.8), new direction (3, 0, -2.8) before
                // scaling to 30 units.
                float puckRefAmt = (puckRefAmtOrig * 0.7f) - puckDot;

                float sphereMass = 100.0f;
                float changeV = puckRefAmt / sphereMass;
                Vector3 impVec = bouncePlane.Normal * changeV;
                Vector3 totVec = impVec * sphereMass;
                float segmentLength = 30.0f;
                Vector3 nextSegment = segmentLength * Vector3.Normalize(velVector + totVec);
                Vector3 endPos = bouncePos + nextSegment;

                curPos = bouncePos;
                puckPath.p1 = bouncePos;
                puckPath.p2 = endPos;
            }
        }

        /// <summary>
        /// Below the difficulty's delay of 4, 2 or 0 frames only the counter advances, so on the
        /// hardest level it acts on the first call.
        /// </summary>
        void AiReacting()
        {
            int reactFrame = reactionTimes[AppMain.Game().DifficultyLevel];

            if (m_reactFrameCount >= reactFrame)
            {
                // Next() / Int32.MaxValue lies in [0, 1), so m_randVal lands in [-1, 1).
                m_randVal = ms_random.Next() / (float)Int32.MaxValue * 2.0f - 1.0f;
                
                PredictPosition();
                // A puck coming at the player leads to Blocking with the fresh prediction;
                // otherwise a puck on this player's half is struck, and one on the far half is
                // waited out in Positioning.
                if (isMovingTowards(m_puck.Pos(), m_puck.Vel(), m_zPlane))
                {
                    m_state = AiPlayerState.kAiBlocking;
                }
                else
                {
                    float dist;
                    // Not in front of the centre plane means the puck is on this player's half; Z
                    // = 0 itself counts as the far half.
                    bool firstHalfField = !isInfront(m_puck.Pos(), m_zPlaneCenter, out dist);
                    if (firstHalfField)
                    {
                        m_state = AiPlayerState.kAiStriking;
                    }
                    else
                    {
                        m_state = AiPlayerState.kAiPositioning;
                        m_reactFrameCount = 0;
                    }
                }

            }
            // The counter also advances on the frame it leaves, so Blocking and Striking start
            // with the count left here; each later switch to Positioning resets it.
            m_reactFrameCount ++;
        }

        void AiKickOff()
        {
			// Until the timer fires, later calls steer toward whatever m_desiredPos held before,
			// such as the home spot from AiResetting.
			if (!ms_bKickOff)
			{
				// The kick-off delay is random between 1000 and 2000 ms. It elapses on a timer
				// thread, which writes m_desiredPos between two frames.
				int millisec = 1000 + (int)(1000.0f * (ms_random.Next() / (float)Int32.MaxValue));
				System.Timers.Timer dtimer = new System.Timers.Timer(millisec);
		        dtimer.Elapsed += new ElapsedEventHandler(HandleKickOffTimeEvent);
				dtimer.AutoReset=false;
		        dtimer.Start();
				// The flag is static, so while it is set no other instance arms a timer of its
				// own.
				ms_bKickOff = true;
			}
            else
            {
				// The player only moves while the puck is within 0.1 of the table height.
				float puckY = m_puck.Pos().Y;
				if (puckY < 0.1f && puckY > -0.1f)
                {
                    MoveToDesiredPos(ref m_player, m_desiredPos);
                }
				// The delay is consumed once the puck is hit, so the next kick-off arms a new one.
				if (m_puck.CollisionObject().CollisionOccured())
                {
					m_state = AiPlayerState.kAiPositioning;
					m_reactFrameCount = 0;
					ms_bKickOff = false;
                }
            }
        }

		/// <summary>
		/// Aims at a point on Z = 0 up to one unit either side of the puck's X and sets the target
		/// kMaxStrike units from the player along that line, overshooting through the puck.
		/// Example: player at (0, 0, 7), puck X = 0, m_randVal = 0.5, easiest level: direction
		/// (0.5, 0, -7) normalises to about (0.071, 0, -0.997), so the target is about (0.71, 0,
		/// -2.97).
		/// </summary>
		void HandleKickOffTimeEvent(Object sender, ElapsedEventArgs e)
		{
			// The game is locked while a frame updates it, so this waits for the frame to end.
			lock (AppMain.Game())
			{
				m_randVal = ms_random.Next() / (float)Int32.MaxValue * 2.0f - 1.0f;
				Vector3 baseVec = new Vector3(m_puck.Pos().X + m_randVal, 0.0f, 0.0f);
				Vector3 traj = baseVec - m_player.Entity().Pos();
				Vector3 normTraj = Vector3.Normalize(traj);
				traj = normTraj * kMaxStrike[AppMain.Game().DifficultyLevel];

				m_desiredPos = m_player.Entity().Pos() + traj;
			}
		}

        /// <summary>
        /// Steers to the predicted crossing point while the puck comes at the player; once the puck
        /// is behind the player it steps around it instead, and on reaching its target it turns to
        /// striking.
        /// </summary>
        void AiBlocking()
        {
            Player player = m_player;
            Entity puck = m_puck;

            float dist = 0.0f;
            if (isInfront(puck.Pos(), m_zPlane, out dist))
            {
                if (isMovingTowards(puck.Pos(), puck.Vel(), m_zPlane))
                {
                    m_desiredPos = m_predictPos;
                }
                else
                {
                    m_state = AiPlayerState.kAiPositioning;
                    m_reactFrameCount = 0;
                }
            }
            else
            {
                // For player 0 this is CollisionPlane(3) and for player 1 CollisionPlane(2);
                // firstPlaneDist is the player's signed distance n·p + W to it.
                ion.Plane firstPlane = AppMain.Game().CollisionPlane(2+(1-player.Id()));
                float firstPlaneDist  = Vector4.Dot(player.Entity().Pos().Xyz1, firstPlane.m_equation);

                m_desiredPos = player.Entity().Pos();
                m_desiredPos.Y = 0.0f;
                CollisionSphere playerSphere = (CollisionSphere)player.Entity().CollisionObject();
                CollisionSphere puckSphere = (CollisionSphere)puck.CollisionObject();

                // Signed distance of the puck from the player's X plane; positive is on the
                // player's right.
                float xFirstDist  = Vector4.Dot(puck.Pos().Xyz1, m_xPlane.m_equation);
                if (xFirstDist > 0.0f)
                {
                    // The puck lies further right than the two radii together, so the player can
                    // pass it: the target moves back against m_vecFwd by firstPlaneDist less the
                    // player's radius.
                    if (xFirstDist > playerSphere.Radius() + puckSphere.Radius() )
                    {
                        float circleX = player.Entity().Pos().X;
                        float circleZ = player.Entity().Pos().Z - m_vecFwd.Z*(firstPlaneDist - playerSphere.Radius());

                        m_desiredPos = new Vector3(circleX, 0.0f, circleZ);
                    }
                    else
                    {
                        // The puck overlaps the player's width on the right, so the target steps
                        // sideways against m_vecRight by the distance to
                        // CollisionPlane(player.Id()) less the radius.
                        ion.Plane secondPlane = AppMain.Game().CollisionPlane(player.Id());
                        float secondPlaneDist  = Vector4.Dot(player.Entity().Pos().Xyz1, secondPlane.m_equation);
                        CollisionSphere sphere = (CollisionSphere)player.Entity().CollisionObject();
                        float circleX = player.Entity().Pos().X - m_vecRight.X*(secondPlaneDist - sphere.Radius());
                        float circleZ = player.Entity().Pos().Z;

                        m_desiredPos.X = circleX;
                        m_desiredPos.Y = 0.0f;
                        m_desiredPos.Z = circleZ;
                    }
                }
                else if (xFirstDist < -(playerSphere.Radius() + puckSphere.Radius()))
                {
                    // The puck is clear on the left, so the target moves back by firstPlaneDist
                    // plus the radius.
                    float circleX = player.Entity().Pos().X;
                    float circleZ = player.Entity().Pos().Z - m_vecFwd.Z*(firstPlaneDist + playerSphere.Radius());

                    m_desiredPos = new Vector3(circleX, 0.0f, circleZ);
                }
                else
                {
                    // For a puck overlapping on the left or straight behind, the step goes along
                    // m_vecRight, using CollisionPlane(1 - player.Id()).
                    ion.Plane secondPlane = AppMain.Game().CollisionPlane(1-player.Id());
                    float secondPlaneDist  = Vector4.Dot(player.Entity().Pos().Xyz1, secondPlane.m_equation);
                    float circleX = player.Entity().Pos().X + m_vecRight.X*(secondPlaneDist - playerSphere.Radius());
                    float circleZ = player.Entity().Pos().Z;

                    m_desiredPos.X = circleX;
                    m_desiredPos.Y = 0.0f;
                    m_desiredPos.Z = circleZ;
                }
            }

            // Ending within 1 unit of the target counts as arrived and starts a strike; otherwise
            // blocking is dropped as soon as the puck stops coming toward the player's plane.
            float len = MoveToDesiredPos(ref player, m_desiredPos);
            if (len < 1.0f)
            {
                m_state = AiPlayerState.kAiStriking;
            }
            else
            {
                if ( !isMovingTowards(puck.Pos(), puck.Vel(), m_zPlane))
                {
                    m_state = AiPlayerState.kAiPositioning;
                    m_reactFrameCount = 0;
                }
            }
        }

        /// <summary>
        /// Steers toward home at Z = 7 for player 0 or Z = -7 for player 1 every frame, and leaves
        /// only when the game allows a kick-off or is in play and a next state is pending.
        /// </summary>
        void AiResetting()
        {
            Player player = m_player;

            if (player.Id() == 0)
                m_desiredPos = new Vector3(0.0f, 0.0f, 7.0f);
            else
                m_desiredPos = new Vector3(0.0f, 0.0f, -7.0f);

            MoveToDesiredPos(ref player, m_desiredPos);

            if (AppMain.Game().AllowKickoff || AppMain.Game().InPlay)
			{
				// Player 0 in single player and every player in multiplayer are marked human; any
				// other player is AI-controlled.
				if ((AppMain.AppGame.gameType == Game.GameType.kSinglePlayer && player.Id() == 0) || AppMain.AppGame.gameType == Game.GameType.kMultiPlayer)
					player.SetType(PlayerType.kHumanPlayer);
				else
					player.SetType(PlayerType.kAiPlayer);
				
				// With no pending state the instance stays resetting and keeps holding home.
				if (m_nextState != AiPlayerState.kAiNone )
		        {
		            SetState(m_nextState);
		            m_nextState = AiPlayerState.kAiNone;
		        }
			}
        }

        /// <summary>
        /// Waits on an anchor line while the puck is on the centre side of the player, works round
        /// a puck behind it otherwise, and moves to Striking after kStrikeReactTimes frames (30, 25
        /// or 20).
        /// </summary>
        void AiPositioning()
        {
            Player player = m_player;
            Entity puck = m_puck;

            float dist = 0.0f;
            if (isInfront(puck.Pos(), m_zPlane, out dist))
            {
                // The anchor sits at Z = ±6 and tracks half the puck's X: a puck at X = 2 gives a
                // target of (1, 0, 6) for player 0.
                float anchorZ = (player.Id() == 0) ? 6.0f : -6.0f;
                float anchorX = puck.Pos().X * 0.5f;

                m_desiredPos = new Vector3(anchorX, 0.0f, anchorZ);
                
                if (m_reactFrameCount > kStrikeReactTimes[AppMain.Game().DifficultyLevel])
                {
                    m_state = AiPlayerState.kAiStriking;
                }
            }
            else
            {
                ion.Plane firstPlane = AppMain.Game().CollisionPlane(2+(1-player.Id()));
                float firstPlaneDist  = Vector4.Dot(player.Entity().Pos().Xyz1, firstPlane.m_equation);

                float posX = player.Entity().Pos().X;
                float posZ = player.Entity().Pos().Z;
                m_desiredPos = new Vector3(posX, 0.0f, posZ);

                float xFirstDist  = Vector4.Dot(puck.Pos().Xyz1, m_xPlane.m_equation);
                CollisionSphere playerSphere = (CollisionSphere)player.Entity().CollisionObject();
                CollisionSphere puckSphere = (CollisionSphere)puck.CollisionObject();
                // Unlike AiBlocking, the first right-hand test needs only the player's radius: a
                // puck between that and the two radii together triggers the sidestep, and one from
                // zero up to the player's radius falls to the last branch.
                if (xFirstDist > playerSphere.Radius() )
                {
                    if (xFirstDist > playerSphere.Radius() + puckSphere.Radius() )
                    {
                        // The player moves back only while more than two radii from firstPlane;
                        // closer than that it stays put and strikes once enough frames have
                        // passed.
                        if (firstPlaneDist > 2.0f * playerSphere.Radius())
                        {
                            float circleX = player.Entity().Pos().X;
                            float circleZ = player.Entity().Pos().Z - m_vecFwd.Z*(firstPlaneDist - playerSphere.Radius());

                            m_desiredPos = new Vector3(circleX, 0.0f, circleZ);
                        }
                        else if ( m_reactFrameCount > kStrikeReactTimes[AppMain.Game().DifficultyLevel])
                        {
                            m_state = AiPlayerState.kAiStriking;
                        }
                    }
                    else
                    {
                        ion.Plane secondPlane = AppMain.Game().CollisionPlane(player.Id());
                        float secondPlaneDist  = Vector4.Dot(player.Entity().Pos().Xyz1, secondPlane.m_equation);
                        CollisionSphere sphere = (CollisionSphere)player.Entity().CollisionObject();
                        float circleX = player.Entity().Pos().X - m_vecRight.X*(secondPlaneDist - sphere.Radius());
                        float circleZ = player.Entity().Pos().Z;

                        m_desiredPos.X = circleX;
                        m_desiredPos.Y = 0.0f;
                        m_desiredPos.Z = circleZ;
                    }
                }
                else if (xFirstDist < -(playerSphere.Radius() + puckSphere.Radius()))
                {
                    if (firstPlaneDist > 2.0f * playerSphere.Radius())
                    {
                        float circleX = player.Entity().Pos().X;
                        float circleZ = player.Entity().Pos().Z - m_vecFwd.Z*(firstPlaneDist + playerSphere.Radius());

                        m_desiredPos = new Vector3(circleX, 0.0f, circleZ);
                    }
                    else if ( m_reactFrameCount > kStrikeReactTimes[AppMain.Game().DifficultyLevel])
                    {
                        m_state = AiPlayerState.kAiStriking;
                    }
                }
                else
                {
                    ion.Plane secondPlane = AppMain.Game().CollisionPlane(1-player.Id());
                    float secondPlaneDist  = Vector4.Dot(player.Entity().Pos().Xyz1, secondPlane.m_equation);
                    float circleX = player.Entity().Pos().X + m_vecRight.X*(secondPlaneDist - playerSphere.Radius());
                    float circleZ = player.Entity().Pos().Z;

                    m_desiredPos.X = circleX;
                    m_desiredPos.Y = 0.0f;
                    m_desiredPos.Z = circleZ;
                }
            }

            MoveToDesiredPos(ref player, m_desiredPos);

            m_reactFrameCount ++;

            float dist2 = 0.0f;
            // This runs after the branches above, so a puck coming at the player from the centre
            // side overrides any switch to Striking made this frame and restarts the reaction
            // delay.
            if (isInfront(puck.Pos(), m_zPlane, out dist2) && isMovingTowards(puck.Pos(), puck.Vel(), m_zPlane))
            {
                m_state = AiPlayerState.kAiReacting;
                m_reactFrameCount = 0;
            }
        }

        /// <summary>
        /// Never moves the player; it waits until the puck reports a collision, then starts
        /// reacting with a fresh count.
        /// </summary>
        void AiWaiting()
        {
            CollisionSphere sphere = (CollisionSphere)m_puck.CollisionObject();
            if (sphere.CollisionOccured())
            {
                m_state = AiPlayerState.kAiReacting;
                m_reactFrameCount = 0;
            }
        }

        /// <summary>
        /// Lunges through the puck while it is on this player's half, and returns to positioning
        /// when a frame shows both puck and player colliding or the puck is on the far half.
        /// </summary>
        void AiStriking()
        {
            Player player = m_player;
            Entity puck = m_puck;

            float dist = 0.0f;
            bool firstHalfField = !isInfront(puck.Pos(), m_zPlaneCenter, out dist);

            // A puck collision without one on the player leaves the player unmoved this frame.
            if ( puck.CollisionObject().CollisionOccured() )
            {
                if ( player.Entity().CollisionObject().CollisionOccured() )
                {
                    m_state = AiPlayerState.kAiPositioning;
                    m_reactFrameCount = 0;
                }
            }
            else if (isInfront(puck.Pos(), m_zPlane, out dist))
            {
                if (isMovingTowards(puck.Pos(), puck.Vel(), m_zPlane))
                {
                    // On this player's half the strike target below replaces this value; on the
                    // far half the player does not move this frame.
                    m_desiredPos = m_predictPos;
                }
                else if ( isInfront(puck.Pos(), m_zPlaneCenter, out dist))
                {
                    m_state = AiPlayerState.kAiPositioning;
                    m_reactFrameCount = 0;
                }

                Vector3 diff = puck.Pos() - player.Entity().Pos();
				
                if (firstHalfField)
                {
                    Vector3 norm = diff.Normalize();
                    float minVal = kMinStrike[AppMain.Game().DifficultyLevel];
                    float maxVal = kMaxStrike[AppMain.Game().DifficultyLevel];
                    float randVal = ms_random.Next() / (float)Int32.MaxValue;
                    // The target distance is uniform between the difficulty's bounds: on the
                    // easiest level it is 2 + 8r, so r = 0.5 puts the target 6 units from the
                    // player toward the puck centre.
                    float curVal = minVal + (maxVal-minVal) * randVal;
                    Vector3 clearPos = norm * curVal;

                    m_desiredPos = player.Entity().Pos() + clearPos;
                    MoveToDesiredPos(ref player, m_desiredPos);
                }
            }
            else
            {
                if (firstHalfField)
                {
                    // With the puck behind the player, it aims at the puck's face toward this
                    // player's end (+Z for player 0, -Z for player 1), so the hit drives the puck
                    // toward the centre.
                    Vector3 puckFace;
                    CollisionSphere sphere = (CollisionSphere)puck.CollisionObject();
                    if (player.Id() == 1)
                        puckFace = puck.Pos() - new Vector3(0.0f, 0.0f, sphere.Radius());
                    else
                        puckFace = puck.Pos() + new Vector3(0.0f, 0.0f, sphere.Radius());

                    Vector3 diff = puckFace - player.Entity().Pos();
                    Vector3 norm = diff.Normalize();
                    float minVal = kMinStrike[AppMain.Game().DifficultyLevel];
                    float maxVal = kMaxStrike[AppMain.Game().DifficultyLevel];
                    float randVal = ms_random.Next() / (float)Int32.MaxValue;
                    float curVal = minVal + (maxVal-minVal) * randVal;
                    Vector3 clearPos = norm * curVal;

                    m_desiredPos = player.Entity().Pos() + clearPos;
                    MoveToDesiredPos(ref player, m_desiredPos);
                }
                else
                {
                    m_state = AiPlayerState.kAiPositioning;
                    m_reactFrameCount = 0;
                }
            }
        }

        /// <summary>
        /// Spring-damper step with mass 2: a = (k(target - pos) - 20v) / 2, then velocity is
        /// updated before position. Example: k = 70, target 1 unit ahead, v = 0, time step 1/60: a
        /// = 35, v becomes about 0.583 and the player moves about 0.0097. Returns the distance left
        /// after the step.
        /// </summary>
        float MoveToDesiredPos(ref Player player, Vector3 desiredPos)
        {
            float springStrength = springStrengthArray[AppMain.Game().DifficultyLevel];

            Vector3 accDir = desiredPos - player.Entity().Pos();
            Vector3 force = accDir * springStrength;
            Vector3 dampForce = player.Entity().Vel() * 20.0f;

            Vector3 totForce = force - dampForce;
            Vector3 acc = totForce * (1.0f / 2.0f);

            Vector3 dV = acc * Game.TimeDelta();
            player.Entity().SetVel(player.Entity().Vel() + dV);

            Vector3 dVelVec = player.Entity().Vel() * Game.TimeDelta();
            player.Entity().SetPos(player.Entity().Pos() + dVelVec, true);
            // Pinning Y to 0 keeps the player on the table plane whatever the spring did.
            player.Entity().ForceY(0.0f);

            return (desiredPos-player.Entity().Pos()).Length();
        }
    }
}
