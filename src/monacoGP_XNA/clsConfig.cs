/*
 * Re-exposes the entity, vehicle-state and game-state constants under second names, and holds six
 * integer tuning values read from a text asset. All six fields are 0 until loadConfig or a setter
 * runs, so loadConfig should run before any getter is relied on. The asset is flattened into
 * comma-separated name=value entries. Each of the first six entries goes to its setter by
 * position, not by name. Each setter converts its argument to an int, and each getter returns the
 * stored field unchanged.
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
    public class clsConfig
    {
        //...vehicle states, entity types and game states by the names clsVehicle uses
        public const int cnstIntStateNormal = structEntityTypeVehicleStates.cnstIntDriving;
        public const int cnstIntStateSkid = structEntityTypeVehicleStates.cnstIntSkidding;
        public const int cnstIntStateCrashed = structEntityTypeVehicleStates.cnstIntCrashing;
        public const int cnstIntStateIce = structEntityTypeVehicleStates.cnstIntIce;
        public const int cnstIntWET_PLAYER = structEntityType.cnstIntPlayer;
        public const int cnstIntWET_NPC = structEntityType.cnstIntAI;
        public const int cnstIntStateLevelINIT = structGameState.cnstIntInit;
        public const int cnstIntStateLevelRUNNING = structGameState.cnstIntPlaying;
        /// <summary>
        /// Equal to structGameState.cnstIntGameOver (1), so comparing against either name gives the
        /// same result.
        /// </summary>
        public const int cnstIntStateLevelWINNER = structGameState.cnstIntGameOver;

        /// <summary>
        /// These fields are public, so code can also write them directly without going through the
        /// setters.
        /// </summary>
        public int mintProp_AIMaxAllowed;
        public int mintProp_AICheckStateRate;
        public int mintProp_AILookAheadYpx;
        public int mintProp_AISmoothSteer;
        public int mintProp_AIRandomSpeed;
        public int mintProp_PLYCrashSpeed;

        public void loadConfig(ContentManager cm)
        {
            string strFile = cm.Load<string>("config");
            // Spaces are removed first, then each newline becomes a space, so entries may sit on
            // separate lines; for example "a = 3,\nb = 5" becomes "a=3, b=5". The space left
            // before "b" ends up in the name part after the '=' split, so the value is unaffected.
            strFile = strFile.Replace(" ", "");
            strFile = strFile.Replace("\n", " ");
            strFile = strFile.Trim();
            // Fewer than six comma-separated entries throws an index error. Entries past the sixth
            // are ignored.
            string[] strLines = strFile.Split(',');
            // Only the text after the '=' is used and the name before it is never checked, so
            // swapping two lines in the file swaps their values. An entry without '=' throws an
            // index error.
            string[] strData = strLines[0].Split('=');
            setAIMaxAllowed(strData[1]);
            strData = strLines[1].Split('=');
            setAICheckStateRate(strData[1]);
            strData = strLines[2].Split('=');
            setAILookAheadYpx(strData[1]);
            strData = strLines[3].Split('=');
            setAISmoothSteer(strData[1]);
            strData = strLines[4].Split('=');
            setAIRandomSpeed(strData[1]);
            strData = strLines[5].Split('=');
            setPLYCrashSpeed(strData[1]);
        }

        /// <summary>
        /// Convert.ToInt32 parses a string such as "4" to 4, returns 0 for null and throws
        /// FormatException for non-numeric text; the same holds for every setter below.
        /// </summary>
        public void setAIMaxAllowed(object inVal)
        {
            mintProp_AIMaxAllowed = Convert.ToInt32(inVal);
        }

        public int getAIMaxAllowed()
        {
            return mintProp_AIMaxAllowed;
        }

        public void setAICheckStateRate(object inVal)
        {
            mintProp_AICheckStateRate = Convert.ToInt32(inVal);
        }

        public int getAICheckStateRate()
        {
            return mintProp_AICheckStateRate;
        }

        public void setAILookAheadYpx(object inVal)
        {
            mintProp_AILookAheadYpx = Convert.ToInt32(inVal);
        }

        public int getAILookAheadYpx()
        {
            return mintProp_AILookAheadYpx;
        }

        public void setAISmoothSteer(object inVal)
        {
            mintProp_AISmoothSteer = Convert.ToInt32(inVal);
        }

        public int getAISmoothSteer()
        {
            return mintProp_AISmoothSteer;
        }

        public void setAIRandomSpeed(object inVal)
        {
            mintProp_AIRandomSpeed = Convert.ToInt32(inVal);
        }

        public int getAIRandomSpeed()
        {
            return mintProp_AIRandomSpeed;
        }

        public void setPLYCrashSpeed(object inVal)
        {
            mintProp_PLYCrashSpeed = Convert.ToInt32(inVal);
        }

        public int getPLYCrashSpeed()
        {
            return mintProp_PLYCrashSpeed;
        }
    }
}
