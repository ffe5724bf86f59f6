/*
 * Draws and handles input for the splash screen, main menu, options, settings and control setup
 * screens, and handles the end of a level. Input works by testing the mouse or touch position
 * against fixed screen rectangles on a left click. Menu state is kept in shared fields such as
 * CurrentMenu, ShowOptions, Current_Opt_Menu, LogoOffset and OptPos. OnCompleteLevel compares the
 * run with the stored personal best for the active game mode and awards medals. It does not send
 * anything itself: when the run is better, it sets request flags on Parent through AddSpeedRun and
 * GetTop50, then clears every game mode flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        public void DrawMainMenu()
        {
            // The Buy button slides sideways by LogoOffset, while the tip box and the three bottom
            // buttons slide upward by subtracting LogoOffset from their Y.
            Parent.guiBatch.Draw(BlackLevel,new Rectangle(40 + (int)LogoOffset,0,195,55), Color.White * .4f);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Buy",new Vector2(100+LogoOffset,8),Color.White);

            Parent.guiBatch.Draw(BlackLevel, new Rectangle(200 , 250 - (int)LogoOffset, 400, 100), Color.White * .4f);
            // Each tip line is drawn twice, first in black and 2 px right and down, then in white
            // on top, which gives a drop shadow; swapping the order would hide the white text.
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Tip: if you get lag try turning", new Vector2(237 , 272 - LogoOffset), Color.Black,0,Vector2.Zero,.85f,SpriteEffects.None,0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "the graphics down in the options.", new Vector2(207 , 302 - LogoOffset), Color.Black,0,Vector2.Zero,.85f,SpriteEffects.None,0);


            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Tip: if you get lag try turning", new Vector2(235, 270  - LogoOffset), Color.White,0,Vector2.Zero,.85f,SpriteEffects.None,0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "the graphics down in the options.", new Vector2(205, 300  - LogoOffset), Color.White,0,Vector2.Zero,.85f,SpriteEffects.None,0);
            
            
            // The three bottom buttons are 200x60 each, placed at x = 40, 300 and 560, which is
            // 260 px apart.
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(40, 390 - (int)LogoOffset, 200, 60), Color.White * .4f);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Play", new Vector2(100, 400  - LogoOffset), Color.White);
            
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(300, 390 - (int)LogoOffset, 200, 60), Color.White * .4f);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Options", new Vector2(340, 400  - LogoOffset), Color.White);
            
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(560, 390 - (int)LogoOffset, 200, 60), Color.White * .4f);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Exit", new Vector2(630, 400  - LogoOffset), Color.White);
        }
        public void UpdateMainMenu()
        {

            // Every hit box is tested on its own, so a click runs each branch whose rectangle
            // contains the point.
            if (Parent.gameMouse.Clicked_Left())
            {
                int MouseX = (int)Parent.gameMouse.pos.X;
                int MouseY = (int)Parent.gameMouse.pos.Y;
                Point MousePoint = new Point(MouseX,MouseY);
                // The Buy hit box uses the same LogoOffset-shifted rectangle as the drawn button,
                // so it follows the button as it slides.
                if(new Rectangle(40 + (int)LogoOffset,0,195,55).Contains(MousePoint))
                {
                    Activity1.TryBuy();
                }
                // The Play, Options and Exit hit boxes are tested at a fixed y of 390, which lines
                // up with the drawn buttons when LogoOffset is 0.
                if (new Rectangle(40, 390, 200, 60).Contains(MousePoint))
                {
                    CurrentMenu = "stageselect";
                }

                if (new Rectangle(300, 390, 200, 60).Contains(MousePoint))
                {
                    // SetOptions puts the option labels back off screen to the left, so they slide
                    // in again each time the menu opens.
                    SetOptions();
                    ShowOptions = true;
                }
                if (new Rectangle(560, 390, 200, 60).Contains(MousePoint))
                {
                    Parent.Exit();
                }
            }
        }
        /// <summary>
        /// Clearing _Has_Got_Getting_Top_50 marks any earlier result as stale, so the top-50
        /// request for this level is seen as still pending.
        /// </summary>
        public void GetTop50(string thecurrentlevel)
        {
            Parent._Req_thecurrentlevel = thecurrentlevel;
            Parent._Req_Get_Top_50 = true;
            Parent._Has_Got_Getting_Top_50 = false;
        }

        /// <summary>
        /// A negative score is made positive, and a zero score is never queued. If a score request
        /// is already pending, the new one is dropped, although the send timer is still reset.
        /// Math.Abs throws OverflowException for long.MinValue.
        /// </summary>
        public void AddSpeedRun(string thecurrentlevel, long score)
        {
            if (score < 0)
            {
                score = Math.Abs(score);
            }
            TimeSinceLastSentScores = WaitBetweenSendScores;
            if (!Parent._Req_Add_Score && score != 0)
            {
                Parent._Req_Add_Score = true;
                Parent._Req_Score_To_Add = score;
                // The level key is stored in lower case, so the same level always maps to one key
                // whatever its case.
                Parent._Req_thecurrentlevel = thecurrentlevel.ToLower();
            }

        }

        public void DrawPlayMenu()
        {

        }     
        public void DrawSplashScreen()
        {
            
            
            
            // The splash texture is drawn at the origin at its own size.
            Parent.guiBatch.Draw(TextureSplashScreen,Vector2.Zero, Color.White);


            // Three 800x80 bands made from a 1x1 source rectangle, tinted black at 40%, sit behind
            // the welcome line (y 0), Change Profile (y 90) and Tap here to start (y 330).
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 90, 800, 80), new Rectangle(0, 0, 1, 1), Color.Black * .4f);
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 330, 800, 80), new Rectangle(0, 0, 1, 1), Color.Black * .4f);
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 0, 800, 80), new Rectangle(0, 0, 1, 1), Color.Black*.4f);


            // The text is centred on the 800-wide screen with x = 400 - width/2; a 300 px wide
            // string gives x = 250, and its black shadow is drawn at 252.
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Welcome " + Parent.ProfileOne.gamertag, new Vector2(400 - Parent.FontPack.DebugFontLarge.MeasureString("Welcome " + Parent.ProfileOne.gamertag).X / 2 + 2, 32), Color.Black);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Welcome " + Parent.ProfileOne.gamertag, new Vector2(400 - Parent.FontPack.DebugFontLarge.MeasureString("Welcome " + Parent.ProfileOne.gamertag).X / 2, 30), Color.OrangeRed);
            // The black copies are drawn 3 px down and right before the orange text so that they
            // show as shadows.
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Change Profile", new Vector2(203, 103), Color.Black);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Tap here to start", new Vector2(173, 343), Color.Black);
            
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Change Profile", new Vector2(200, 100), Color.Orange);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Tap here to start", new Vector2(170, 340), Color.Orange);
        }
        public void UpdateSplashScreen()
        {
            // Back counts only on the frame it goes from released to pressed, so holding it does
            // not fire again.
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed && Parent.LastPad1.Buttons.Back == ButtonState.Released)
            {
                Parent.ProfileOne.SelectingProfile = true;
            }
            if (Parent.gameMouse.Clicked_Left())
            {
                int MouseX = (int)Parent.gameMouse.pos.X;
                int MouseY = (int)Parent.gameMouse.pos.Y;

                // The Change Profile hit box covers x 200–600 and y 80–180. The AskForReview
                // counter goes up only outside demo mode.
                if(new Rectangle(200, 80,400 ,100).Contains(new Point(MouseX,MouseY))){
                     Parent.ProfileOne.SelectingProfile = true;
                    if (!Parent.DemoMode)
                    {
                        AskForReview++;
                    }
                }

                if (new Rectangle(170, 320, 460, 100).Contains(new Point(MouseX, MouseY)))
                {
                    // Starting the game resets the per-run player statistics and the HUD flags,
                    // switches to the main menu and asks for the profile to load.
                    Parent.gameMouse.update(ref Parent.camera);
                    CurrentBike = 0;
                    Parent.Player1._Crashes = 0;
                    Parent.Player1._Engine_Blowups = 0;
                    Parent.Player1._Time_Spent = 0;
                    Parent.Player1._Number_Of_Attemps = 0;
                    Parent.Player1._RankingPoints = 0;
                    Parent.Player1._BonesBroken = 0;
                    Parent.HUDBoostBar = 0;
                    Parent.HUDTiltMeter = false;
                    Parent.HUDTime = true;
                    Parent.HUDTokens = true;
                    Parent._Showing_Tutorial_Number = 0;
                    CurrentMenu = "mainmenu";
                    Parent.LoadProfile = true;
                    // Copying the current input into the last-frame state means the press that
                    // started the game is not seen as a new press by edge checks on the next
                    // frame.
                    Parent.lastkb = Parent.kb;
                    Parent.LastPad1 = Parent.Pad1;
                    Parent.MessageBoxHander.ConfirmIcon = Parent.Content.Load<Texture2D>("imgs\\gui\\ConfirmBox");
                    Parent.MessageBoxHander.ContinuIcon = Parent.Content.Load<Texture2D>("imgs\\gui\\Continuebox");
                }
            }

            // Each of the four pads is checked in order, so if several press A in one frame the
            // highest index becomes the controller.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                if (GamePad.GetState(i).Buttons.A == ButtonState.Pressed)
                {
                    Parent.ProfileOne.Controler = i;
                }
            }
        }
        public void OnCompleteLevel(bool showleaderbaord)
        {
            // The level is added to the completed list before any scoring, and
            // AddtoCompleatedLevels skips duplicates.
            AddtoCompleatedLevels(CurrentLevel);
            // TimeSpan(0,0,0,0,n) is n milliseconds, so each collected medal takes 1 ms off the
            // timer; with 3 medals, 45000 ms becomes 44997 ms.
            Parent.Game_Time_Trial_Mode_Timer -= new TimeSpan(0, 0, 0, 0, NumberOfCollectedMedals);
            if (Parent.Player1.Score < 0)
            {
                Parent.Player1.Score = 0;
            }
            havebetterscore = false;
            // In Long Jump, Wheely, Flip and Coin Dash a higher value than GetPbGame is better.
            // Spinner counts a higher timer than GetPbTime as better, and the default time trial
            // needs a lower time.
            if (Parent.GameMode_LongJump)
            {
                if (Parent.GameMode_Distance > MedalHandler.GetPbGame(CurrentLevel))
                {
                    havebetterscore = true;
                }
            }
            else if (Parent.GameMode_Wheely)
            {
                if (Parent.Player1.Score > MedalHandler.GetPbGame(CurrentLevel))
                {
                    havebetterscore = true;
                }
            }
            else if (Parent.GameMode_Flip)
            {
                if (Parent.Player1.Flip_Counter > MedalHandler.GetPbGame(CurrentLevel))
                {
                    havebetterscore = true;
                }
            }
            else if (Parent.GameMode_Coin_Dash)
            {
                if (Parent.GameMode_Coins_Collected > MedalHandler.GetPbGame(CurrentLevel))
                {
                    havebetterscore = true;
                }
            }
            else if (Parent.GameMode_Spinner)
            {
                if (Parent.Game_Time_Trial_Mode_Timer > MedalHandler.GetPbTime(CurrentLevel))
                {
                    havebetterscore = true;
                }
            }
            else  //they were playing a time trial game so they had better have a better time :|
            {
                if (Parent.Game_Time_Trial_Mode_Timer < MedalHandler.GetPbTime(CurrentLevel))
                {
                    havebetterscore = true;
                }
            }
            // A stored game best of 0 is treated as no record, so any run counts as better; this
            // check uses GetPbGame whatever the mode.
            if (MedalHandler.GetPbGame(CurrentLevel) == 0)
            {
                havebetterscore = true;
            }
            // SendScores is set after every completed level, not only after a better run.
            SendScores = true;
            LastScoreSent = 0;

            Parent.Soundsystem.setmode("menu");
            // Game modes pass their value to CheckGameMedals, while the time trial passes the
            // timer in milliseconds to CheckMedals; Spinner also passes milliseconds but to
            // CheckGameMedals.
            if (Parent.GameMode_LongJump)
            {
                MedalHandler.CheckGameMedals(CurrentLevel, Parent.GameMode_Distance);
            }
            else if (Parent.GameMode_Wheely)
            {
                MedalHandler.CheckGameMedals(CurrentLevel, Parent.Player1.Score);
            }
            else if (Parent.GameMode_Flip)
            {
                MedalHandler.CheckGameMedals(CurrentLevel, Parent.Player1.Flip_Counter);
            }
            else if (Parent.GameMode_Spinner)
            {
                MedalHandler.CheckGameMedals(CurrentLevel, (float)Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds);
            }
            else if (Parent.GameMode_Coin_Dash)
            {
                MedalHandler.CheckGameMedals(CurrentLevel, Parent.GameMode_Coins_Collected);
            }
            else
            {
                MedalHandler.CheckMedals(CurrentLevel, (float)Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds);
            }
            if (showleaderbaord)
            {
                SetHallofFamePos = true;
                showhalloffame = true;
                JustCompleatedLevel = true;
            }

            // A better run stops rumble, queues the score, then asks for the level's top 50.
            if (havebetterscore)
            {
                GetRank = true;
                GotRank = false;


                Parent.ProfileOne.ClearRumble();
                if (havebetterscore)
                {
                    if (Parent.GameMode_LongJump)
                    {
                        // The long casts cut off fractions, so a distance of 123.9 is sent as 123.
                        AddSpeedRun(CurrentLevel, (long)Parent.GameMode_Distance);
                    }
                    else if (Parent.GameMode_Wheely)
                    {
                        AddSpeedRun(CurrentLevel, (long)Parent.Player1.Score);
                    }
                    else if (Parent.GameMode_Flip)
                    {
                        AddSpeedRun(CurrentLevel, (long)Parent.Player1.Flip_Counter);
                    }
                    else if (Parent.GameMode_Spinner)
                    {
                        AddSpeedRun(CurrentLevel, (long)Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds);
                    }
                    else if (Parent.GameMode_Coin_Dash)
                    {
                        AddSpeedRun(CurrentLevel, Parent.GameMode_Coins_Collected);
                    }
                    else
                    {
                        AddSpeedRun(CurrentLevel, (long)Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds);
                    }
                    GetTop50(CurrentLevel);

                }
            }
            // All mode flags are cleared here, so these lines must stay after the comparisons and
            // medal checks above that read them.
            Parent.GameMode = false;
            Parent.GameMode_LongJump = false;
            Parent.GameMode_Flip = false;
            Parent.GameMode_Ball = false;
            Parent.GameMode_Wheely = false;
            Parent.GameMode_Coin_Dash = false;
            Parent.GameMode_Spinner = false;
            SaveSoon = true;
            // Going on to the next level closes the hall of fame. The index only goes up while it
            // is below 4, so the highest index is 4; after that nothing more is loaded.
            if (Parent.LoadNextLevel)
            {
                SetHallofFamePos = false;
                showhalloffame = false;
                JustCompleatedLevel = false;
                if (currentLevelSelected < 4)
                {
                    currentLevelSelected++;
                    
                    CurrentLevelName = LevelNames[currentLevelSelected];
                    Parent.LevelSavingLoading.Load(LevelsToPlay[currentLevelSelected], false);
                    CurrentLevel = LevelNames[currentLevelSelected];
                    SelectingBike = true;
                }
            }
        }
        /// <summary>
        /// Adds one generated leaderboard entry per name for every level that MedalHandler names.
        /// Each time is a random 0–69 seconds plus the level's first medal time minus 0–999 ms,
        /// which TimeSpan combines. For example, a 45000 ms medal, r = 200 and 10 s give 54800 ms.
        /// </summary>
        public void MakeScores()
        {
            Random r = new Random();
            Queue<string> MedalQueue = MedalHandler.GetNames();


            while (MedalQueue.Count > 0)
            {


                String CurLevel = MedalQueue.Dequeue();
                for (int n = 0; n < Names.Length; n++)
                {
                    Parent.GloableScores.Add_Score("fake12345678900" + Names[n].ToLower(), (float)(int)new TimeSpan(0, 0, 0, r.Next(0, 70), (int)MedalHandler.GetTimes(CurLevel)[0] - r.Next(1000)).TotalMilliseconds, CurLevel, false);
                }

            }
        }

        /// <summary>
        /// Keeps LevelsCompleted free of duplicates by checking Contains before adding.
        /// </summary>
        public void AddtoCompleatedLevels(string lvlname)
        {
            if (!LevelsCompleted.Contains(lvlname))
            {
                LevelsCompleted.Add(lvlname);
            }
        }
        /// <summary>
        /// The labels start off screen at X −300, −400, −500 and −600, so at 25 px per frame in
        /// UpdateOptions they arrive at 100 one after another: after 16 frames for the first and 28
        /// for the last.
        /// </summary>
        public void SetOptions()
        {
            ShowOptions = true;
            HideLogo = true;

            OptName[0] = "controls";
            OptPos[0] = new Vector2(-300, 100);

            OptName[1] = "audio";
            OptPos[1] = new Vector2(-400, 200);

            OptName[2] = "settings";
            OptPos[2] = new Vector2(-500, 300);

            OptName[3] = "credits";
            OptPos[3] = new Vector2(-600, 400);
        }
        public void UpdateSettings()
        {
            // Unlike other Back checks here, this one is not edge-triggered, so holding Back keeps
            // returning to the options list.
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
            {
                Current_Opt_Menu = "options";
            }


            if (Parent.gameMouse.Clicked_Left())
            {

                int MouseX = (int)Parent.gameMouse.pos.X;
                int MouseY = (int)Parent.gameMouse.pos.Y;

                // The sync-time and full-screen buttons respond only while DataOn is set, and the
                // toggle for it is the row at y 100–150.
                if(DataOn)
                {
                    // The six boxes along y 178 set sync setting 0 to 5 from left to right.
                    if (new Rectangle(18, 178, 130, 58).Contains(new Point(MouseX, MouseY)))
                    {
                        CurrentSyncTimeSetting = 0;
                    }
                    if (new Rectangle(160, 178,140, 58).Contains(new Point(MouseX, MouseY)))
                    {
                        CurrentSyncTimeSetting = 1;
                    }
                    if (new Rectangle(310, 178, 140, 58).Contains(new Point(MouseX, MouseY)))
                    {
                        CurrentSyncTimeSetting = 2;
                    }
                    if(new Rectangle(460,178,76,58).Contains(new Point(MouseX,MouseY)))
                    {
                        CurrentSyncTimeSetting = 3;
                    }
                    if (new Rectangle(548, 178, 94, 58).Contains(new Point(MouseX, MouseY)))
                    {
                        CurrentSyncTimeSetting = 4;
                    }
                    if (new Rectangle(654, 178, 94, 58).Contains(new Point(MouseX, MouseY)))
                    {
                        CurrentSyncTimeSetting = 5;
                    }

                    if (new Rectangle(310, 320, 70,80).Contains(new Point(MouseX, MouseY)))
                    { 
                        // The full-screen choice is saved to the config before ApplyChanges
                        // applies it to the graphics device.
                        Parent.IsFullScreen= true;
                        Parent.graphics.IsFullScreen = Parent.IsFullScreen;
                        Parent.ProfileOne.SaveConfig();
                        Parent.graphics.ApplyChanges();
                    }
                    if (new Rectangle(392, 322, 60, 80).Contains(new Point(MouseX, MouseY)))
                    {
                        Parent.IsFullScreen = false;
                        Parent.graphics.IsFullScreen = Parent.IsFullScreen;
                        Parent.ProfileOne.SaveConfig();
                        Guide.BeginShowMessageBox("Warning!","Playing the game with the status bar visible can lower performance. If you have any problems with performance try hiding the status bar.", new String[] { "Ok" }, 0,  MessageBoxIcon.Alert, null, null);
                        Parent.graphics.ApplyChanges();
                    }
                }

                if (new Rectangle(18, 100, 400, 50).Contains(new Point(MouseX, MouseY)))
                {
                    DataOn = !DataOn;
                }
                // The keyboard prompt opens only when no Guide dialog is visible, which avoids
                // asking for a second one while one is open.
                if (new Rectangle(300, 235, 500, 50).Contains(new Point(MouseX, MouseY)) && !Guide.IsVisible)
                {

                    string theIdentity = "";
                    if (Parent.ProfileOne.PrimaryKey == null)
                    {
                        theIdentity = "null";
                    }
                    else
                    {  
                        // The first 14 characters of the key fill the prompt, so a key shorter
                        // than 14 characters makes Substring throw ArgumentOutOfRangeException.
                        theIdentity = Parent.ProfileOne.PrimaryKey.Substring(0, 14);
                    }

                    // The entered text is passed to OnChangePrimaryKey when the prompt closes.
                    Guide.BeginShowKeyboardInput(PlayerIndex.One, "Enter new Identify ", "Please enter your original Online Name! If you do not have one press CANCEL.", theIdentity, OnChangePrimaryKey, null);
                }
            }

        }
        public void UpdateOptions()
        {
            // Credits come first: any click or Back closes them, and nothing else is updated that
            // frame.
            if (DrawCredits)
            {
                if (Parent.gameMouse.Clicked_Left())
                {
                    DrawCredits = false;
                }
                if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
                {
                    DrawCredits = false;
                }
                return;
            }
            // An open sub-menu takes over the update and returns, so the option list and the slide
            // animation pause while it is shown.
            if (Current_Opt_Menu == "controls")
            {
                UpdatecontrolsOption();
                return;
            }

            if (Current_Opt_Menu == "audio")
            {
                UpdateAudioOption();
                return;
            }

            if (Current_Opt_Menu == "settings")
            {
                UpdateSettings();


                return;
            }

            // Leaving options is edge-triggered on Back and marks the profile to be saved soon.
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed &&  Parent.LastPad1.Buttons.Back == ButtonState.Released)
            {
               ShowOptions = false;
               HideLogo = false;
               SaveSoon = true;
            }
            if (Parent.gameMouse.Clicked_Left())
            {
                int MouseX = (int)Parent.gameMouse.pos.X;
                int MouseY = (int)Parent.gameMouse.pos.Y;
                
                if (new Rectangle(400,185, 300, 100).Contains(new Point(MouseX, MouseY)))
                {
                    Parent.SavePowerMode = false;
                    // A tick is 100 ns, so 208333 ticks is about 20.83 ms per frame (48 fps); in
                    // power-saving mode, 263157 ticks is about 26.32 ms (38 fps).
                    Parent.TargetElapsedTime = TimeSpan.FromTicks(208333);
                }
                if (new Rectangle(400,315, 300, 125).Contains(new Point(MouseX, MouseY)))
                {
                    Parent.SavePowerMode = true;
                    Parent.TargetElapsedTime = TimeSpan.FromTicks(263157);
                }
                for(int i = 0; i < OptPos.Length; i++)
                {
                    // Each label's hit box is 300x60, starting 50 px left of and 10 px above its
                    // current animated position, so labels can be clicked while they slide in.
                    if (new Rectangle((int)OptPos[i].X - 50, (int)OptPos[i].Y - 10, 300, 60).Contains(new Point(MouseX, MouseY)))
                    {
                        if (i == 0)
                        {
                            Current_Opt_Menu = "controls";
                        }
                        if (i == 1)
                        {
                            Current_Opt_Menu = "audio";
                        }
                        if (i == 2)
                        {
                            Current_Opt_Menu = "settings";
                        }
                        if (i == 3)
                        {
                            DrawCredits = true;
                        }

                    }
                }
            }
            // Labels move 25 px per frame and stop once X reaches 100.
            for (int i = 0; i < OptPos.Length; i++)
            {
                if (OptPos[i].X < 100)
                {
                    OptPos[i].X += 25;
                }
            }
        }

        /// <summary>
        /// Configurcontrols picks the screen: 1 is tilt setup, 2 is touch setup, and Back sets it
        /// to 0. The texture is loaded once per layout, and LoadedTexture is cleared to force a
        /// reload.
        /// </summary>
        private void UpdateConfiguecontrols()
        {
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
            {

                Configurcontrols = 0;

            }
            if (Configurcontrols == 2)
            {
                if (!LoadedTexture)
                {
                    PhoneConfigureTexture = Parent.Content.Load<Texture2D>("imgs\\gui\\controles\\phonetouch" + TouchScreenLayout);
                    LoadedTexture = true;
                }

                if (Parent.gameMouse.Points.Count > 0)
                {
                    Point t = new Point((int)Parent.gameMouse.Points[0].Position.X, (int)Parent.gameMouse.Points[0].Position.Y);
                    if (new Rectangle(300, 80, 200, 100).Contains(t))
                    {

                        // A touch at x 300–499 maps to 5 + (x−300)/200 × 15, so the range is 5 to
                        // just under 20; x = 400 gives 12.5.
                        float sensitivity = t.X - 300;
                        sensitivity = (sensitivity / 200f) * 15 + 5;

                        // The sensitivity never goes below 5.
                        if (sensitivity < 5)
                        {
                            sensitivity = 5;
                        }
                        Parent.TouchSensitivity = sensitivity;
                    }
                }

            }
            if (Configurcontrols == 1)
            {
                if (!LoadedTexture)
                {
                    PhoneConfigureTexture = Parent.Content.Load<Texture2D>("imgs\\gui\\controles\\phonetilt" + TiltScreenLayout);
                    LoadedTexture = true;

                }
                if (Parent.gameMouse.Points.Count > 0)
                {
                    Point t = new Point((int)Parent.gameMouse.Points[0].Position.X, (int)Parent.gameMouse.Points[0].Position.Y);
                    if (new Rectangle(300, 80, 200, 100).Contains(t))
                    {

                        float sensitivity = t.X - 300;
                        sensitivity = (sensitivity / 200f) * 15 + 5;

                        if (sensitivity < 5)
                        {
                            sensitivity = 5;
                        }
                        Parent.AccelerometerSensitivity = sensitivity;
                    }


                }
                // Tapping the lower area cycles the tilt layout 1, 2, 3 and back to 1, and
                // clearing LoadedTexture makes the next frame load that layout's image.
                if (Parent.gameMouse.Clicked_Left())
                {
                    int MouseX = (int)Parent.gameMouse.pos.X;
                    int MouseY = (int)Parent.gameMouse.pos.Y;
                    if (new Rectangle(0, 190, 800, 290).Contains(new Point(MouseX, MouseY)))
                    {

                        TiltScreenLayout++;
                        LoadedTexture = false;
                        if (TiltScreenLayout > 3)
                        {
                            TiltScreenLayout = 1;
                        }
                    }
                }


            }
            else
            {
                // This branch runs for every value other than 1, including 2 and 0, and loads the
                // touch layout image if it is not loaded yet.
                if (!LoadedTexture)
                {
                    PhoneConfigureTexture = Parent.Content.Load<Texture2D>("imgs\\gui\\controles\\phonetouch" + TouchScreenLayout);
                    LoadedTexture = true;

                }
                
            
            }
        }
    }
}
