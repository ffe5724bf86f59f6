/*
 * Draws the options screens of the menu and handles their input: a main options page, a controls
 * chooser with per-scheme setup pages, audio volume sliders and a settings page. DrawOptions picks
 * the sub-screen from the Current_Opt_Menu string. The update methods write Current_Opt_Menu,
 * Configurcontrols and settings on Parent, and the draw methods read those values back on the next
 * frame. Sliders map a stored value linearly onto a 200-pixel-wide bar, and the update side
 * inverts the same mapping from tap positions. Most text is drawn twice, a black copy offset by
 * two or three pixels followed by the coloured copy, to give a drop shadow. OnChangePrimaryKey is
 * a completion callback for Guide keyboard input; it stores the entered key joined to the
 * gamertag.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Configurcontrols selects the page. A value of 1 shows the tilt-and-touch setup, and any
        /// other value shows the touch-only setup, so the caller only calls this when a scheme has
        /// been chosen.
        /// </summary>
        private void DrawConfigurecontrols()
        {
            if (Configurcontrols == 1)
            {
                    // The black copy is drawn first so the orange copy, drawn three pixels up and
                    // left, sits on top of it as a shadow.
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > controls > Tilt and Touch" , new Vector2(23, 23), Color.Black);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > controls > Tilt and Touch " , new Vector2(20, 20), Color.Orange);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Tilt Sensitivity", new Vector2(22, 112), Color.Black);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Tilt Sensitivity", new Vector2(20, 110), Color.White);
                    // The BlackLevel texture tinted white forms the slider track, running from x
                    // 300 to x 500 and from y 110 to y 150.
                    Parent.guiBatch.Draw(BlackLevel, new Rectangle(300, 110, 200, 40), Color.White);
                    // The marker x is (sensitivity - 5) / 15 * 200 + 300, which puts a sensitivity
                    // of 5 at x 300 and 20 at x 500, the two ends of the track.
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "|", new Vector2(((Parent.AccelerometerSensitivity - 5) / 15 * 200 + 300), 114), Color.White);
                    // A translucent black panel behind the layout description keeps the white text
                    // readable.
                    Parent.guiBatch.Draw(BlackLevel, new Rectangle(0,190,800,290), Color.Black * 0.4f);

                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Screen Layout " + TiltScreenLayout.ToString() + " (tap to change)", new Vector2(22, 202), Color.Black);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Screen Layout " + TiltScreenLayout.ToString() + " (tap to change)", new Vector2(20, 200), Color.White);

                    // Layouts 1 and 2 share the touch description. Every other layout value gets
                    // the text about invisible screen regions instead.
                    if (TiltScreenLayout == 1 || TiltScreenLayout == 2)
                    {
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Tilt phone to make your rider", new Vector2(20, 280), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "lean left and right.", new Vector2(20, 310), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Use touchscreen to control.", new Vector2(20, 370), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "your bike.", new Vector2(20, 400), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Tilt phone to make your rider", new Vector2(20, 250), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "lean left and right.", new Vector2(20, 280), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "The regions are not visible", new Vector2(20, 340), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "when playing the game so.", new Vector2(20, 370), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "you will have to memorize.", new Vector2(20, 400), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, " what they do.", new Vector2(20, 430), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                    }

                    // The texture can be null, and drawing is skipped until it has been set.
                    if (PhoneConfigureTexture != null)
                    {
                        Parent.guiBatch.Draw(PhoneConfigureTexture, new Vector2(340, 240), null, Color.White, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);
                    }
            }
            else
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > controls > Touch Only ", new Vector2(23, 23), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > controls > Touch Only ", new Vector2(20, 20), Color.Orange);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "touch Sensitivity", new Vector2(22, 112), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "touch Sensitivity", new Vector2(20, 110), Color.White);
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(300, 110, 200, 40), Color.White);
                // Same mapping as the tilt slider, applied to TouchSensitivity, so 5 to 20 spans
                // the track from x 300 to x 500.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "|", new Vector2(((Parent.TouchSensitivity - 5) / 15 * 200 + 300), 114), Color.White);

                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 190, 800, 290), Color.Black * 0.4f);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Screen Layout ", new Vector2(22, 202), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Screen Layout ", new Vector2(20, 200), Color.White);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "no tilt sensors are used", new Vector2(20, 310), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "in this setup.", new Vector2(20, 340), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);

                if (PhoneConfigureTexture != null)
                {
                    Parent.guiBatch.Draw(PhoneConfigureTexture, new Vector2(340, 240), null, Color.White, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);
                }
            }
        }
        
        /// <summary>
        /// While a scheme page is open (Configurcontrols is not 0), all input goes to
        /// UpdateConfiguecontrols and the chooser logic below is skipped. Configurcontrols
        /// therefore acts as the switch between the chooser and the setup pages.
        /// </summary>
        private void UpdatecontrolsOption()
        {
            if (Configurcontrols != 0)
            {
                UpdateConfiguecontrols();
                return;
            }

            // Back counts only on the frame it changes from released to pressed, so holding it
            // does not leave and re-enter menus repeatedly.
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
            {
                if (Parent.LastPad1.Buttons.Back == ButtonState.Released)
                {
                    Current_Opt_Menu = "options";
                }
            }

            // Each click is tested against all four rectangles independently, and they overlap. A
            // tap at (700, 240) falls in both the first button and the upper band, so it selects
            // scheme 1 and also sets UseAccelerometer to true in the same frame.
            if (Parent.gameMouse.Clicked_Left())
            {
                // The float mouse position is truncated to whole pixels for Rectangle.Contains.
                Point tap = new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y);
                if (new Rectangle(600, 210, 200, 70).Contains(tap))
                {
                    // Both scheme buttons reset LoadedTexture together with setting
                    // Configurcontrols.
                    LoadedTexture = false;
                    Configurcontrols = 1;
                }

                if (new Rectangle(600, 410, 200, 70).Contains(tap))
                {
                    LoadedTexture = false;
                    Configurcontrols = 2;
                }

                // The upper band covers y 90 to 269 and the lower band y 290 to 469. A tap between
                // them, or below 470, leaves UseAccelerometer unchanged.
                if (new Rectangle(0, 90, 800, 180).Contains(tap))
                {
                    Parent.UseAccelerometer = true;
                }

                if (new Rectangle(0, 290, 800, 180).Contains(tap))
                {
                    Parent.UseAccelerometer = false;
                }
            }
        }

        /// <summary>
        /// The string comparisons are exact and case-sensitive. Any value other than "controls",
        /// "audio" or "settings", including "options", falls through and draws the main page.
        /// </summary>
        public void DrawOptions()
        {
            if (Current_Opt_Menu == "controls")
            {
                DrawControleOption();
                return;
            }
            else if (Current_Opt_Menu == "audio")
            {
                DrawAudioOption();
                return;
            }
            else if (Current_Opt_Menu == "settings")
            {
                DrawSettings();
                return;
            }

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options", new Vector2(23, 23), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options", new Vector2(20, 20), Color.Orange);

            // OptName and OptPos are parallel arrays indexed together, so OptPos needs at least as
            // many entries as OptName.
            for (int J = 0; J < OptName.Length; J++)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, OptName[J], OptPos[J] + new Vector2(3, 3), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, OptName[J], OptPos[J], Color.White);
            }
                // Both translucent boxes start at the same corner, so the 60-pixel header strip is
                // covered twice and looks brighter than the panel below it.
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(400, 100, 300, 340), Color.White * 0.4f);
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(400, 100, 300, 60), Color.White * 0.4f);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Graphics Options", new Vector2(440, 110), Color.White);


            // The selected graphics mode gets a 0.6 white box and the other gets 0.1. When
            // SavePowerMode is false, the "Full" box is highlighted here and the "minimum" box is
            // dimmed further down.
            if (Parent.SavePowerMode)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(400, 185, 300, 100), Color.White * 0.1f);
            }
            else
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(400, 185, 300, 100), Color.White * 0.6f);
            }

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Full:", new Vector2(442, 202), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Renders all", new Vector2(512, 206), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "visual elements.", new Vector2(442, 242), Color.Black);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Full:", new Vector2(440, 200), Color.White);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Renders all", new Vector2(510, 204), Color.White);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "visual elements.", new Vector2(440, 240), Color.White);

            // This mirrors the check above: SavePowerMode true brightens the "minimum" box.
            if (Parent.SavePowerMode)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(400, 315, 300, 125), Color.White * 0.6f);
            }
            else
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(400, 315, 300, 125), Color.White * 0.1f);
            }

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "minimum:", new Vector2(462, 332), Color.Black);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "only renders a few", new Vector2(422, 372), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "visual elements.", new Vector2(442, 402), Color.Black);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "minimum:", new Vector2(460, 330), Color.White);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "only renders a few", new Vector2(420, 370), Color.White);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "visual elements.", new Vector2(440, 400), Color.White);
        }

        /// <summary>
        /// Callback run when the keyboard input dialog completes. EndShowKeyboardInput returns the
        /// text the user entered.
        /// </summary>
        private void OnChangePrimaryKey(IAsyncResult result)
        {
            string key = Guide.EndShowKeyboardInput(result);

            // check that the string returned isn't null
            // e.g. BACK button pressed
            if (key != null)
            {
                // The entered key must be exactly 14 characters. Any other length shows an error
                // box and leaves PrimaryKey unchanged.
                if (key.Length != 14)
                {
                    // wait for any pending message to finish 
                    while (Guide.IsVisible){}

                    Guide.BeginShowMessageBox("Error", "Key Not Valid",
                                new string[] { "Ok" }, 0, MessageBoxIcon.Error, null, null);

                    return;
                }

                // The key and gamertag are both lowercased and joined with "$". For example,
                // "ABCDEFGHIJKLMN" with gamertag "Rider" becomes "abcdefghijklmn$rider".
                // DrawSettings relies on the first 14 characters being the key.
                Parent.ProfileOne.PrimaryKey = key.ToLower() + "$" + Parent.ProfileOne.gamertag.ToLower();
            }
        }

        /// <summary>
        /// Draws the settings page: internet state, score sync interval, online name, status bar
        /// choice and a support link line. Selections are shown by dark boxes drawn behind the
        /// matching words before the text.
        /// </summary>
        private void DrawSettings()
        {
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 0, 800, 80), Color.Black * 0.4f);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > Settings", new Vector2(23, 23), Color.Black);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > Settings", new Vector2(20, 20), Color.Orange);
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 90, 800, 390), Color.Black * 0.4f);

            if (DataOn)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Internet Connection :  On", new Vector2(22, 112), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Internet Connection :  On", new Vector2(20, 110), Color.White);
            }
            else
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Internet Connection : Off", new Vector2(22, 112), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Internet Connection : Off", new Vector2(20, 110), Color.White);
            }

            // When DataOn is false, the sync interval line is drawn in gray, while its shadow
            // stays black.
            Color colourChoose = Color.White;
            if (DataOn == false)
            {
                colourChoose = Color.Gray;
            }
            
            // CurrentSyncTimeSetting 0 to 5 selects a box under the matching entry of the interval
            // string, in order from "10 minutes" to "4 Hours". Any value outside 0 to 5 draws no
            // highlight.
            if (CurrentSyncTimeSetting == 0){
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(18, 198, 130, 28), Color.Black * 0.8f);
            }
            if (CurrentSyncTimeSetting == 1)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(160, 198, 140, 28), Color.Black * 0.8f);
            }
            if (CurrentSyncTimeSetting == 2)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(310, 198, 140, 28), Color.Black * 0.8f);
            }
            if (CurrentSyncTimeSetting == 3)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(460, 198, 76, 28), Color.Black * 0.8f);
            }
            if (CurrentSyncTimeSetting == 4)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(548, 198, 94, 28), Color.Black * 0.8f);
            }
            if (CurrentSyncTimeSetting == 5)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(654, 198, 94, 28), Color.Black * 0.8f);
            }

                // The shadow copies are drawn first, and the coloured copies come after the
                // highlight boxes, so all three layers stack in the right order.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "synchronize new scores every", new Vector2(22, 162), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "10 minutes | 20 minutes | 30 minutes | 1 Hour | 2 Hours | 4 Hours", new Vector2(22, 202), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "synchronize new scores every", new Vector2(20, 160), colourChoose);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "10 minutes | 20 minutes | 30 minutes | 1 Hour | 2 Hours | 4 Hours", new Vector2(20, 200), colourChoose, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Online Name:", new Vector2(22, 242), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Online Name:", new Vector2(20, 240), Color.White);

            // A null PrimaryKey shows the word "null". Otherwise PrimaryKey must hold at least 14
            // characters, because Substring(0, 14) throws on anything shorter.
            if (Parent.ProfileOne.PrimaryKey == null)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "null", new Vector2(322, 248), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "null", new Vector2(320, 246), Color.Gray, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            }
            else
            {
                // Only the first 14 characters, the key part before "$" as built by
                // OnChangePrimaryKey, are shown. The gamertag suffix is left out.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.ProfileOne.PrimaryKey.Substring(0, 14), new Vector2(322, 248), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.ProfileOne.PrimaryKey.Substring(0, 14), new Vector2(320, 246), Color.Gray, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            }

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "This is your online name for the global leaderboards.", new Vector2(22, 277), Color.Black, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "This links this account to your online times.", new Vector2(22, 296), Color.Black, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);

            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "This is your online name for the global leaderboards.", new Vector2(20, 275), Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "This links this account to your online times.", new Vector2(20, 294), Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);

            // IsFullScreen true puts the dark box behind "yes" (status bar hidden), and false puts
            // it behind "no". The boxes line up with the positions of those words in the string
            // drawn below.
            if (Parent.IsFullScreen)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(310, 340, 70, 40), Color.Black * 0.8f);
            }
            else
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(392, 340, 60, 40), Color.Black * 0.8f);
            }
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Hide Status Bar   | yes | no |", new Vector2(22, 342), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Hide Status Bar   | yes | no |", new Vector2(20, 340), Color.White);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Support & Feedback", new Vector2(22, 392), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Support & Feedback", new Vector2(20, 390), Color.White);
                // This only draws the text. Nothing in this method reacts to a tap on it.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Got a problem or feedback on our game? Click here to take you to our website.", new Vector2(20, 425), Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
        }
    
        /// <summary>
        /// Back is checked without comparing to the previous pad state, so the menu is set to
        /// "options" on every frame the button is held.
        /// </summary>
        private void UpdateAudioOption()
        {
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
            {
                Current_Opt_Menu = "options";
            }

            // Only the first touch point is read. Because this runs every frame the touch lasts,
            // dragging a finger along a slider changes the volume continuously.
            if (Parent.gameMouse.Points.Count > 0)
            {
                Point tap = new Point((int)Parent.gameMouse.Points[0].Position.X, (int)Parent.gameMouse.Points[0].Position.Y);

                // The hit box spans x 190 to 409, wider than the 200 to 400 track, so taps just
                // past either end still register. Volume is (x - 200) / 200, clamped to 0..1. For
                // example, x 300 gives 0.5, x 195 gives -0.025 which clamps to 0, and x 405 gives
                // 1.025 which clamps to 1.
                if (new Rectangle(190, 104, 220, 60).Contains(tap))
                {
                    float volume = tap.X - 200;
                    volume /= 200;
                    if (volume < 0)
                    {
                        volume = 0;
                    }
                    if (volume > 1)
                    {
                        volume = 1;
                    }

                    // The clamped value keeps Volume in the 0 to 1 range that DrawAudioOption
                    // turns back into a marker position.
                    Parent.GameMusic.Volume = volume;
                }


                // Same mapping for the effects slider, with a hit box from y 244 to 303 around the
                // track drawn at y 244.
                if (new Rectangle(190, 244, 220, 60).Contains(tap))
                {
                    float volume = tap.X - 200;
                    volume /= 200;
                    if (volume < 0)
                    {
                        volume = 0;
                    }
                    if (volume > 1)
                    {
                        volume = 1;
                    }

                    // SoundEffect.MasterVolume is global, so this changes the level of every sound
                    // effect, not just those on this screen.
                    SoundEffect.MasterVolume = volume;
                }
            }
        }

        /// <summary>
        /// Draws the audio page. The marker positions use the inverse of UpdateAudioOption's tap
        /// mapping.
        /// </summary>
        public void DrawAudioOption()
        {
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > Audio", new Vector2(23, 23), Color.Black);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > Audio", new Vector2(20, 20), Color.Orange);

                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 100, 800, 300), Color.Black * 0.4f);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Music", new Vector2(22, 122), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Music", new Vector2(20, 120), Color.White);


                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Effects", new Vector2(22, 252), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Effects", new Vector2(20, 250), Color.White);

                // The white track covers x 200 to 400, the same range that UpdateAudioOption maps
                // to volumes 0 to 1.
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(200, 114, 200, 40), Color.White);
                // The marker x is volume * 200 + 200, so a volume of 0.5 puts it at x 300, the
                // point a tap at x 300 would have set.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "|", new Vector2((Parent.GameMusic.Volume * 200) + 200, 118), Color.White);

                Parent.guiBatch.Draw(BlackLevel, new Rectangle(200, 244, 200, 40), Color.White);
                // Reads the global effects volume directly, so the marker also reflects changes
                // made elsewhere.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "|", new Vector2((SoundEffect.MasterVolume* 200) + 200, 248), Color.White);
        }

    }
}
