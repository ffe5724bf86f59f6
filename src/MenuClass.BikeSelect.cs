/*
 * Runs the bike picker and a few nearby menu screens of MenuClass. UpdateBikeSelect turns taps,
 * flicks and the back button into changes of CurrentBike, BikeOffsetVel and the game-start state.
 * DrawBikeSelect reads those same fields each frame to slide the bike strip, rate the current bike
 * with stars and show why a bike is locked. Both methods compare LevelsCompleted.Count with each
 * bike's _Tokens_Req, and UsedBikes decides which unlocked bikes flash as new. DrawControleOption
 * shows the two control schemes, DrawNetworkStatus draws the load, save and leaderboard strip, and
 * SendScoresToSever uploads queued scores on a timer, at most one per call.
 */
#region Using Statements
using System;
using MonoGame.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion
#region Namespace
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Shows the control-scheme page, or hands all drawing to DrawConfigurecontrols whenever
        /// Configurcontrols is nonzero. Each label is drawn twice: first a black copy shifted two
        /// or three pixels down and right, then the coloured copy, which gives a drop shadow. The
        /// other screens in this class use the same two-pass pattern. This method only draws; the
        /// Configure boxes get no input handling here.
        /// </summary>
        public void DrawControleOption()
        {
            if (Configurcontrols != 0)
            {
                DrawConfigurecontrols();
            }
            else
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > controls",
                        new Vector2(23, 23),
                        Color.Black
                        );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options > controls",
                        new Vector2(20, 20),
                        Color.Orange
                        );
                // Translucent black strip at 40% opacity behind the first scheme, spanning the
                // full 800-pixel width from y 90 to 270; the second scheme gets a matching strip
                // from y 290.
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 90, 800, 180), Color.Black * 0.4f);
                // The '> >' prefix marks the selected scheme. It goes on Tilt and Touch when
                // UseAccelerometer is true and on Touch Only in the mirrored check below, so
                // exactly one heading carries it.
                if (Parent.UseAccelerometer == true)
                {
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "> > Tilt and Touch",
                        new Vector2(22, 112),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "> > Tilt and Touch",
                        new Vector2(20, 110),
                        Color.White
                        );
                }
                else
                {
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Tilt and Touch",
                        new Vector2(22, 112),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Tilt and Touch",
                        new Vector2(20, 110),
                        Color.White
                        );
                }
                // Description lines use the small font scaled to 0.7 and sit 30 pixels apart.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Control your rider's orientation with the tilt.",
                    new Vector2(20, 150),
                    Color.White,
                    0.0f,
                    Vector2.Zero,
                    0.7f,
                    SpriteEffects.None,
                    0.0f
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Accelerating and breaking is achieved by",
                    new Vector2(20, 180),
                    Color.White,
                    0.0f,
                    Vector2.Zero,
                    0.7f,
                    SpriteEffects.None,
                    0.0f
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "touching the screen.",
                    new Vector2(20, 210),
                    Color.White,
                    0.0f,
                    Vector2.Zero,
                    0.7f,
                    SpriteEffects.None,
                    0.0f
                    );
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(600, 210, 200, 60), Color.Black * 0.4f);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Configure",
                    new Vector2(622, 222),
                    Color.Black
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Configure",
                    new Vector2(620, 220),
                    Color.Yellow
                    );

                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 290, 800, 180), Color.Black * 0.4f);
                if (Parent.UseAccelerometer == false)
                {
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "> > Touch Only",
                        new Vector2(22, 302),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "> > Touch Only",
                        new Vector2(20, 300),
                        Color.White
                        );
                }
                else
                {
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Touch Only",
                        new Vector2(22, 302),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Touch Only",
                        new Vector2(20, 300),
                        Color.White
                        );
                }
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Exclusive use of the touch screen to control",
                    new Vector2(20, 340),
                    Color.White,
                    0.0f,
                    Vector2.Zero,
                    0.7f,
                    SpriteEffects.None,
                    0.0f
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "your rider and bike.",
                    new Vector2(20, 370),
                    Color.White,
                    0.0f,
                    Vector2.Zero,
                    0.7f,
                    SpriteEffects.None,
                    0.0f
                    );
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(600, 410, 200, 60), Color.Black * 0.4f);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Configure",
                    new Vector2(622, 422),
                    Color.Black
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Configure",
                    new Vector2(620, 420),
                    Color.Yellow
                    );
            }
        }
        /// <summary>
        /// Completion callback for a Guide message box. EndShowMessageBox gives the index of the
        /// pressed button, or null when the box is dismissed without a choice. Only index 0, the
        /// first button, goes on to Activity1.TryBuy.
        /// </summary>
        public void OnBuyRequest(IAsyncResult result)
        {
            int? choice = Guide.EndShowMessageBox(result);

            // Check that they made a choice.
            if (choice == 0 && choice != null)
            {
                Activity1.TryBuy();
            }
        }
        /// <summary>
        /// Runs once per update while the bike picker is open. It advances the slide animation,
        /// handles leaving the screen, reacts to taps and flicks that change CurrentBike, and then
        /// checks the buy strip and the start area.
        /// </summary>
        public void UpdateBikeSelect()
        {
            //Updates Bike offset
            if (BikeOffsetVel > 0)
            {
                BikeOffsetVel -= 2;
                BikeOffset -= 40;
            }
            else if (BikeOffsetVel < 0)
            {
                BikeOffsetVel += 2;
                BikeOffset += 40;
            }
            //Allows user to go back
            if (Parent.kb.IsKeyDown(Keys.Back) || Parent.Pad1.IsButtonDown(Buttons.Back) == true)
            {
                SelectingBike = false;
                Parent.GameMode = false;
            }
            // While at least one touch point is down and the profile's PrimaryKey equals either of
            // two fixed keys, every Collected flag of every token is set to true.
            if (Parent.gameMouse.Points.Count >= 1)
            {
                if (Parent.ProfileOne.PrimaryKey != null)
                {
                    if (Parent.ProfileOne.PrimaryKey == "7-Trophy000000$devprofile" ||
                        Parent.ProfileOne.PrimaryKey == "hd7-t000000000$testprofile")
                    {
                        for (int index = 0; index < TokenHandler.Tokens.Count;index++)
                        {
                            for (int index2 = 0; index2 < TokenHandler.Tokens[index].Collected.Count; index2++)
                            {
                                TokenHandler.Tokens[index].Collected[index2] = true;
                            }
                        }
                    }
                }
            }
            //Flags
            bool PowerFlag = false;
            // PowerFlag records that this update already changed the bike. Later it blocks the buy
            // and start checks, so one tap cannot both scroll and start a game. A right flick
            // steps back one bike and a left flick steps forward, the same as the arrow hit areas
            // at the screen edges.
            if (Parent.gameMouse.Clicked_Left() || Parent.gameMouse.FlickLeft || Parent.gameMouse.FlickRight)
            {
                Point MousePoint = new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y);
                if (new Rectangle(0, 310, 200, 70).Contains(MousePoint) || Parent.gameMouse.FlickRight)
                {
                    // CurrentBike is kept between 0 and _BikeSet.Length - 1. At either end the
                    // input is ignored and PowerFlag stays false.
                    if (CurrentBike > 0)
                    {
                        CurrentBike--;
                        BikeOffsetVel += 20;
                        if (Parent.GameMusic.IsMute == false)
                        {
                            Parent.Soundsystem.EffectSystem.Ui_Move.Play();
                        }
                        PowerFlag = true;
                    }
                }
                // Right-hand hit area or a left flick moves to the next bike. The velocity drops
                // by 20, so BikeOffset grows by 400 over the next 10 updates and the next bike
                // slides into the centre.
                if (new Rectangle(670, 310, 200, 170).Contains(MousePoint) || Parent.gameMouse.FlickLeft)
                {
                    if (CurrentBike < Parent._BikeSet.Length - 1)
                    {
                        CurrentBike++;
                        BikeOffsetVel -= 20;
                        if (Parent.GameMusic.IsMute == false)
                        {
                            Parent.Soundsystem.EffectSystem.Ui_Move.Play();
                        }
                        PowerFlag = true;
                    }
                }
                // Tapping the neighbouring bike image on the right or left also scrolls to it. The
                // bounds and velocity change match the arrows, but no move sound is played.
                if (new Rectangle(540, 130, 210, 130).Contains(MousePoint))
                {
                    if (CurrentBike < Parent._BikeSet.Length - 1)
                    {
                        CurrentBike++;
                        BikeOffsetVel -= 20;
                        PowerFlag = true;
                    }
                }
                if (new Rectangle(45, 130, 210, 130).Contains(MousePoint))
                {
                    if (CurrentBike > 0)
                    {
                        BikeOffsetVel += 20;
                        CurrentBike--;
                        PowerFlag = true;
                    }
                }
            }
            // The buy and start checks run only on a left click, and only when no bike change
            // happened in this update.
            if (PowerFlag == false)
            {
                if (Parent.gameMouse.Clicked_Left() == true)
                {
                    // Any click in the bottom strip, y 405 to 480, calls Activity1.TryBuy,
                    // whatever the mode or the bike.
                    if (new Rectangle(0, 405, 800, 75).Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y)))
                    {
                        Activity1.TryBuy();
                    }
                    // A click on the centre bike starts a run. Outside demo mode every bike passes
                    // the first check; in demo mode only bikes whose _Tokens_Req is below 2 pass.
                    // The bike must also need no more than LevelsCompleted.Count. For example, a
                    // bike needing 5 stays unplayable with 4 completed levels.
                    if (new Rectangle(280, 120, 260, 220).Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y)))
                    {
                        if(Parent.DemoMode == false || Parent._BikeSet[(int)CurrentBike]._Tokens_Req < 2)
                        {
                            if (LevelsCompleted.Count >= Parent._BikeSet[(int)CurrentBike]._Tokens_Req)
                            {
                                //Start Game
                                SelectingBike = false;
                                // Marking the bike as used stops DrawBikeSelect from flashing the
                                // New label over it.
                                UsedBikes[CurrentBike] = true;
                                // Raises the flag for the level-loading thread, then picks the
                                // sound mode from Level_Editor_Texture_Set. Sets 0 and 2 use
                                // game1; set 1 and any other value use game2.
                                Parent._Thread_LoadLevelStart = true;
                                if (Parent.Level_Editor_Texture_Set == 0)
                                {
                                    Parent.Soundsystem.setmode("game1");
                                }
                                else if (Parent.Level_Editor_Texture_Set == 1)
                                {
                                    Parent.Soundsystem.setmode("game2");
                                }
                                else if (Parent.Level_Editor_Texture_Set == 2)
                                {
                                    Parent.Soundsystem.setmode("game1");
                                }
                                else
                                {
                                    Parent.Soundsystem.setmode("game2");
                                }
                                
                                Parent.GameMode = true;
                                Parent.GameMusic.ChangePlayList("game");
                                Parent.GhostLevelData.LoadGhostRun();
                                Parent.GhostLevelData.ClearTemp();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the picker each frame: the New banner, the flashing arrows, every bike in a
        /// horizontal strip scrolled by BikeOffset, the star ratings of the current bike, the
        /// overlay texture and, for a bike that cannot be played, the reason why. It also advances
        /// BikeFlashTimer and recomputes NewBikesAvalible and NotAvialibeInFree, so it changes
        /// state as well as drawing.
        /// </summary>
        public void DrawBikeSelect()
        {
            //Draw Bikes
            BikeFlashTimer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            // BikeFlashTimer counts elapsed milliseconds and wraps at 511, a cycle of about half a
            // second. FlashTrans turns it into a triangle wave that rises from 0 to 255 and falls
            // back. For example, 100 ms gives 100, and 300 ms gives 511 - 300 = 211.
            if (BikeFlashTimer > 511)
            {
                BikeFlashTimer -= 511;
            }

            byte FlashTrans = (byte)BikeFlashTimer;
            if (BikeFlashTimer > 255)
            {
                FlashTrans = (byte)(511 - BikeFlashTimer);
            }
            TokenHandler.GetNumberOfCollectedTokens();

            // The banner uses the value left by the previous frame. The loop below resets
            // NewBikesAvalible and sets it again only when it draws an unlocked, unused bike, so
            // the banner trails any change by one frame.
            if (NewBikesAvalible == true)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 0, 800, 40), Color.Black * 0.4f);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "New Bikes are available",
                    new Vector2(202,4),
                    Color.Black
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "New Bikes are available",
                    new Vector2(200, 2),
                    Color.White
                    );
            }
            // Each arrow shows only when a bike exists in that direction. Its alpha is |255 -
            // timer| / 256: close to 1 at the start and end of the cycle and 0 at 255 ms. The
            // arrows therefore pulse opposite to the New label, which peaks at 255 ms.
            if (CurrentBike < Parent._BikeSet.Length - 1)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, ">",
                                new Vector2(700, 350),
                                Color.White * Math.Abs((255 - BikeFlashTimer) / 256)
                                );
            }
            if (CurrentBike > 0)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "<",
                                new Vector2(60, 350),
                                Color.White * Math.Abs((255 - BikeFlashTimer) / 256)
                                );
            }
            NewBikesAvalible = false;
            // Bikes sit 400 units apart before the whole position is scaled by 0.625. When
            // BikeOffset equals CurrentBike * 400, the current bike lands at x (80 + 400) * 0.625
            // = 300, and its neighbours sit 250 pixels to either side. Locked bikes are drawn as
            // black silhouettes, 10 units lower before scaling than unlocked ones.
            for (int index = 0; index < Parent._BikeSet.Length; index++)
            {
                if (LevelsCompleted.Count < Parent._BikeSet[index]._Tokens_Req)
                {
                    Parent.guiBatch.Draw(BikesTextures[Parent._BikeSet[index]._TextureId],
                    new Vector2(80 + index * 400 - BikeOffset + 400, 230) * 0.625f,
                    Color.Black
                    );
                }
                else
                {
                    Parent.guiBatch.Draw(BikesTextures[Parent._BikeSet[index]._TextureId],
                    new Vector2(80 + index * 400 - BikeOffset + 400, 220) * 0.625f,
                    Color.White
                    );
                    // An unlocked bike that has never been started gets a pulsing New label, with
                    // FlashTrans / 255 as its alpha. Only this case sets NewBikesAvalible for the
                    // next frame's banner.
                    if (UsedBikes[index] == false)
                    {
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "New",
                                new Vector2(180 + ((index + 1) * 403) - BikeOffset, 273) * 0.625f,
                                new Color(0, 0, 0) * (FlashTrans / 255f)
                                );
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "New",
                                new Vector2(180 + ((index + 1) * 400) - BikeOffset, 270) * 0.625f,
                                new Color(255, 255, 0) * (FlashTrans / 255f)
                                );
                        NewBikesAvalible = true;
                    }
                }
            }
            //Allow To play (Draw Star)
            bool AllowedToPlay = true;
            Color BodyDrawColour = Color.White;
            Color ShadowColour = Color.Black;
            // In free or demo mode, the current bike is greyed out and blocked when it needs more
            // than LevelsCompleted.Count or more than 2. NotAvialibeInFree is set only in free
            // mode, for bikes needing more than 2. Outside both modes AllowedToPlay stays true, so
            // the start label and full-colour stars show for every bike and no lock message is
            // drawn.
            NotAvialibeInFree = false;
            if (Parent.FreeMode == true || Parent.DemoMode == true)
            {
                if (Parent._BikeSet[CurrentBike]._Tokens_Req > LevelsCompleted.Count || Parent._BikeSet[CurrentBike]._Tokens_Req > 2 )
                {
                    BodyDrawColour = new Color(255, 255, 255) * 0.5f;
                    ShadowColour = new Color(0, 0, 0) * 0.5f;
                    AllowedToPlay = false;
                    if (Parent.FreeMode == true && Parent._BikeSet[CurrentBike]._Tokens_Req > 2)
                    {
                        NotAvialibeInFree = true;
                    }
                }
            }
            // The Start Game label appears only when the bike may be played; the stat labels below
            // always appear, greyed through BodyDrawColour and ShadowColour when it may not.
            if (AllowedToPlay == true)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Start Game",
                    new Vector2(333, 273),
                    Color.Black
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Start Game",
                           new Vector2(330, 270),
                           Color.White
                           );
            }
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Acceleration",
                new Vector2(210, 342),
                ShadowColour
                );

            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Acceleration",
                new Vector2(208, 340),
                BodyDrawColour
                );
            // Each rating maps a bike stat onto an eight-star scale. Acceleration is divided by
            // 1,200,000, so 450,000 gives 3.0 stars. The loop runs from 0 through (int)Stars
            // inclusive, and a fractional part crops the last star to that fraction of its width,
            // three pixels right of the full-star slot. For 3.5 stars, indices 0 to 2 are full
            // stars at x 390, 416 and 442, and index 3 is half a star at x 471. For a whole value
            // such as 3.0, StarPart is 0 and index 3 is drawn as a fourth full star.
            float Stars = ((Parent._BikeSet[CurrentBike]._Acceleration / 1200000.0f) * 8.0f);
            float StarPart = Stars - (int)Stars;
            for (int index = 0; index <= (int)Stars; index++)
            {
                Color Col = new Color(255, 0, 0);
                if (AllowedToPlay == false)
                {
                    Col = new Color(255, 255, 255) * 0.5f;
                }
                if (StarPart != 0.0f && index == (int)Stars)
                {
                    Parent.guiBatch.Draw(TextureStar, new Vector2((393 + (26 * index)), 342), new Rectangle(0, 0, (int)(TextureStar.Width * StarPart), TextureStar.Height), Col);
                }
                else
                {
                    Parent.guiBatch.Draw(TextureStar, new Vector2((390 + (26 * index)), 342), Col);
                }
            }

            //(Draw Star)
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Top Speed",
                new Vector2(210, 368),
                ShadowColour
                );
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Top Speed",
                new Vector2(208, 366),
                BodyDrawColour
                );
            // Top speed uses a full scale of 160, so a top speed of 100 gives 5.0 stars. The stars
            // are drawn in orange the same way as acceleration, half-transparent white when the
            // bike may not be played.
            Stars = ((Parent._BikeSet[CurrentBike]._Top_Speed / 160.0f) * 8.0f);
            StarPart = Stars - (int)Stars;
            for (int index = 0; index <= (int)Stars; index++)
            {
                Color Col = new Color(255, 138, 0);
                if (AllowedToPlay == false)
                {
                    Col = new Color(255, 255, 255) * 0.5f;
                }
                if (StarPart != 0.0f && index == (int)Stars)
                {
                    Parent.guiBatch.Draw(TextureStar, new Vector2((393 + (26 * index)), 366), new Rectangle(0, 0, (int)(TextureStar.Width * StarPart), TextureStar.Height), Col);
                }
                else
                {
                    Parent.guiBatch.Draw(TextureStar, new Vector2((390 + (26 * index)), 366), Col);
                }
            }
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Handling",
                new Vector2(210, 393),
                ShadowColour
                );
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Handling",
                new Vector2(208, 390),
                BodyDrawColour
                );

            // Handling uses a full scale of 24,000, so 9,000 gives 3.0 stars, drawn in yellow.
            Stars = ((Parent._BikeSet[CurrentBike]._Handling / 24000f) * 8.0f);
            StarPart = Stars - (int)Stars;
            for (int index = 0; index <= (int)Stars; index++)
            {
                Color Col = new Color(255, 210, 0);
                if (AllowedToPlay == false)
                {
                    Col = new Color(255, 255, 255) * 0.5f;
                }
                if (StarPart != 0.0f && index == (int)Stars)
                {
                    Parent.guiBatch.Draw(TextureStar, new Vector2((393 + (26 * index)), 391), new Rectangle(0, 0, (int)(TextureStar.Width * StarPart), TextureStar.Height), Col);
                }
                else
                {
                    Parent.guiBatch.Draw(TextureStar, new Vector2((390 + (26 * index)), 391), Col);
                }
            }

            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Boost",
                new Vector2(210, 418),
                ShadowColour
                );
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                "Boost",
                new Vector2(208, 415),
                BodyDrawColour
                );

            // Boost uses a full scale of 3,200. A boost length of exactly zero shows 'not
            // available' in orange-red instead of stars.
            Stars = ((Parent._BikeSet[CurrentBike]._Boost_Length / 3200f) * 8.0f);
            if (Stars == 0.0f)
            {
                //Draw Not Available
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                    "not available",
                    new Vector2(391, 418),
                    new Color(0, 0, 0),
                    0.0f,
                    Vector2.Zero,
                    0.8f,
                    SpriteEffects.None,
                    0.0f
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,
                    "not available",
                    new Vector2(390, 415),
                    Color.OrangeRed,
                    0.0f,
                    Vector2.Zero,
                    0.8f,
                    SpriteEffects.None,
                    0.0f
                    );
            }
            else
            {
                StarPart = Stars - (int)Stars;
                for (int index = 0; index <= (int)Stars; index++)
                {
                    Color Col = new Color(0, 180, 255);
                    // The first bike's boost stars are dimmed to 40% black. The lock check that
                    // follows takes precedence and replaces that colour with half-transparent
                    // white.
                    if (CurrentBike == 0)
                    {
                        Col = Color.Black * 0.4f;
                    }
                    if (AllowedToPlay == false)
                    {
                        Col = new Color(255, 255, 255) * 0.5f;
                    }
                    if (StarPart != 0.0f && index == (int)Stars)
                    {
                        Parent.guiBatch.Draw(TextureStar, new Vector2((393 + (26 * index)), 418), new Rectangle(0, 0, (int)(TextureStar.Width * StarPart), TextureStar.Height), Col);
                    }
                    else
                    {
                        Parent.guiBatch.Draw(TextureStar, new Vector2((390 + (26 * index)), 418), Col);
                    }
                }
            }
            // The bike-select overlay texture is drawn at the origin after all the stats.
            Parent.guiBatch.Draw(TextureBikeSelect, Vector2.Zero, Color.White);
            //Logic For showing selected bike

            if (AllowedToPlay == false)
            {
                // A bike that may not be played gets one message, checked in this order: the demo
                // notice when in demo mode and the bike needs more than 2, then the free-mode
                // notice, and otherwise the level hint. The paid-version prompt sits inside the
                // bottom strip that UpdateBikeSelect treats as a buy click. Each return ends the
                // method, so only one message is drawn.
                if(Parent.DemoMode == true && Parent._BikeSet[CurrentBike]._Tokens_Req > 2)
                {
                    //Draw Not Avaliable in Demo 
                    Parent.guiBatch.Draw(Parent.Menus.BlackLevel, new Rectangle(0, 345, 800, 50), Color.Black * 0.4f);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Bike Is Not Available In Demo Version",
                        new Vector2(102, 353),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Bike Is Not Available In Demo Version",
                        new Vector2(100, 351),
                        Color.White
                        );
                    Parent.guiBatch.Draw(Parent.Menus.BlackLevel, new Rectangle(170, 405, 460, 50), Color.Black * 0.4f);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Click here for paid version",
                        new Vector2(182,413),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Click here for paid version",
                        new Vector2(180, 411),
                        Color.White
                        );
                    return;
                }
                if (NotAvialibeInFree == true)
                {
                   
                    //Draw Not Avaliable in Free 
                    Parent.guiBatch.Draw(Parent.Menus.BlackLevel, new Rectangle(0, 345, 800, 50), Color.Black * 0.4f);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Bike Is Not Available In Free Version",
                        new Vector2(102, 353),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Bike Is Not Available In Free Version",
                        new Vector2(100, 351),
                        Color.White
                        );
                    Parent.guiBatch.Draw(Parent.Menus.BlackLevel, new Rectangle(170, 405, 460, 50), Color.Black * 0.4f);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Click here for paid version",
                        new Vector2(182, 413),
                        Color.Black
                        );
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Click here for paid version",
                        new Vector2(180, 411),
                        Color.White
                        );
                    return;
                }
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Complete More Levels",
                       new Vector2(202, 353),
                       Color.Black
                       );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Complete More Levels",
                       new Vector2(202, 353),
                       Color.Black
                       );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "To Unlock This Bike",
                       new Vector2(233, 393),
                       Color.Black
                       );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "To Unlock This Bike",
                       new Vector2(233, 393),
                       Color.Black
                       );
            }
        }
        /// <summary>
        /// Draws a status strip 40 pixels tall, with its top at 440 - ScaleHeight. Loading takes
        /// precedence over saving, and either state replaces the leaderboard text.
        /// </summary>
        public void DrawNetworkStatus()
        {
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 440 - Parent.ScaleHeight, 800, 40), Color.Black * 0.2f);
            if (Parent.GloableScores.IsLoading == true || Parent.ProflieSaving.IsLoading == true)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Loading ...",
                    new Vector2(50, 442 - Parent.ScaleHeight),
                    Color.White
                    );
                return;
            }
            if (Parent.GloableScores.IsSaving == true || Parent.ProflieSaving.IsSaving == true)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Saving ... DO NOT EXIT THE APPLICATION!",
                    new Vector2(52, 444 - Parent.ScaleHeight),
                    Color.Black
                    );
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Saving ... DO NOT EXIT THE APPLICATION!",
                    new Vector2(50, 442 - Parent.ScaleHeight),
                    Color.Red
                    );
                // LastOutput is cleared on every frame spent saving, so the leaderboard text shown
                // after saving ends starts without an old message.
                SeverLeaderboard.LastOutput = "";
                return;
            }
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, SeverLeaderboard.Output,
                    new Vector2(10, 445 - Parent.ScaleHeight),
                    Color.White
                    );
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, SeverLeaderboard.LastOutput,
                    new Vector2(400, 445 - Parent.ScaleHeight),
                    Color.White
                    );
            // Bandwidth is divided by 1024 and shown with kb appended; 3072 appears as 3kb.
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (SeverLeaderboard.BandWidthUsed / 1024) + "kb",
                    new Vector2(700, 445 - Parent.ScaleHeight),
                    Color.White
                    );
        }
        /// <summary>
        /// Paces leaderboard uploads, sending at most one score per call. While SendScores is false
        /// it only adds up dt; once the total passes WaitBetweenSendScores it resets the counters
        /// and starts a pass. A pass first drains EliteScoresToSendToSever from the front, then
        /// walks MedalHandler.Pb one index per call. Nothing happens until SeverLeaderboard.Ready
        /// is true, and the wait timer does not advance in the meantime.
        /// </summary>
        public void SendScoresToSever(float dt)
        {
            if (SeverLeaderboard.Ready == false)
            {
                return;
            }
            if (SendScores == true)
            {
                //if one of the scores is a elite score send that.
                if(EliteScoresToSendToSever.Count > 0)
                {
                    // Elite scores go first, one per call. The return keeps the personal-best
                    // index from moving until the elite queue is empty, and each entry is removed
                    // right after SendScore is called.
                    SeverLeaderboard.SendScore(
                             EliteScoresToSendToSever[0].leaderboard,
                             EliteScoresToSendToSever[0].name,
                             EliteScoresToSendToSever[0].score,
                             Parent.ProfileOne.PrimaryKey);
                    EliteScoresToSendToSever.RemoveAt(0);
                    return;
                }
                // This check ends a pass at once when Pb is empty. Otherwise an entry is sent only
                // if it is flagged SendToSever and has a nonzero LvlTime, and a skipped entry
                // still uses up a call. With three entries, calls handle indices 0, 1 and 2; after
                // the third call LastScoreSent becomes 3 and the pass ends.
                if (LastScoreSent >= MedalHandler.Pb.Count)
                {
                    SendScores = false;
                    SeverLeaderboard.LastOutput = "";
                }
                else if (MedalHandler.Pb[LastScoreSent].SendToSever == true && MedalHandler.Pb[LastScoreSent].LvlTime != 0.0f)
                {
                    // The index is copied to SeverLeaderboard before the send, and the profile's
                    // gamertag and PrimaryKey are passed along with the score.
                    SeverLeaderboard.LastScoreSent = LastScoreSent;
                    MedalHandler.Pb[LastScoreSent].SendScoreToSever(Parent.ProfileOne.gamertag, Parent.ProfileOne.PrimaryKey);
                    NumberOfScoresSent++;
                }
                LastScoreSent++;
                if(LastScoreSent >= MedalHandler.Pb.Count)
                {
                    SendScores = false;
                    SeverLeaderboard.LastOutput = "";
                }
            }
            else
            {
                // dt adds up between passes. For example, with a wait of 30 and a dt of 0.5 per
                // call, the total first exceeds 30 on the 61st call, and that call starts a new
                // pass from index 0.
                TimeSinceLastSentScores += dt;
                if (TimeSinceLastSentScores > WaitBetweenSendScores)
                {
                    TimeSinceLastSentScores = 0.0f;
                    SendScores = true;
                    LastScoreSent = 0;
                    NumberOfScoresSent = 0;
                }
            }
        }
    }
}
#endregion
