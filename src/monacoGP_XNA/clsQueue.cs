using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace monacoGP_XNA
{
    /// <summary>
    /// Each instance is one slot of a request queue held as an array. An empty slot holds -1 for
    /// both pointer and ID.
    /// </summary>
    public class clsQueue
    {
        private int intPropTileArrPtr;
        private int intPropTileID;
        private bool blnPropActioned;
        private bool blnPropUsed;

        public clsQueue()
        {
            this.intPropTileArrPtr = -1;
            this.intPropTileID = -1;
            this.blnPropActioned = false;
            this.blnPropUsed = false;
        }

        /// <summary>
        /// Fills this slot only if it is unused and no slot in inQueue holds the same pointer and
        /// ID pair. Otherwise it does nothing. An empty array skips the check. A null element
        /// throws.
        /// </summary>
        public void enterRequest(int inTileArrPtr, int inTileID, clsQueue[] inQueue)
        {
            bool blnContinueAdd = true;
            //if already used return - cant add!
            if (this.blnPropUsed)
            { blnContinueAdd = false; }
            //if still add, lets make sure this request
            //doesnt already exist in queue
            //any exact item that exists in the queue,
            //it'll return false.
            if (blnContinueAdd)
            {
                // GetUpperBound(0) is Length - 1, so every slot is checked, this one included.
                for (int i = 0; i <= inQueue.GetUpperBound(0); i++)
                {
                    if (inQueue[i].isExists(inTileArrPtr, inTileID))
                    {
                        blnContinueAdd = false;
                        break;
                    }
                }
            }
            //now lets add to queue item if the conditions above are fine
            if (blnContinueAdd)
            {
                this.intPropTileArrPtr = inTileArrPtr;
                this.intPropTileID = inTileID;
                // The actioned flag is left as it was; only resetOnGameOver clears it with used.
                this.blnPropUsed = true;
            }
        }

        /// <summary>
        /// This is the only way to free a slot; it restores the constructor state.
        /// </summary>
        public void resetOnGameOver()
        {
            this.intPropTileArrPtr = -1;
            this.intPropTileID = -1;
            this.blnPropActioned = false;
            this.blnPropUsed = false;
        }

        /// <summary>
        /// funct isExists(int,int)
        /// =============
        /// if calls attributes ID+arrPtr match then
        /// calller exists within queue.
        /// return true if exists; else return false
        /// </summary>
        /// <param name="inTileArrPtr"></param>
        /// <param name="inTileID"></param>
        /// <returns></returns>
        public bool isExists(int inTileArrPtr, int inTileID)
        {
            // An empty slot holds -1 and -1, so a request for that pair matches it and is refused.
            bool blnIsExists = false;
            if (inTileArrPtr == this.intPropTileArrPtr
             && inTileID == this.intPropTileID)
            {
                blnIsExists = true;
            }

            return blnIsExists;
        }

        public bool isUsed()
        {
            return this.blnPropUsed;
        }

        public bool isActioned()
        {
            return this.blnPropActioned;
        }

        public void setActioned(bool inActioned)
        {
            this.blnPropActioned = inActioned;
        }

        public int getTileID()
        {
            return this.intPropTileID;
        }
    }
}
