// Stand-in for Microsoft.Xna.Framework.Storage, the console's storage device, which MonoGame 3.8
// dropped. The selector returns a connected device at once, and each container is a folder of
// real files under RootDirectory (the user's local application data folder unless a test points it
// elsewhere). Safe to call from any thread.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// Selector and container calls finish at once, running any callback before they return; each
    /// container name becomes a folder under RootDirectory that is created when opened, and
    /// IsConnected is fixed at true rather than following a real device as in XNA.
    /// </summary>
    public sealed class StorageDevice
    {
        static readonly object sync = new object();

        public static string RootDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "New_World_Creation");

        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return complete(callback, state);
        }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return complete(callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return complete(callback, displayName);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            string folder = Path.Combine(RootDirectory, (string)result.AsyncState);
            lock (sync)
                Directory.CreateDirectory(folder);
            return new StorageContainer(folder);
        }

        static IAsyncResult complete(AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(state);
            if (callback != null)
                callback(result);
            return result;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(folder, file), mode);
        }

        public void Dispose()
        {
        }
    }
}
