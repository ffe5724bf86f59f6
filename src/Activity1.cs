/*
 * Turns each frame's keyboard and gamepad state into the player's driving actions, and hosts the
 * Android entry activity that creates and runs the game. ControlesPresset must receive the game
 * through Inisilize before ProccessPlayerInput is called, because every input method reads Parent.
 * Preset 4 adds gamepad trigger handling ahead of the keyboard checks. The keyboard and d-pad
 * checks run for every preset, so several actions can fire in one call. The activity keeps a
 * static reference to itself so TryBuy can start an intent without an instance.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Android.Content;
using System;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public static class ControlesPresset
    {
        static Game1 Parent;

        public static void Inisilize(Game1 theparent)
        { Parent = theparent; }

        /// <summary>
        /// Holds the last preset passed to ProccessPlayerInput; it is only compared against 4.
        /// </summary>
        static byte PresetNubmer = 0x00;
        //only on preset 4
        static float StopedTimer = 1000.0f;

        /// <summary>
        /// The left trigger (past 0.04) brakes while the timer is positive and the wheel is not
        /// already turning backwards. The timer only runs down while the wheel is almost still, so
        /// holding the trigger at a standstill switches to reverse. The timer starts at 1000 ms,
        /// but each release resets it to 500 ms, so later stops reach reverse sooner.
        /// </summary>
        static void PresetFour()
        {
            if (Parent.Pad1.Triggers.Left > 0.04f)
            {
                // An angular velocity of -0.1 or lower means the bike is already rolling
                // backwards, so the else branch keeps it reversing.
                if (StopedTimer > 0.0f && Parent.Player1.Wheel1_body.AngularVelocity > -0.1f)
                {
                    Parent.Player1.Break(Parent.Pad1.Triggers.Left);
                    if (Math.Abs(Parent.Player1.Wheel1_body.AngularVelocity) < 0.1f)
                        StopedTimer -= (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                }
                else
                    Parent.Player1.Reverse();
            }
            else
            {
                // Releasing the trigger clears the reversing flag and re-arms the standstill
                // timer.
                Parent.Player1._Is_Reversing = false;
                StopedTimer = 500.0f;
            }

            // boost
            if (Parent.Pad1.Buttons.X == ButtonState.Pressed)
                Parent.Player1.Boost();

            //no need for acceleration with long jump
            if (!Parent.GameMode_LongJump && Parent.Pad1.IsConnected)
            {
                //Accelerate
                if (Parent.Pad1.Triggers.Right > 0.1f)
                {
                    // Acceleration is proportional to how far the right trigger is pulled.
                    Parent.Player1.Accelerate(Parent.Pad1.Triggers.Right);
                }
            }
        }

        public static void ProccessPlayerInput(byte preset)
        {
            PresetNubmer = preset;
            if (PresetNubmer == 4)
                PresetFour();

            // boost
            if (Parent.kb.IsKeyDown(Keys.Space))
                Parent.Player1.Boost();

            // reverse
            if (Parent.kb.IsKeyDown(Keys.LeftShift) || Parent.kb.IsKeyDown(Keys.RightShift))
                Parent.Player1.Reverse();


            //no need for acceleration with long jump
            if (!Parent.GameMode_LongJump)
            {

                // Accelerate
                if (Parent.kb.IsKeyDown(Keys.Up) || Parent.kb.IsKeyDown(Keys.W))
                {
                    Parent.Player1.Accelerate(1.0f);
                }
            }


            // press on brake
            if (Parent.kb.IsKeyDown(Keys.Down) || Parent.kb.IsKeyDown(Keys.S))
            {
                Parent.Player1.Break(1.0f);
            }


            // Flips happen for any preset. Holding left and right together calls both flips in the
            // same frame.
            if (Parent.kb.IsKeyDown(Keys.Left) || Parent.Pad1.DPad.Left == ButtonState.Pressed || Parent.kb.IsKeyDown(Keys.A))
            {
                Parent.Player1.FlipLeft();
            }

            if (Parent.kb.IsKeyDown(Keys.Right) || Parent.Pad1.DPad.Right == ButtonState.Pressed || Parent.kb.IsKeyDown(Keys.D))
            {
                Parent.Player1.FlipRight();
            }
        }

    }

    [Activity(Label = "Old School Racer Demo",
        MainLauncher = true,
        Icon = "@drawable/DemoIcon",
        AlwaysRetainTaskState = true,
        LaunchMode = LaunchMode.SingleInstance,
        ScreenOrientation = ScreenOrientation.SensorLandscape,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard)]
    public class Activity1 : AndroidGameActivity
    {
        public static Activity This;

        static string buyurl = "market://details?id=osr.zalnetogames";

        /// <summary>
        /// This is assigned before the game is built, so TryBuy works once OnCreate has run. The
        /// game's window becomes the view before Run starts the loop.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            This = this;
            Game.Activity = this;
            Game1 g = new Game1();
            SetContentView(g.Window);
            g.Run();
        }

        /// <summary>
        /// This depends on OnCreate having set This; before that, This is null.
        /// </summary>
        public static void TryBuy()
        {
            Intent intent = new Intent(Intent.ActionView).SetData(Android.Net.Uri.Parse(buyurl));
            This.StartActivity(intent);
        }
    }
}
