/*
 * Integer codes 0 to 3 for the driving, skidding, crashing and ice vehicle states. clsConfig
 * aliases each one, so changing a value here also changes those aliases.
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
    public struct structEntityTypeVehicleStates
    {
        public const int cnstIntDriving = 0;
        public const int cnstIntSkidding = 1;
        public const int cnstIntCrashing = 2;
        public const int cnstIntIce = 3;
    }
}
