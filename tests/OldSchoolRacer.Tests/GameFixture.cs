using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    // One game for the tests that need it: Game1 as Activity1 creates it, run a frame at a time.
    public class GameFixture : IDisposable
    {
        public Game1 Game = new Game1();
        public GameTime Time = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(20));

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        public void Frame()
        {
            Game.RunOneFrame();
        }

        // A tap at x, y as the touch screen (or a mouse click) gives it, handed to the menus as Game1 does.
        public void Tap(int x, int y)
        {
            Game.gameMouse.pos = new Vector2(x, y);
            Game.gameMouse.lastLbutton = ButtonState.Released;
            Game.gameMouse.Lbutton = ButtonState.Pressed;
            Game.Menus.Update(ref Time);
            Game.gameMouse.Lbutton = ButtonState.Released;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
