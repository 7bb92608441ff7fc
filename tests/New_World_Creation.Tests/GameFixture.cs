extern alias game;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using New_World_Creation;
using Xunit;
using Xunit.Sdk;
using StubGamePad = game::Microsoft.Xna.Framework.Input.GamePad;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("New_World_Creation.Tests.ByNameOrderer", "New_World_Creation.Tests")]

namespace New_World_Creation.Tests
{
    /// <summary>
    /// The one game of the test run. Game1 and its statics can only be made once, and the GL
    /// context belongs to the thread that made it, so every step runs on one dedicated thread.
    /// </summary>
    public class GameFixture : IDisposable
    {
        static readonly MethodInfo runQueuedActions = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);

        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        public readonly string storageRoot = Path.Combine(Path.GetTempPath(), "nwc-tests-" + Guid.NewGuid().ToString("N"));
        public Game1 game;
        public bool exited;

        public GameFixture()
        {
            StorageDevice.RootDirectory = storageRoot;
            thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.Start();
            Run(() =>
            {
                game = new Game1();
                game.IsFixedTimeStep = false;
                game.Exiting += (sender, args) => exited = true;
            });
        }

        public void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null)
                throw new Exception("On the game thread: " + error.Message, error);
        }

        /// <summary>
        /// One Update and Draw, then the work that background threads queued for the UI thread,
        /// as the platform's own loop does.
        /// </summary>
        public void Frame()
        {
            Run(() =>
            {
                game.RunOneFrame();
                runQueuedActions.Invoke(null, null);
            });
        }

        public void Frames(int count)
        {
            for (int n = 0; n < count; n++)
                Frame();
        }

        /// <summary>
        /// Steps until the condition holds; fails after the given number of seconds.
        /// </summary>
        public void FramesUntil(Func<bool> condition, double seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Frame();
            }
        }

        public void Hold(int pad, GamePadState state)
        {
            StubGamePad.SetState((PlayerIndex)pad, state);
        }

        public static GamePadState Pad(Buttons buttons = 0, Vector2 leftStick = default(Vector2), Vector2 rightStick = default(Vector2), float leftTrigger = 0, float rightTrigger = 0)
        {
            ButtonState dpad(Buttons b) { return (buttons & b) != 0 ? ButtonState.Pressed : ButtonState.Released; }
            return new GamePadState(new GamePadThumbSticks(leftStick, rightStick), new GamePadTriggers(leftTrigger, rightTrigger), new GamePadButtons(buttons),
                new GamePadDPad(dpad(Buttons.DPadUp), dpad(Buttons.DPadDown), dpad(Buttons.DPadLeft), dpad(Buttons.DPadRight)));
        }

        /// <summary>
        /// Presses a button for one frame and releases it for one frame.
        /// </summary>
        public void Press(Buttons button, int pad = 0)
        {
            Hold(pad, Pad(button));
            Frame();
            Hold(pad, Pad());
            Frame();
        }

        /// <summary>
        /// Reads a field or property the game keeps to itself, as a debugger would.
        /// </summary>
        public static object Field(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            object target = owner is Type ? null : owner;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, all);
                if (field != null)
                    return field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, all);
                if (property != null)
                    return property.GetValue(target);
            }
            throw new MissingMemberException(name);
        }

        public string TitleState { get { return Field(Game1.titleScreen, "state").ToString(); } }

        /// <summary>
        /// From wherever the run is, on to the title menu list with the cursor on START (the menu
        /// keeps its selection where an earlier visit left it).
        /// </summary>
        public void ReachTitleMenu()
        {
            FramesUntil(() => Game1.gameState == Game1.GameState.title && !Game1.accessingStorage, 60);
            if (((MyFirstLibrary.StandardTitle)Field(Game1.titleScreen, "title")).getState != MyFirstLibrary.StandardTitle.State.options)
                Press(Buttons.Start);
            FramesUntil(() => TitleState == "title" && !Game1.accessingStorage);
            while ((int)Field(Field(Field(Game1.titleScreen, "title"), "menu"), "selection") != 0)
                Press(Buttons.DPadUp);
        }

        /// <summary>
        /// From the title menu: START, an empty slot, ready in the lobby, through the first-time
        /// help, into play with player 1.
        /// </summary>
        public void ReachPlay()
        {
            if (Game1.gameState == Game1.GameState.playingMainGame)
                return;
            ReachTitleMenu();
            Press(Buttons.A);
            FramesUntil(() => TitleState == "worldSelection");
            while (!Game1.titleScreen.newWorld)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
            Press(Buttons.X);
            FramesUntil(() => Game1.gameState == Game1.GameState.playingMainGame, 60);
            Frames(2);
            while (Game1.players[0].state == Player.State.paused)
                Press(Buttons.A);
        }

        public void Dispose()
        {
            work.CompleteAdding();
            thread.Join(5000);
            try { Directory.Delete(storageRoot, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// The jobs run in the order a player meets them: tests are ordered by name.
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        public System.Collections.Generic.IEnumerable<TTestCase> OrderTestCases<TTestCase>(System.Collections.Generic.IEnumerable<TTestCase> testCases) where TTestCase : Xunit.Abstractions.ITestCase
        {
            System.Collections.Generic.List<TTestCase> list = new System.Collections.Generic.List<TTestCase>(testCases);
            list.Sort((a, b) => string.CompareOrdinal(a.TestMethod.Method.Name, b.TestMethod.Method.Name));
            return list;
        }
    }
}
