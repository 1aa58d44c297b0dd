/*
 * Saves and loads one highScoreData record as XML in a file inside the monacoGP_XNA container of a
 * storage device the player picks through the Guide. connectData must be called repeatedly, as
 * from Update, until the asynchronous device selector has been opened. Its callback GetDevice
 * records the device and whether it is connected. After that, loadHighScore and saveHighScore
 * share the chosen file name and device, and both return defaults or false when no device is
 * connected. A read that fails writes a fresh default record to the file.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
// this is the XNA high score saving storage class

namespace monacoGP_XNA
{
    /// <summary>
    /// Serialized as a whole by XmlSerializer, so its public fields form the XML layout of the
    /// saved file.
    /// </summary>
    [Serializable]
    public struct highScoreData
    {
        public int mintBestScore;
        public string mstrInitials;
        public string mstrDteTmeTS;
        public bool mblnUsed;
        public bool mblnExists;


        public highScoreData(int inScore, string inITLS, string indteTmeTS, bool inBlnUsed, bool inBlnExists)
        {
           
            mintBestScore = inScore;
            mstrInitials = inITLS;
            mstrDteTmeTS = indteTmeTS;
            mblnUsed = inBlnUsed;
            mblnExists = inBlnExists;
       }

        /// <summary>
        /// Stamps the current local time rather than clearing the timestamp.
        /// </summary>
        public void resetHighScoreData()
        {
            mintBestScore = 0;
            mstrInitials = "";
            mstrDteTmeTS = DateTime.Now.ToString();
            mblnUsed = false;
            mblnExists = false;
        }

    }



    class clsStorage
    {
        private bool mblnIsConnectedSD;

        private string mstrFN;



        /// <summary>
        /// Seconds gathered by connectData since the last half-second step; it only advances while
        /// the Guide is hidden.
        /// </summary>
        private double mdblCounterCONN;
        private bool mblnAttemptedCONN;

        private IAsyncResult mIASR_Result;
        private StorageDevice mSD_Device;
        private StorageContainer container;
        private FileStream fsStream;





        public bool isAttempted()
        {
            return mblnAttemptedCONN;
        }

        public void connectData(string inFN, GameTime inGT)
        {
            try
            {
                if (Guide.IsVisible == false)
                {
                    mdblCounterCONN += inGT.ElapsedGameTime.TotalSeconds;
                    // At 60 frames per second about 30 calls pass before this branch runs, and the
                    // file name is refreshed on every such step, not just the first.
                    if (mdblCounterCONN >= 0.5)
                    {
                        mstrFN = inFN;
                        // The selector is opened at most once, because the flag set just below
                        // stays true and nothing in this class clears it, even when the attempt
                        // fails.
                        if (!mblnAttemptedCONN)
                        {
                            mIASR_Result = Guide.BeginShowStorageDeviceSelector(new AsyncCallback(GetDevice), null);
                        }
                        mdblCounterCONN = 0.0;
                        mblnAttemptedCONN = true;
                    }

                }
            }
            catch(Exception e)
            {
                mblnIsConnectedSD = false;
                mstrFN = "";
                mdblCounterCONN = 0.0;
            }
            
                    
        }



        /// <summary>
        /// Callback for the selector; a disconnected device also clears the file name, so later
        /// loads and saves find no connection.
        /// </summary>
        void GetDevice(IAsyncResult result)
        {
            mIASR_Result = result;
            
            mSD_Device = Guide.EndShowStorageDeviceSelector(result);
            try
            {
                if (mSD_Device.IsConnected == true)
                {
                    mblnIsConnectedSD = true;
                   
                }
                else
                {
                    mblnIsConnectedSD = false;
                    mstrFN = "";
                }
            }
            catch (Exception e)
            {
                mblnIsConnectedSD = false;
                mstrFN = "";
            }
        }

        public bool isConnected()
        {
            return mblnIsConnectedSD;
        }

        public bool saveHighScore(highScoreData inData)
        {
            return saveHighScoreINTERNAL(inData);
        } 
        
        public highScoreData loadHighScore()
        {
            return loadHighScoreINTERNAL();
        }

        private highScoreData loadHighScoreINTERNAL()
        {
            highScoreData stcRetValue = new highScoreData();

            string fullPathName = "";

            bool blnRetVal = true;
            if (isConnected() == false)
            {
                blnRetVal = false;
            }

            if (blnRetVal)
            {
                try
                {
                    container = mSD_Device.OpenContainer("monacoGP_XNA");
                    fullPathName = Path.Combine(container.Path, mstrFN);


                    // OpenOrCreate makes an empty file when none exists, and deserializing that
                    // file throws, which sends control to the catch that writes a default record.
                    fsStream = File.Open(fullPathName, FileMode.OpenOrCreate, FileAccess.Read);


                    XmlSerializer serializer = new XmlSerializer(typeof(highScoreData));
                    stcRetValue = (highScoreData)serializer.Deserialize(fsStream);

                    fsStream.Close();
                    container.Dispose();



                }
                catch (Exception e)
                {
                    // reset the highScoreData file by name


                    fsStream?.Close();
                    container?.Dispose();

                    // The returned record is the reset default with both flags true, and the same
                    // values are written back so the next load can read a valid file.
                    stcRetValue.resetHighScoreData();
                    stcRetValue.mblnUsed = true;
                    stcRetValue.mblnExists = true;



                    saveHighScoreINTERNAL(stcRetValue);
                    blnRetVal = false;

                }
            }

            return stcRetValue;
        }

        /// <summary>
        /// The struct is passed by value, so the flags and timestamp set here change only this
        /// copy, never the caller's record.
        /// </summary>
        private bool saveHighScoreINTERNAL(highScoreData inData)
        {
            bool blnRetVal = true;

            inData.mblnUsed = true;
            inData.mblnExists = true;

            inData.mstrDteTmeTS = DateTime.Now.ToString();

          

            if (isConnected() == false)
            {
                blnRetVal = false;
            }
            else
            {
                blnRetVal = true;
            }

            if (blnRetVal == true)
            {
                try
                {
                    container = mSD_Device.OpenContainer("monacoGP_XNA");
                    string fullPathName = Path.Combine(container.Path, mstrFN);


                    // Create truncates any existing file, so each save replaces the previous
                    // record rather than adding to it.
                    fsStream = File.Open(fullPathName, FileMode.Create);



                    XmlSerializer serializer = new XmlSerializer(typeof(highScoreData));
                    serializer.Serialize(fsStream, inData);

                    fsStream.Close();
                    container.Dispose();

                }
                catch (Exception e)
                {
                    fsStream?.Close();
                    container?.Dispose();
                    // Any failure opening the container, creating the file or serializing reports
                    // false to the caller.
                    blnRetVal = false;

                }
                
            }
            return blnRetVal;
        }
    }
}
