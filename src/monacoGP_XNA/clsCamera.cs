/*
 * Holds a 2D camera's X and Y offsets plus a vertical wrap value that the Y offset falls back to
 * whenever it goes below zero. The constructor stores six candidate wrap values, one per level
 * from 0 to 5. setLoopResetTo picks one of them and moves the Y offset onto it at once. A separate
 * displacement value is only stored and returned for callers.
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
    #region clsCamera

    public class clsCamera // this is to be the camera class which is used by the player and enemies to locate the sprites within the 2d world
    {
        /// <summary>
        /// Stored and returned by its getter and setter only; nothing else in this class reads it.
        /// </summary>
        private int mintYCamDisplaced;

        private int intPropXOffSet;
        private int intPropYOffSet;
        /// <summary>
        /// Active wrap value used by setYOffSet; it starts as the level 0 value and changes only
        /// through setLoopResetTo.
        /// </summary>
        private int intPropYLoopResetTo;
        private int intPropYLoopResetTo00;
        private int intPropYLoopResetTo01;
        private int intPropYLoopResetTo02;
        private int intPropYLoopResetTo03;
        private int intPropYLoopResetTo04;
        private int intPropYLoopResetTo05;
        private int intPropWindowWidth;
        private int intPropWindowHeight;

        /// <summary>
        /// The third argument serves both as the starting wrap value and as level 0's entry, while
        /// the last five arguments fill levels 1 to 5.
        /// </summary>
        public clsCamera(int inXOffset, int inYOffSet, int inYLoopResetTo, int inWindowWidth, int inWindowHeight,
            int inYLoopResetTo01, int inYLoopResetTo02, int inYLoopResetTo03, int inYLoopResetTo04,int inYLoopResetTo05)
        {
            intPropXOffSet = inXOffset;
            intPropYOffSet = inYOffSet;
            intPropYLoopResetTo = inYLoopResetTo;
           
            
            intPropYLoopResetTo00 = inYLoopResetTo;
            intPropYLoopResetTo01 = inYLoopResetTo01;
            intPropYLoopResetTo02 = inYLoopResetTo02;
            intPropYLoopResetTo03 = inYLoopResetTo03;
            intPropYLoopResetTo04 = inYLoopResetTo04;
            intPropYLoopResetTo05 = inYLoopResetTo05;
            
            intPropWindowWidth = inWindowWidth;
            intPropWindowHeight = inWindowHeight;
        }
     
        /// <summary>
        /// A level outside 0 to 5 matches no case, so the active wrap value stays as it was, yet
        /// the Y offset is still set to it.
        /// </summary>
        public void setLoopResetTo(int inLevel)
        {
            switch (inLevel)
            {
                case 0:
                    {
                        intPropYLoopResetTo = intPropYLoopResetTo00;
                        break;
                    }
                case 1:
                    {
                        intPropYLoopResetTo = intPropYLoopResetTo01;
                        break;
                    }
                case 2:
                    {
                        intPropYLoopResetTo = intPropYLoopResetTo02;
                        break;
                    }
                case 3:
                    {
                        intPropYLoopResetTo = intPropYLoopResetTo03;
                        break;
                    }
                case 4:
                    {
                        intPropYLoopResetTo = intPropYLoopResetTo04;
                        break;
                    }
                case 5:
                    {
                        intPropYLoopResetTo = intPropYLoopResetTo05;
                        break;
                    }
            }

            intPropYOffSet = intPropYLoopResetTo;
        }

        public int getYCamDisplaced() { return mintYCamDisplaced; }
        public void setYCamDisplaced(int inYDisplaced) { mintYCamDisplaced = inYDisplaced; }

        public int getXOffSet() { return intPropXOffSet;  }
        public int getYOffSet() { return intPropYOffSet; }
        public void setYOffSet(int inYOffSet)
        {
            intPropYOffSet = inYOffSet;
            // Only negative values wrap: with a wrap value of 500, setYOffSet(-3) leaves 500 while
            // setYOffSet(0) keeps 0.
            if(intPropYOffSet < 0)
            {
                intPropYOffSet = intPropYLoopResetTo;
            }
        }

     }
    #endregion
}
