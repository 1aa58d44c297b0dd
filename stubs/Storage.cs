//...STAND-IN for XNA's Microsoft.Xna.Framework.Storage (not in MonoGame): the members clsStorage calls.
//   A container is a real folder under the user's local application data folder: SavedGames/<name>.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(titleName);
        }
    }

    public class StorageContainer : IDisposable
    {
        private string mstrPath;

        public StorageContainer(string titleName)
        {
            this.mstrPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames", titleName);
            Directory.CreateDirectory(this.mstrPath);
        }

        public string Path
        {
            get { return this.mstrPath; }
        }

        public void Dispose()
        {
        }
    }
}
