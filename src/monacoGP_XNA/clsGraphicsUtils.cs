/*
 * Draws a clsSprite at given integer screen coordinates by writing its public position and then
 * calling the matching clsSprite.Draw overload, passing tint settings straight through.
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
    public class clsGraphicsUtils
    {

        /// <summary>
        /// Only stored and returned through its accessors; the drawing methods here do not read it.
        /// </summary>
        private int mintPropColRGB;

        public int getColRGB() { return mintPropColRGB; }
        public void setColRGB(int inCol) { mintPropColRGB = inCol; }

        /// <summary>
        /// The sprite keeps the new position after the call, so later draws of the same sprite
        /// without a position start from here.
        /// </summary>
        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY)
        {
            inSprite.position = new Vector2(inSpriteX, inSpriteY);
            inSprite.Draw(inSB);
        }

        /// <summary>
        /// Passing inTint as false makes clsSprite draw nothing at all.
        /// </summary>
        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY, bool inTint)
        {
            inSprite.position = new Vector2(inSpriteX, inSpriteY);
            inSprite.Draw(inSB, inTint);
        }

        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY, bool inTint, int inTintAmount)
        {
            inSprite.position = new Vector2(inSpriteX, inSpriteY);
            inSprite.Draw(inSB, inTint, inTintAmount);
        }

        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY,
            bool inTint, int inR, int inG, int inB, int inA)
        {
            inSprite.position = new Vector2(inSpriteX, inSpriteY);
            inSprite.Draw(inSB, inTint, inR, inG, inB, inA);
        }


    }
}
