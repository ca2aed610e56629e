/*
 * Enumerates six sound identifiers numbered consecutively from 0, kPaddleHit, through kBuzzer at
 * 5, in the declared order.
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
    public enum SoundId
    {
        kPaddleHit = 0,
        kGoal,
        kCushionHit,
        kCrowd,
        kClick,
        kBuzzer,
    }
}
