/*
 * Holds two Vector3 points, p1 and p2; nothing here computes a direction, length or intersection
 * from them.
 */
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

using ion;
using ion.Core;

using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

using Sce.PlayStation.HighLevel.GameEngine2D;

namespace FlickHockey
{
    struct Ray
    {
        public Vector3 p1;
        public Vector3 p2;
    }
}
