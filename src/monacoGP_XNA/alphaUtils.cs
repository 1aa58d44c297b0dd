/*
 * Counts how many times one string occurs inside another by repeated IndexOf searches, each
 * resuming one character past the last match.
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
    class alphaUtils
    {
        public static int countChar(string inFindChar, string inLookWithinMe)
        {
            int intStart = 0;
            int intCount = 0;
            while((intStart = inLookWithinMe.IndexOf(inFindChar, intStart)) != -1)
            {
                // Stepping one character rather than the match length counts overlapping matches,
                // so "aa" in "aaa" gives 2.
                intCount++; intStart++;
            }

            return intCount;
        }
    }
}
