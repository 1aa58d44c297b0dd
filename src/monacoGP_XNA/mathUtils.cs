/*
 * Instance helper that reports whether an integer is even.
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
    public class mathUtils
    {
        public bool isEvenNum(int inNum)
        {
            bool blnReturn;
            // The remainder takes the dividend's sign, so -3 % 2 is -1, not 0; negative odd
            // numbers still give false, and -4 gives true.
            if (inNum % 2 == 0)
            { blnReturn = true; }
            else
            { blnReturn = false; }
            return blnReturn;
        }
    }
}
