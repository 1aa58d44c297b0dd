/*
 * Holds one map tile's position and type code as plain mutable ints. They are set at construction
 * and can be changed later through the setters. Type codes such as those in structTileTypes are
 * stored without any check, so any int is accepted.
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
    public class clsTile
    {
        /// <summary>
        /// One constant serves as both width and height, so a tile is 40 by 40.
        /// </summary>
        public const int gcnstIntTileWidthHeight = 40;
        private int intPropX;
        private int intPropY;
        private int intPropType;

        /// <summary>
        /// Stores the arguments unchanged, with no range or type validation.
        /// </summary>
        public clsTile(int inX, int inY, int inType)
        {
            this.intPropX = inX;
            this.intPropY = inY;
            this.intPropType = inType;
        } //constructor

        ~clsTile()
        {
        } //destructor

        public void setPropX(int inX)
        {
            this.intPropX = inX;
        }

        public int getPropX()
        {
            return this.intPropX;
        }

        public void setPropY(int inY)
        {
            this.intPropY = inY;
        }

        public int getPropY()
        {
            return this.intPropY;
        }

        public int getType()
        {
            return this.intPropType;
        }

        public void setType(int inType)
        {
            this.intPropType = inType;
        }

        public void setImage()
        {
        }

        /// <summary>
        /// funct show(int,int)
        /// ===============
        /// tile is always shown; returns true.
        /// </summary>
        /// <param name="inCameraX"></param>
        /// <param name="inCameraY"></param>
        /// <returns></returns>
        private bool show(int inCameraX, int inCameraY)
        {
            // The camera arguments are ignored, so the result is true for any camera position.
            bool blnTileShow = true;
            return blnTileShow;
        }
    }
}
