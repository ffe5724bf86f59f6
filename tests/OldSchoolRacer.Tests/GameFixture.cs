using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    // One game for the tests that need it: Game1 as Activity1 creates it, stepped a frame (its TargetElapsedTime) at a time.
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// Update and Draw are protected on Game, so Step reaches them by reflection instead of
        /// running the game loop.
        /// </summary>
        static readonly MethodInfo UpdateMethod = typeof(Game).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo DrawMethod = typeof(Game).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo SetKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
        public Game1 Game;
        public GameTime Time;

        public GameFixture()
        {
            // Cleared before Game1 is made, so the game starts with no saved data.
            ClearStorage();
            // With no lines, any box that asks is cancelled.
            Answer("");
            // The launcher activity, as the host creates it; it hands the buy link to the store
            Activity1.This = new Activity1();
            Game = new Game1();
            Time = new GameTime(TimeSpan.Zero, Game.TargetElapsedTime);
            Game.RunOneFrame();
        }

        // No saved profile, leaderboards or config
        public static void ClearStorage()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (string file in store.GetFileNames())
                    store.DeleteFile(file);
        }

        // The lines typed on the console, where the phone's boxes read their answers; past them is Cancel.
        public static void Answer(string lines)
        {
            Console.SetIn(new StringReader(lines));
        }

        // What the action prints; with done, until the output is done (a box answers on a thread of its own).
        public static string Printed(Action action, Func<string, bool> done = null)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
                // If done never holds, this returns what was printed after about two seconds
                // instead of failing.
                if (done != null)
                    Eventually(() => done(output.ToString()));
            }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        // Whether the condition comes to hold within two seconds, as the boxes answer on threads of their own.
        public static bool Eventually(Func<bool> condition)
        {
            // 200 tries of 10 ms is about two seconds; the last check comes after the final sleep.
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(10);
            return condition();
        }

        // One frame of Game1's loop, at the game's own frame length: Update, then Draw.
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                // Game time moves exactly one frame per step, whatever the wall clock does.
                Time = new GameTime(Time.TotalGameTime + Game.TargetElapsedTime, Game.TargetElapsedTime);
                UpdateMethod.Invoke(Game, new object[] { Time });
                DrawMethod.Invoke(Game, new object[] { Time });
            }
        }

        // A tap at x, y as the touch screen (or a mouse click) gives it, handed to the in-game box while it
        // shows, else to the menus, as Game1 does.
        public void Tap(int x, int y)
        {
            Game.gameMouse.pos = new Vector2(x, y);
            // Released then pressed makes a fresh press; it is released afterwards so the next
            // update doesn't see it held.
            Game.gameMouse.lastLbutton = ButtonState.Released;
            Game.gameMouse.Lbutton = ButtonState.Pressed;
            if (Game.MessageBoxHander.Showing)
                Game.MessageBoxHander.Update(Game.gameMouse);
            else
                Game.Menus.Update(ref Time);
            Game.gameMouse.Lbutton = ButtonState.Released;
        }

        // Back to the main menu from wherever the last test left the menus.
        public void Reset()
        {
            Hold();
            Game.GameMode = false;
            Game.Menus.SelectingBike = false;
            Game.Menus.ShowEliteHallOfFame = false;
            Game.Menus.showhalloffame = false;
            Game.Menus.CurrentMenu = "stageselect";
            Back();
            Back();
            Back();
            Game.Menus.CurrentMenu = "stageselect";
            Step(40);
            Game.Menus.CurrentMenu = "mainmenu";
        }

        // The phone's Back key, handed to the menus.
        public void Back()
        {
            // An empty last state with Back now makes a new press; both are cleared after, so it
            // counts once.
            Game.LastPad1 = new GamePadState();
            Game.Pad1 = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Back);
            Game.Menus.Update(ref Time);
            Game.LastPad1 = Game.Pad1 = new GamePadState();
        }

        // From the stage list: opens the stage's level list (the boxes slide away first).
        public void OpenStage(int stage)
        {
            Game.Menus.CurrentMenu = "stageselect";
            // Stage buttons are 100 px apart from y 70: stage 2 is tapped at y 270.
            Tap(140, 70 + 100 * stage);
            Step(60);
        }

        // From the level list: plays the level, starts from bike select; the bike waits at the start.
        public void StartLevel(int level)
        {
            // Level buttons are 70 px apart: level 1 is tapped at y 140.
            Tap(140, 70 + 70 * level);
            Tap(500, 70);
            Step();
            Tap(400, 220);
            Step();
        }

        // The keys held down from now on, as the keyboard hands them to Game1.
        public void Hold(params Keys[] keys)
        {
            // The list replaces the held keys; Hold() with none releases them all.
            SetKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        // Rides until the ride ends, at most the given number of frames.
        public void Ride(int frames)
        {
            for (int i = 0; i < frames && Game.GameMode; i++)
                Step();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    /// <summary>
    /// Tests in the game collection share this one fixture and run one after another, not in
    /// parallel.
    /// </summary>
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
