/*
 * Integer tile type codes for clsTile, each named with its own value. The values are not
 * contiguous: road, tunnel, ice, water and bridge pieces lie between 2 and 19, while 95 to 99 mark
 * the flag end, fork warning, time grant, open and close. Every value is unique.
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
    public struct structTileTypes
    {
        public const int cnstInt2Road = 2;
        public const int cnstInt11Tunnel = 11;
        public const int cnstInt18TunnelRoad = 18;
        public const int cnstInt10TunnelWall = 10;
        public const int cnstInt12Ice = 12;
        public const int cnstInt19CheqFlag = 19;
        public const int cnstInt95CheqFlagEnd = 95;
        public const int cnstInt96WarnStageFork = 96;
        public const int cnstInt97GrantTime = 97;
        public const int cnstInt98Open = 98;
        public const int cnstInt99Close = 99;
        public const int cnstInt13Water = 13;
        public const int cnstInt14WaterBridgeRailRight = 14;
        public const int cnstInt15WaterBridgeRailLeft = 15;
        public const int cnstInt16WaterBridgeRailSupportLeft = 16;
        public const int cnstInt17WaterBridgeRailSupportRight = 17;
    }
}
