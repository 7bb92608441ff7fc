using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Threading;


namespace New_World_Creation
{
    /// <summary>
    /// Saves and loads worlds and options in one container; each operation ends with
    /// Game1.accessingStorage false on success or error.
    /// </summary>
    public class Storage
    {
        bool actionRequested = false;

        IAsyncResult result;

        public StorageDevice deviceForAll;

        public StorageDevice deviceForOne;

        /// <summary>
        /// Names of the four world slot files, indexed by the title screen's slot choice.
        /// </summary>
        public static string[] accessWorlds = new string[]
        {
            "World 1",
            "World 2",
            "World 3",
            "World 4"
        };

        //actually tell the hard drive to store everything it's piggy-backing on the xbox 360's own internal harddrive
        private static string containerName = "2D WORLD CREATOR SAVE";

        //get an instance of that hard drive
        public bool getStorageForAll()
        {
            // Polled every frame: the first call opens the device selector, later calls return
            // true once the player has chosen.
            if (!Guide.IsVisible && !actionRequested)
            {
                result = StorageDevice.BeginShowSelector(null, null);

                actionRequested = true;
            }
            else if (actionRequested)
            {
                if (result.IsCompleted)
                {
                    deviceForAll = StorageDevice.EndShowSelector(result);

                    actionRequested = false;

                    return true;
                }
            }


            return false;
        }

        public bool getStorageForOne()
        {
            if (!Guide.IsVisible && !actionRequested)
            {
                // Same as getStorageForAll, but the selector is tied to the first controlling
                // player. Both share actionRequested and result, so only one may run at a time.
                result = StorageDevice.BeginShowSelector(Game1.controllingPlayers.returnControllingPlayer[0], null, null);

                actionRequested = true;
            }

            if (actionRequested && result.IsCompleted)
            {
                deviceForOne = StorageDevice.EndShowSelector(result);

                actionRequested = false;

                return true;
            }

            return false;
        }

        //actually get the device from the async result (added to get staff in the right order)
        void GetDevice(IAsyncResult result)
        {
            deviceForAll = StorageDevice.EndShowSelector(result);
            if (deviceForAll != null && deviceForAll.IsConnected)
            {
                DoSaveWorld();
                DoLoadWorld();
            }
        }

        public void DoSaveWorld()
        {
            // Ties the calling thread to hardware thread 4 on the console.
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 });

            try
            {
                //Open the hard drive we're using
                result = deviceForAll.BeginOpenContainer(containerName, null, null);


                //only if that's gone right continue on...
                result.AsyncWaitHandle.WaitOne();

                //open a container from that hard drive
                using StorageContainer container = deviceForAll.EndOpenContainer(result);

                //close the window that pops up when you do that
                result.AsyncWaitHandle.Close();

                //Create a filename for the save file.
                string filename = accessWorlds[Game1.titleScreen.worldSlotSelection];


                //If it's already there somehow, delete it (probably not nescessary)
                if (container.FileExists(filename))
                    container.DeleteFile(filename);


                //here we are, creating a file to write too
                using Stream stream = container.CreateFile(filename);

                BinaryWriter binaryWriter = new BinaryWriter(stream);

                // The byte layout is set by saveWorld and has to match loadWorld.
                Game1.gameWorld.saveWorld(binaryWriter);

                //and then close it
                stream.Close();

                //dispose the container
                container.Dispose();
            }
            catch (Exception e)
            {
                Game1.accessingStorage = false;

                return;
            }

            Game1.accessingStorage = false;
        }

        public void DoLoadWorld()
        {
            //open up a hard drive
            try
            {
                result = deviceForAll.BeginOpenContainer(containerName, null, null);

                result.AsyncWaitHandle.WaitOne();

                using StorageContainer container = deviceForAll.EndOpenContainer(result);

                result.AsyncWaitHandle.Close();

                //create a filename
                string filename = accessWorlds[Game1.titleScreen.worldSlotSelection];

                //if it hasn't been saved yet, then NO LOADING!
                if (!container.FileExists(filename))
                {
                    container.Dispose();
                    Game1.accessingStorage = false;

                     return;
                }

                //but if it has then open that damn file
                using Stream stream = container.OpenFile(filename, FileMode.Open);

                //thus allowing us to get stuff from it
                BinaryReader binaryReader = new BinaryReader(stream);

                Game1.gameWorld.loadWorld(binaryReader);

                //close
                stream.Close();

                //dispose
                container.Dispose();

                Game1.accessingStorage = false;
            }
            catch (Exception e)
            {
                Game1.accessingStorage = false;

                return;
            }
        }

        public void DeleteWorld()
        {
            Game1.accessingStorage = true;

            //open up a hard drive
            try
            {
                result = deviceForAll.BeginOpenContainer(containerName, null, null);

                result.AsyncWaitHandle.WaitOne();

                StorageContainer container = deviceForAll.EndOpenContainer(result);

                result.AsyncWaitHandle.Close();

                //create a filename
                string filename = accessWorlds[Game1.titleScreen.worldSlotSelection];

                //if it hasn't been saved yet, then nothing to delete
                if (!container.FileExists(filename))
                {
                    container.Dispose();
                    Game1.accessingStorage = false;

                    return;
                }

                container.DeleteFile(filename);

                //dispose
                container.Dispose();

                Game1.accessingStorage = false;
            }
            catch (Exception e)
            {
                Game1.accessingStorage = false;

                return;
            }
        }

        public void DoLoadGameOptions()
        {
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 });

            //open up a hard drive
            try
            {
                result = deviceForAll.BeginOpenContainer(containerName, null, null);

                result.AsyncWaitHandle.WaitOne();

                using StorageContainer container = deviceForAll.EndOpenContainer(result);

                result.AsyncWaitHandle.Close();

                //create a filename
                string filename = "options.sav";

                //if it hasn't been saved yet, then NO LOADING!
                if (!container.FileExists(filename))
                {
                    container.Dispose();

                    Game1.accessingStorage = false;

                    return;
                }

                //but if it has then open that damn file
                using Stream stream = container.OpenFile(filename, FileMode.Open);

                //thus allowing us to get stuff from it
                BinaryReader binaryReader = new BinaryReader(stream);

                // Options are two bytes, music then effects, in the same order that
                // DoSaveGameOptions writes them.
                Game1.titleScreen.options.setMusicVol = binaryReader.ReadByte();

                Game1.titleScreen.options.setFxVol = binaryReader.ReadByte();

                //close
                stream.Close();

                //dispose
                container.Dispose();

                Game1.accessingStorage = false;
            }
            catch (Exception e)
            {
                Game1.accessingStorage = false;

                return;
            }
        }

        public void DoSaveGameOptions()
        {
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 });

            try
            {
                //Open the hard drive we're using
                result = deviceForAll.BeginOpenContainer(containerName, null, null);


                //only if that's gone right continue on...
                result.AsyncWaitHandle.WaitOne();

                //open a container from that hard drive
                using StorageContainer container = deviceForAll.EndOpenContainer(result);

                //close the window that pops up when you do that
                result.AsyncWaitHandle.Close();

                //Create a filename for the save file.
                string filename = "options.sav";


                //If it's already there somehow, delete it (probably not nescessary)
                if (container.FileExists(filename))
                    container.DeleteFile(filename);


                //here we are, creating a file to write too
                using Stream stream = container.CreateFile(filename);

                BinaryWriter binaryWriter = new BinaryWriter(stream);

                // The two settings must stay byte-sized, or the reads in DoLoadGameOptions will no
                // longer line up.
                binaryWriter.Write(Game1.titleScreen.options.setMusicVol);

                binaryWriter.Write(Game1.titleScreen.options.setFxVol);

                //and then close it
                stream.Close();

                //dispose the container
                container.Dispose();
            }
            catch (Exception e)
            {
                Game1.accessingStorage = false;

                return;
            }

            Game1.accessingStorage = false;
        }

        /// <summary>
        /// Fills each slot with its file name, or Game1.emptySaveSlot if none; worldNames must hold
        /// at least four entries.
        /// </summary>
        public void getWorldNames(ref string[] worldNames)
        {
            Game1.accessingStorage = true;

            //open up a hard drive
            try
            {
                result = deviceForAll.BeginOpenContainer(containerName, null, null);

                result.AsyncWaitHandle.WaitOne();

                StorageContainer container = deviceForAll.EndOpenContainer(result);

                result.AsyncWaitHandle.Close();

                //create a filename
                for (int i = 0; i < accessWorlds.Length; i++)
                {
                    string filename = accessWorlds[i];

                    //if it hasn't been saved yet, then the slot is empty
                    if (container.FileExists(filename))
                    {
                        worldNames[i] = accessWorlds[i];
                    }
                    else
                    {
                        worldNames[i] = Game1.emptySaveSlot;
                    }
                }

                //dispose
                container.Dispose();
            }
            catch (Exception e)
            {
                Game1.accessingStorage = false;

                return;
            }
            Game1.accessingStorage = false;
        }
        
    }
}
