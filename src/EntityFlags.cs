/*
 * Defines entity bit flags; dontDraw is bit 0, value 1, so flags can be combined with bitwise OR.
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
    public enum EntityFlags
    {
        dontDraw = 1<<0,
    }
}
