/*
 * Enumerates interface string identifiers numbered consecutively from 0, so ID_1PLAYER is 0 and
 * ID_PLAY is 36. Inserting or reordering members shifts every later value, which matters to
 * anything that stores or indexes by these numbers.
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
    public enum UIStringID
    {
        ID_1PLAYER = 0,
        ID_2PLAYER,
        ID_OPTIONS,
        ID_OPTIONSTITLE,
        ID_GAMETYPE,
        ID_GAMETYPEPOINTS,
        ID_GAMETYPETIMED,
        ID_BACKBUTTON,
        ID_PLAYBUTTON,
        ID_CREDITS,
        ID_CREDITSTITLE,
        ID_EASY,
        ID_MEDIUM,
        ID_HARD,
        ID_VOLUME,
        ID_PADDLEOFFSET,
        ID_VIEWTYPE,
        ID_DIFFICULTY,
        ID_GOAL,
        ID_P1WINS,
        ID_P2WINS,
        ID_DRAW,
        ID_HALLOFFAME,
        ID_CONTINUE,
        ID_HIGHSCORES,
        /// <summary>
        /// The five credit lines take consecutive values 25 through 29.
        /// </summary>
        ID_CREDITS1,
        ID_CREDITS2,
        ID_CREDITS3,
        ID_CREDITS4,
        ID_CREDITS5,
        ID_MINUTES,
        ID_PVP,
        ID_NAMEENTRY1,
        ID_NAMEENTRY2,
        ID_NAMEENTRY3,
        ID_SCORE,
        ID_PLAY,
    }
}
