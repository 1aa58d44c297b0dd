/*
 * Wraps one texture and a world position and draws it through a SpriteBatch. It draws either
 * untinted in white or, when a tint flag is set, with a fixed or caller-supplied colour.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace monacoGP_XNA
{
    public class clsSprite
    {
        #region Data
        /// <summary>
        /// Texture used to represent this sprite
        /// </summary>
        private Texture2D mSpriteTexture;
        /// <summary>
        /// World space position of this sprite
        /// </summary>
        public Vector2 position = new Vector2(0, 0);
        #endregion
        #region Methods
        /// <summary>
        /// Must run before any Draw overload, since every overload passes this texture to
        /// SpriteBatch.Draw.
        /// </summary>
        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            mSpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
        }
       
        public void Draw(SpriteBatch theSpriteBatch)
        {
            theSpriteBatch.Draw(mSpriteTexture, position, Color.White);
        }

        /// <summary>
        /// With inTint false this overload and the other tinted overloads draw nothing; true uses
        /// grey 100,100,100 with alpha 2.
        /// </summary>
        public void Draw(SpriteBatch theSpriteBatch, bool inTint)
        {
            if (inTint == true)
            {
                Color col1 = new Color(100, 100, 100, 2);
                theSpriteBatch.Draw(mSpriteTexture, position, col1);
                
            }
        }

        public void Draw(SpriteBatch theSpriteBatch, bool inTint, int inTintAmount)
        {
            if (inTint == true)
            {
                // inTintAmount becomes only the alpha channel; the XNA Color integer constructor
                // clamps each channel to 0 to 255.
                Color col1 = new Color(100, 100, 100, inTintAmount);
                theSpriteBatch.Draw(mSpriteTexture, position, col1);
            }
        }

        public void Draw(SpriteBatch theSpriteBatch, bool inTint, int inR, int inG, int inB, int inA)
        {
            if (inTint == true)
            {
                // All four channels come from the caller and are clamped to 0 to 255 in the same
                // way.
                Color col1 = new Color(inR, inG, inB, inA);

                theSpriteBatch.Draw(mSpriteTexture, position, col1);
            }
        }

        #endregion
    }
}
