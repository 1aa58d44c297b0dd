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

        private int mintPropColRGB;

        public int getColRGB() { return mintPropColRGB; }
        public void setColRGB(int inCol) { mintPropColRGB = inCol; }

        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY)
        {
            clsSprite localSprite = new clsSprite();
            localSprite = inSprite;
            localSprite.position = new Vector2(inSpriteX, inSpriteY);
            localSprite.Draw(inSB);
            localSprite = null;
        }

        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY, bool inTint)
        {
            clsSprite localSprite = new clsSprite();
            localSprite = inSprite;
            localSprite.position = new Vector2(inSpriteX, inSpriteY);
            localSprite.Draw(inSB, inTint);
            localSprite = null;
        }

        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY, bool inTint, int inTintAmount)
        {
            clsSprite localSprite = new clsSprite();
            localSprite = inSprite;
            localSprite.position = new Vector2(inSpriteX, inSpriteY);
            localSprite.Draw(inSB, inTint, inTintAmount);
            localSprite = null;
        }

        public void drawSpriteByCopy(clsSprite inSprite, SpriteBatch inSB,
            int inSpriteX, int inSpriteY,
            bool inTint, int inR, int inG, int inB, int inA)
        {
            clsSprite localSprite = new clsSprite();
            localSprite = inSprite;
            localSprite.position = new Vector2(inSpriteX, inSpriteY);
            localSprite.Draw(inSB, inTint, inR, inG, inB, inA);
            localSprite = null;
        }


    }
}
