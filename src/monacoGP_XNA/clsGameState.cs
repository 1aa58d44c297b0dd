/*
 * Keeps one player's running state: score and high score, a pass counter, a countdown clock and
 * the branching route through six tile sets numbered 0 to 5. The route is three slots, one per
 * branch depth, where -99 marks a depth not yet reached. A caller picks the next level with
 * getNextLevelID from the route and the player's X position, stores it with setLevelID, then calls
 * setPath. setPath records that level in the route and swaps in the matching tiles and camera
 * loop. resetPathTakenSESH snapshots the route into a second array, which getPropPathTAKEN(true)
 * returns.
 */
using System;
using Microsoft.Xna.Framework;

namespace monacoGP_XNA
{
    public class clsGameState
    {
        private int mintPropScore;
        private int mintPropHighScore;
        /// <summary>
        /// Only changed by incrementPLY_PassCount and resetScore; nothing here reads it apart from
        /// its getter.
        /// </summary>
        private int mintPropPLY_PASSCNT;
        private int mintPropGameTimeSESH;
        /// <summary>
        /// Starting value of the countdown; updateGameTime subtracts elapsed seconds from this,
        /// never from the current remaining time.
        /// </summary>
        private int mintPropGameTimeSTOCK;
        private int mintPropLevel;
        /// <summary>
        /// Slot 0 holds level 0, slot 1 holds level 1 or 2, slot 2 holds level 3, 4 or 5.
        /// </summary>
        private int[] mintPropPathTaken = new int[3];  //-99 == NOT TAKEN
        /// <summary>
        /// Holds whatever the route was at the last resetPathTakenSESH call, so it can differ from
        /// the live route.
        /// </summary>
        private int[] mintPropPathTakenSESH = new int[3];  //-99 == NOT TAKEN
        
        public clsGameState()
        {
            mintPropScore = 0;
            mintPropGameTimeSESH = 60; //60 secs per level/session
            mintPropGameTimeSTOCK = mintPropGameTimeSESH; 
            mintPropHighScore = 0;
            mintPropPLY_PASSCNT = 0;
            mintPropPathTaken[0] = -99;
            mintPropPathTaken[1] = -99;
            mintPropPathTaken[2] = -99;
            mintPropPathTakenSESH[0] = -99;
            mintPropPathTakenSESH[1] = -99;
            mintPropPathTakenSESH[2] = -99;
        }

        public void resetScore()
        {
            // Clears the score and pass count; the high score is left as it is.
            mintPropScore = 0;
            mintPropPLY_PASSCNT = 0;
            mintPropGameTimeSESH = mintPropScore;
        }

        public void resetPathTaken()
        {
            mintPropPathTaken[0] = -99;
            mintPropPathTaken[1] = -99;
            mintPropPathTaken[2] = -99;
        }
        /// <summary>
        /// Copies values, not the array, so later route changes don't alter this snapshot.
        /// </summary>
        public void resetPathTakenSESH()
        {
            mintPropPathTakenSESH[0] = mintPropPathTaken[0];
            mintPropPathTakenSESH[1] = mintPropPathTaken[1];
            mintPropPathTakenSESH[2] = mintPropPathTaken[2];
        }

        public int getGameTime()
        {
            return mintPropGameTimeSESH;
        }
        public int getGameTimeSTOCK()
        {
            return mintPropGameTimeSTOCK;
        }
        public void setGameTimeSTOCK(int inGT)
        {
            mintPropGameTimeSTOCK = inGT;
        }
        public void setGameTime(int inGametime)
        {
            mintPropGameTimeSESH = inGametime;
        }

        /// <summary>
        /// Integer division drops the fraction: if get_ticks returns 12500 and the stock is 60, the
        /// difference is 12 and the time left becomes 48.
        /// </summary>
        public void updateGameTime(GameTime inGT, clsTimer inStopWatch)
        {
            int lintTimeDifference;
            int lintNew;
            lintTimeDifference = inStopWatch.get_ticks(inGT) / 1000;
            lintNew = getGameTimeSTOCK() - lintTimeDifference;
            setGameTime(lintNew);
        }

        public int getScore()
        {
            return mintPropScore;
        }
        /// <summary>
        /// Despite the name, this adds or subtracts rather than replacing the score.
        /// </summary>
        public void setScore(int inScore)
        {
            // Positive values are added in full; zero and negative values fall through to the
            // penalty branch.
            if (inScore > 0)
            {
                mintPropScore = mintPropScore + inScore;
            }// minus points e.g.crash
            else
            {
                // Penalties are ignored below 100 points, so a score of 80 stays 80. Above that
                // the full magnitude is taken off, and the result can drop below 100.
                if (mintPropScore >= 100)
                {
                    // If the player holds the high score, the high score follows the score down.
                    // With both at 150, setScore(-50) leaves both at 100.
                    if (mintPropScore == mintPropHighScore)
                    {
                        mintPropScore = mintPropScore - System.Math.Abs(inScore);
                        mintPropHighScore = mintPropScore;
                    }
                    else
                    {
                        mintPropScore = mintPropScore - System.Math.Abs(inScore);
                    }
                }
            }
        }
        public int getPLY_PassCount()
        {
            return mintPropPLY_PASSCNT;
        }
        public void incrementPLY_PassCount()
        {
            mintPropPLY_PASSCNT = mintPropPLY_PASSCNT + 1;
        }

        public int getHighScore()
        {
            return mintPropHighScore;
        }

        public void updateHighScore()
        {
            // Uses >=, so an equal score also rewrites the high score, with no visible change.
            if (getScore() >= getHighScore())
            {
                mintPropHighScore = mintPropScore;
            }
        }
        public void updateHighScore(int inHighScore)
        {
            mintPropHighScore = inHighScore;
        }
        /// <summary>
        /// Each level ID goes into the slot for its branch depth. Values outside 0 to 5 change
        /// nothing.
        /// </summary>
        private void setPropPathTAKEN(int inVal)
        {
            if (inVal == 0)
            {
                mintPropPathTaken[0] = inVal;
            }
            if (inVal == 1 || inVal == 2)
            {
                mintPropPathTaken[1] = inVal;
            }
            if (inVal == 3 || inVal == 4 || inVal == 5)
            {
                mintPropPathTaken[2] = inVal;
            }
        }
        /// <summary>
        /// Returns the live array itself, so any writes by the caller change this object's state.
        /// </summary>
        public int[] getPropPathTAKEN(bool inGetSESH)
        {
            if (inGetSESH)
            {
                return mintPropPathTakenSESH;
            }
            else
            {
                return mintPropPathTaken;
            }
        }
        public int getLevelID()
        {
            return mintPropLevel;
        }

        /// <summary>
        /// Gives a label for the two stages ahead at the next fork. It returns an empty string once
        /// slot 2 is filled or when slot 0 is still -99.
        /// </summary>
        public string getStagesByPath()
        {
            string lstr1;
            lstr1 = "";
            if (mintPropPathTaken[2] == -99)
            {
                if (mintPropPathTaken[1] == 1)
                {
                    lstr1 = "STAGE D                 STAGE E";
                }
                else
                {
                    if (mintPropPathTaken[1] == 2)
                    {
                        lstr1 = "STAGE E                 STAGE F";
                    }
                    else
                    {
                        if (mintPropPathTaken[0] == 0)
                        {
                            lstr1 = "STAGE B                 STAGE C";
                        }
                    }
                }
            }
            return lstr1;
        }
        public void setLevelID(int inLevelID)
        {
               mintPropLevel = inLevelID;
        }
        /// <summary>
        /// The route picks which fork the player is at; X above 140 takes the right-hand option.
        /// With route {0, 1, -99}, X 200 gives 4 and X 100 gives 3. Slot 1 holding 2 gives 5 or 4.
        /// Level 4 can be reached from both level 1 and level 2.
        /// </summary>
        public int getNextLevelID(int inPlayerXCoord)
        {
            int lintNewLevel;
            lintNewLevel = 0;
            if (mintPropPathTaken[0] == -99)
            {  lintNewLevel = 0;
            }
            else
            {
                if (mintPropPathTaken[1] == -99)
                {
                    if (inPlayerXCoord > 140)
                    {
                        lintNewLevel = 2;
                    }
                    else
                    {
                        lintNewLevel = 1;
                    }
                }
                else
                {
                    // Once slot 2 is filled, no branch matches and the result stays 0.
                    if (mintPropPathTaken[2] == -99)
                    {
                        if (mintPropPathTaken[1] == 1)
                        {
                            if (inPlayerXCoord > 140)
                            {
                                lintNewLevel = 4;
                            }
                            else
                            {
                                lintNewLevel = 3;
                            }
                        }
                        else
                        {
                            if (inPlayerXCoord > 140)
                            {
                                lintNewLevel = 5;
                            }
                            else
                            {
                                lintNewLevel = 4;
                            }
                        }
                    }
                }
            }
            return lintNewLevel;
        }

        /// <summary>
        /// ref makes the caller's tile variable point at the new set. The camera's loop reset and
        /// the stored level both use the same ID.
        /// </summary>
        private void setNewArea(ref clsTile[] inCurrentTiles, clsTile[] inSetToMe, ref clsCamera inCam, int inLevel)
        {
            inCurrentTiles = inSetToMe;
            inCam.setLoopResetTo(inLevel);
            mintPropLevel = inLevel;
        }
        /// <summary>
        /// Acts on the level already stored by setLevelID, so that call must come first. A level
        /// outside 0 to 5 matches no case and leaves the route, tiles and camera unchanged.
        /// </summary>
        public void setPath(int inPlyX, ref clsTile[] inCurrentTiles, clsTile[] inT00, clsTile[] inT01, clsTile[] inT02, clsTile[] inT03, clsTile[] inT04, clsTile[] inT05, ref clsCamera inCam)
        {
            //Ugly, but data is loaded at anytime during game regardless of where we are
            switch (getLevelID())
            {
                case 0:
                    setPropPathTAKEN(0);
                    setNewArea(ref inCurrentTiles, inT00,ref inCam,getLevelID());
                    break;
                case 1:
                    setPropPathTAKEN(1);
                    setNewArea(ref inCurrentTiles, inT01, ref inCam, getLevelID());
                    break;
                case 2:
                    setPropPathTAKEN(2);
                    setNewArea(ref inCurrentTiles, inT02, ref inCam, getLevelID());
                    break;
                case 3:
                    setPropPathTAKEN(3);
                    setNewArea(ref inCurrentTiles, inT03, ref inCam, getLevelID());
                    break;
                case 4:
                    setPropPathTAKEN(4);
                    setNewArea(ref inCurrentTiles, inT04, ref inCam, getLevelID());
                    break;
                case 5:
                    setPropPathTAKEN(5);
                    setNewArea(ref inCurrentTiles, inT05, ref inCam, getLevelID());
                    break;
            }

        }

  }

}
