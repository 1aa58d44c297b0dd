//...STAND-IN for XNA's Microsoft.Xna.Framework.GamerServices (not in MonoGame): only the Guide members the game calls.
//   No guide overlay is ever shown; the storage device selector completes at once with the local StorageDevice.
//   IsTrialMode answers trial (unpaid) unless a test's own call sets SimulateTrialMode to false.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> tcsDevice = new TaskCompletionSource<StorageDevice>(state);
            tcsDevice.SetResult(new StorageDevice());
            if (callback != null)
            {
                callback(tcsDevice.Task);
            }
            return tcsDevice.Task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }
}
