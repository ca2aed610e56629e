/*
 * Enumerates two entity states, kESStatic as 0 and kESDynamic as 1, with no other members.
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
    public enum EntityState
    {
        kESStatic = 0,
        kESDynamic,
    }
}
