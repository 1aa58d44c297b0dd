/*
 * Integer codes 0 to 7 for the game's overall states, from init and menu through playing, pausing
 * and the fades. All values are distinct, so one int holds exactly one state. clsConfig aliases
 * init, playing and game over.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace monacoGP_XNA
{
    public struct structGameState
    {
        public const int cnstIntInit = 0;
        public const int cnstIntGameOver = 1;
        public const int cnstIntMenu = 2;
        public const int cnstIntPlaying = 3;
        public const int cnstIntFadeWhite = 4;
        public const int cnstIntFadeBlack = 5;
        public const int cnstIntFadeWhiteEXIT = 6;
        public const int cnstIntPaused = 7;
    }
}
