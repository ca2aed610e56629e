/*
 * Stores the contacts found in one update and provides swept tests for a sphere moving from its
 * previous to its current position, against a plane or against another moving sphere, giving the
 * hit as a fraction of that move. Entity's pair checks push hits through AddContact; EntityMgr
 * clears the count with Reset, then reads the hits back through NumContacts and Contact.
 * Initialise must run first, because it allocates the contact array.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using ion;

namespace FlickHockey
{
	public class CollisionMgr
	{
        // used to compensate for floating point inaccuracy
        private const float epsilon = 0.001f;

        private static int ms_numContacts = 0;
        /// <summary>
        /// Capacity is 16, set by Initialise; AddContact never grows it, so a 17th contact before
        /// Reset throws IndexOutOfRangeException.
        /// </summary>
        private static Contact[] ms_contacts = null;
		
		private static bool		ms_bDebug = false;
		
		//
		public static void Initialise()
		{
            ms_numContacts = 0;
            ms_contacts = new Contact[16];
			ms_bDebug = false;
		}
		
		//
		public static void EnableDebug(bool state)
		{
			ms_bDebug = state;
		}
        
		public static void Reset()
        {
            // Only the count is cleared; stale entries are overwritten by later AddContact calls.
            ms_numContacts = 0;
			ms_bDebug = false;
        }
        
		public static void Update( float gameTime )
		{
		}
		
		//
		public static void AddContact( Contact contact )
        {
            ms_contacts[ms_numContacts++] = contact;
        }

        public static Contact Contact( int i )
        {
            return ms_contacts[i];
        }

        public static int NumContacts()
        {
            return ms_numContacts;
        }


        public static void ResolveAll()
        {
        }

		//
        public static bool SpherePlaneSweep( float radius, ref Vector3 posC0, ref Vector3 posC1, 
                                             ion.Plane plane, out Vector3 posCi, out float time )
        {
            float dist0 = plane.DistanceToPoint(ref posC0);
            float dist1 = plane.DistanceToPoint(ref posC1);

            // in penetration state
            if (FMath.Abs(dist0) +  epsilon < radius)
            {
                posCi = posC0;
                time = 0.0f;

                return false;
            }

            // Only a move that starts clear of the plane and ends within radius of it counts as a
            // hit.
            if (dist0 > radius && dist1 < radius )
            {
                // This is the fraction of the move at which the distance equals radius; e.g.
                // radius 1, dist0 3 and dist1 -1 give 2 / 4 = 0.5, so posCi is the midpoint of
                // posC0 and posC1.
                float percentage = FMath.Abs((dist0 - radius) / (FMath.Abs(dist0 - dist1)));
                time = percentage;
                
                Vector3 posCi0 = posC0 * (1.0f - percentage);
                Vector3 posCi1 = posC1 * percentage;

                posCi = posCi0 + posCi1;

                return true;
            }

            posCi = new Vector3(0.0f, 0.0f, 0.0f);
            time = -1.0f;
            return false;
        }

        //
		// Find the roots of a quadratic equation for at^ + bt + c = 0
        //   Returns the Real roots if they exist
		//
        private static bool QuadraticFormula(float a, float b, float c, out float root1, out float root2)
        {
            float q = b * b - 4 * a * c;
            
            if (q >= 0)
            {
                float sq = FMath.Sqrt(q);
                float twoA = 2.0f * a;

                // When 2a is not positive, both roots are -1 yet true is still returned, so
                // callers must treat negative times as no hit.
                if (twoA > 0.0f)
                {
                    float d = 1.0f / twoA;
                    root1 = (-b + sq) * d;
                    root2 = (-b - sq) * d;
                }
                else
                {
                    root1 = -1.0f;
                    root2 = -1.0f;
                }
                return true;
            }

            root1 = -1.0f;
            root2 = -1.0f;
            return false;
        }
        		
		// 
		public static bool SphereSphereSweep( float radiusA, ref Vector3 posA0, ref Vector3 posA1, 
                                              float radiusB, ref Vector3 posB0, ref Vector3 posB1,
		  										out float time0, out float time1 )
        {
            // relative representation of sphere movement
            Vector3 va = posA1 - posA0;
            Vector3 vb = posB1 - posB0;
            Vector3 relA0 = posB0 - posA0;
            Vector3 relA1 = vb - va;

            float radiusABSqr = (radiusA + radiusB) * (radiusA + radiusB);

            // These are the coefficients of |relA0 + t·relA1|² = (radiusA + radiusB)². E.g. A
            // still at the origin and B moving from (5,0,0) to (1,0,0), radii 1, give a 16, b -40
            // and c 21, so the roots are 0.75 and 1.75; at 0.75 B is at x 2, touching A.
            float a = Vector3.Dot(relA1, relA1);
            float b = 2 * Vector3.Dot(relA1, relA0);
            float cRootAB = radiusABSqr;
            float cRootA = Vector3.Dot(relA0, relA0);
            float c = cRootA - cRootAB;

            // it is colliding to start with; return first result time as 0
            if (cRootA <= cRootAB)
            {
                time0 = 0.0f;
                time1 = 0.0f;
                return true;
            }

            // With no relative motion, a, b and the discriminant are all 0, so both times come
            // back as -1 with true.
            if (QuadraticFormula(a, b, c, out time0, out time1))
            {
                if (time0 > time1)
                {
                    float swap = time0;
                    time0 = time1;
                    time1 = swap;
                }

                return true;
            }

            return false;
        }
		
        // returns true if intersects, and stores the point of intersection in q
        public static bool LineIntersectPlane( ref Vector3 a, ref Vector3 b, ion.Plane p,
											   out Vector3 q )
        {
            Vector3 ab = b - a;
            // Solves n·(a + t·ab) = D for t; only t below zero is rejected, so hits beyond b are
            // returned too.
            float t = (p.D - Vector3.Dot(p.Normal, a)) / Vector3.Dot(p.Normal, ab);

            if (t >= 0.0f)
            {
                q = a + t * ab;
                return true;
            }

            q = Vector3.Zero;
            return false;
        }
		
		//
        public static bool PointInTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            // With p moved to the origin, each cross product of two vertices is the normal of the
            // sub-triangle that p forms with that edge.
            a -= p;
            b -= p;
            c -= p;

            Vector3 ab = Vector3.Cross(b, c);
            Vector3 ca = Vector3.Cross(c, a);

            // p is inside when these normals agree in direction; a zero dot, as for p lying on an
            // edge, still counts as inside.
            if (Vector3.Dot(ab, ca) < 0.0f)
            {
                return false;
            }

            Vector3 bc = Vector3.Cross(a, b);

            if (Vector3.Dot(ab, bc) < 0.0f)
            {
                return false;
            }

            return true;
        }
		
		public static bool CheckCollisionSpherePlane(ref CollisionSphere sphere, ref CollisionPlane plane, float baseTime)
        {
            // parametric time 'time' of intersection
            float time = 0.0f;

            // results are returned via these values being changed per the reference passing
            Vector3 intersect;

            Vector3 posC0 = sphere.PrevPos();
            Vector3 posC1 = sphere.Pos();
            
            bool bCollided = SpherePlaneSweep(sphere.Radius(), ref posC0, ref posC1, plane.Plane(), out intersect, out time);

            // SetPos also shifts the old current position into the previous one.
            if (bCollided)
            {
                // The sphere is put where it touches the plane.
                sphere.SetPos( intersect );
            }
            
            return bCollided;
        }
	}
}
