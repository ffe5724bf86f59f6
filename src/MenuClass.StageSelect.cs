/*
 * Runs the stage-select menu, its leaderboard screen and a background score sync.
 * ReciveScoresFromSever is called with a frame time and handles at most one level or stat name per
 * call, paced by a half-second countdown. It asks SeverLeaderboard to refresh stale names, then
 * queues the player's five lifetime stats and raises SendScores, which stops the walk until that
 * flag is cleared. UpdateStageSelect turns clicks into a chosen stage set and level, and drives
 * the shared values Fades, StageOffset and FadeToLevels. DrawStageSelect reads those values to
 * animate between the stage grid and the level list. UpdateHallOfFame handles input while the
 * leaderboard is shown and clamps its scroll.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using BelreRo;
using System;
using System.Collections.Generic;
using System.Linq;
using BelreRo.Networking;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Walks severlvlnames one entry per allowed call; while idle or switched off it counts
        /// time instead and re-arms a full pass once more than 301 units of dt have built up. It
        /// has to be called every frame for either timer to advance.
        /// </summary>
        public void ReciveScoresFromSever(float dt)
        {
            // Nothing runs while the leaderboard is unavailable or a batch of stats is still
            // waiting to be sent; neither timer advances during that time.
            if (!SeverLeaderboard.Ready || SendScores) return;
            if (SycnScores == true && TurnReciveScoresOff == false)
            {
                // Only a call that brings delayby to zero or below does work, and it then re-arms
                // the countdown to 0.5. With dt of 1/60, a new entry is handled about every 30
                // calls unless the previous entry set delayby to 0.
                delayby -= dt;
                if (delayby <= 0.0f)
                {
                    delayby = 0.5f;
                }
                else
                {
                    return;
                }
                // reset is raised by the idle timer below, so each new pass starts again from the
                // first name.
                if (reset)
                {
                    reset = false;
                    currentleveltosycn = 0;
                }
                // The name list takes every key of the global LevelScores, then appends each of
                // the five stat names that is not already a key, so no name appears twice. The
                // order is dictionary order followed by the stat names. The list stays as first
                // built unless BuildLevelNameCatch is raised again.
                if (BuildLevelNameCatch == true)
                {
                    severlvlnames.Clear();
                    foreach (KeyValuePair<string, LevelScoreCollection> level in Parent.GloableScores.LevelScores)
                    {
                        severlvlnames.Add(level.Key);
                    }
                    if (!severlvlnames.Contains("_attempts")) severlvlnames.Add("_attempts");
                    if (!severlvlnames.Contains("_bones broken")) severlvlnames.Add("_bones broken");
                    if (!severlvlnames.Contains("_bikes blownup")) severlvlnames.Add("_bikes blownup");
                    if (!severlvlnames.Contains("_crashes")) severlvlnames.Add("_crashes");
                    if (!severlvlnames.Contains("_time played")) severlvlnames.Add("_time played");

                    if (severlvlnames.Count > 0) BuildLevelNameCatch = false;
                    else
                    {
                        SycnScores = false;
                        timesincelastcheck = 0.0f;
                        return;
                    }
                }
                {
                    // A name with no LevelScores record is never requested here. justattempts
                    // marks that case and, for the last name of the pass, decides how the pass
                    // ends.
                    bool justattempts = false;
                    if (!Parent.GloableScores.LevelScores.ContainsKey(severlvlnames[currentleveltosycn]))
                    {
                        justattempts = true;
                    }
                    else
                    {
                        // A name is requested when more than SyncTimes[CurrentSyncTimeSetting]
                        // minutes have passed since DateLastScyned. For example, with a setting of
                        // 10, a level last synced 12 minutes ago is requested and one synced 8
                        // minutes ago is not.
                        TimeSpan timetocheck = DateTime.UtcNow - Parent.GloableScores.LevelScores[severlvlnames[currentleveltosycn]].DateLastScyned;
                        if (timetocheck.TotalMinutes > SyncTimes[CurrentSyncTimeSetting])
                        {
                            SeverLeaderboard.SyncScoresFromSever(severlvlnames[currentleveltosycn]);
                        }
                        else
                        {
                            // A fresh entry needs no request, so zeroing delayby lets the very
                            // next call move on instead of waiting another half second.
                            delayby = 0.0f;
                        }
                    }
                    // The pass ends after the last name. If that name had no LevelScores record,
                    // syncing stops and the off flag is cleared, so the idle timer can start a
                    // later pass. Otherwise TurnReciveScoresOff stays true, and until it is
                    // cleared only the idle branch below runs.
                    currentleveltosycn++;
                    if (currentleveltosycn >= severlvlnames.Count)
                    {
                        TurnReciveScoresOff = true;
                        if (justattempts)
                        {
                            SycnScores = false;
                            TurnReciveScoresOff = false;
                        }
                        else
                        {
                            TurnReciveScoresOff = true;
                        }
                        // currentletter steps through 0 to 15 and then wraps to 0, the same
                        // stepping UpdateHallOfFame uses.
                        if (SeverLeaderboard.currentletter < 15)
                        {
                            SeverLeaderboard.currentletter++;
                        }
                        else
                        {
                            SeverLeaderboard.currentletter = 0;
                        }
                        // The five stat entries are rebuilt from the first profile's gamertag and
                        // Player1's counters, with time spent cast to Int32. Raising SendScores
                        // makes the check at the top return early on later calls until the flag is
                        // cleared.
                        EliteScoresToSendToSever.Clear();
                        EliteScoresToSendToSever.Add(new EliteScoresToSend("_crashes", Parent.ProfileOne.gamertag, Parent.Player1._Crashes));
                        EliteScoresToSendToSever.Add(new EliteScoresToSend("_attempts", Parent.ProfileOne.gamertag, Parent.Player1._Number_Of_Attemps));
                        EliteScoresToSendToSever.Add(new EliteScoresToSend("_bones broken", Parent.ProfileOne.gamertag, Parent.Player1._BonesBroken));
                        EliteScoresToSendToSever.Add(new EliteScoresToSend("_bikes blownup", Parent.ProfileOne.gamertag, Parent.Player1._Engine_Blowups));
                        EliteScoresToSendToSever.Add(new EliteScoresToSend("_time played", Parent.ProfileOne.gamertag, (Int32)Parent.Player1._Time_Spent));
                        SendScores = true;
                    }
                }
            }
            else
            {
                // The idle timer counts up by dt while not syncing, or after a pass has switched
                // itself off. Once it passes 301 it restarts from zero and asks for a new pass
                // from the first name.
                timesincelastcheck += dt;
                if (timesincelastcheck > 301f)
                {
                    timesincelastcheck = 0.0f;
                    SycnScores = true;
                    reset = true;
                }
            }
        }
        /// <summary>
        /// Callback for the demo purchase prompt raised in UpdateStageSelect. EndShowMessageBox
        /// gives the index of the pressed button, or null if the box is dismissed. Index 0 is "Yes"
        /// in the button array, so only that starts the purchase; null or 1 do nothing.
        /// </summary>
        public void DoUWantToBuy(IAsyncResult result)
        {
            int? OneThatWasSelected = Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(result);
            if (OneThatWasSelected == 0)
            {
                Activity1.TryBuy();
            }
        }
        #region Level Select
        /// <summary>
        /// Clicks are handled first and the transition animation is advanced after, so a click that
        /// changes SelectedLevelSet starts its fade in the same call. Clicks are ignored while a
        /// Guide overlay is visible. Once a set is chosen, no clicks register until FadeToLevels
        /// has been pinned at exactly 1.
        /// </summary>
        public void UpdateStageSelect()
        {
            if (Parent.gameMouse.Clicked_Left() && !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
            {
                Point mouse = new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y);
                if (FadeToLevels == 1)
                {
                    // The Leaderboard button opens the hall of fame and raises SetHallofFamePos.
                    if (new Rectangle(400, 310, 250, 60).Contains(mouse))
                    {
                        showhalloffame = true;
                        SetHallofFamePos = true;
                    }
                    // The Play button loads the selected level's file, records its name and hands
                    // over to bike selection. BikeOffset is set to 400 per bike index, so bike 2
                    // gives 800.
                    if (new Rectangle(400, 40, 250, 60).Contains(mouse))
                    {
                        Parent.LevelSavingLoading.Load(LevelsToPlay[currentLevelSelected],false);
                        CurrentLevel = LevelNames[currentLevelSelected];
                        SelectingBike = true;
                        BikeOffset = CurrentBike * 400;
                    }
                    // Row i covers y from 40 + 70i to 100 + 70i, the same rows DrawStageSelect
                    // draws. For example, a click at y 200 falls in row 2, which spans 180 to 240.
                    for (byte i = 0; i < MaxLevelsPerSet; i++)
                    {
                        if (new Rectangle(40, 40 + (i * 70), 230, 60).Contains(mouse))
                        {
                            currentLevelSelected = i;
                            CurrentLevelName = LevelNames[i];
                            break;
                        }
                    }
                }
                else if (SelectedLevelSet == -1)
                {
                    // The page arrows follow the slide position StageOffset. CurrentPage runs from
                    // 0 up to Stages.Count / 4, so 9 stages allow pages 0, 1 and 2.
                    if (CurrentPage > 0)
                    {
                        if (new Rectangle(Convert.ToInt32(StageOffset), 330, 200, 80)
                            .Contains(mouse)) CurrentPage--;
                    }
                    if (CurrentPage < Stages.Count / 4)
                    {
                        if (new Rectangle(Convert.ToInt32(StageOffset) + 600, 330, 200, 80)
                            .Contains(mouse)) CurrentPage++;
                    }
                    // Stage i sits in column i / 4 and row i % 4, at x 20 + 260 * column and y 30
                    // + 100 * row. For example, stage 5 is column 1, row 1, with box (280, 130,
                    // 240, 80). These are resting positions and match the drawn boxes when
                    // StageOffset is 0.
                    int CurrentBox = 0;
                    int BoxesWide = 0;
                    for (int i = 0; i < Stages.Count && CurrentBox < 4; i++)
                    {
                        if (new Rectangle(
                            20 + (BoxesWide * 260),
                            30 + (100 * CurrentBox),
                            240, 80).Contains(mouse))
                        {
                            // In demo mode only stages 0 to 2 can be picked. Clicking any other
                            // stage shows the purchase prompt, whose answer is handled in
                            // DoUWantToBuy.
                            if (!Parent.DemoMode || (Parent.DemoMode && i < 3))
                            {
                                // A stage unlocks after MaxLevelsPerSet * i completed levels, so
                                // stage 0 is always open. For example, with 5 levels per set,
                                // stage 2 needs 10 entries in LevelsCompleted. A click on a locked
                                // stage does nothing, and DrawStageSelect draws a padlock under
                                // the opposite test.
                                if (LevelsCompleted.Count >= MaxLevelsPerSet * i)
                                {
                                    SelectedLevelSet = (byte)i;
                                    currentLevelSelected = 0;
                                    // Each level path gets the content root prefixed, and each
                                    // name is BaseName followed by the 1-based level number. This
                                    // is the same key format the medal lookups use in
                                    // DrawStageSelect.
                                    for (int j = 0; j < MaxLevelsPerSet; j++)
                                    {
                                        LevelsToPlay[j] = Parent.Content.RootDirectory + Stages[i].LevelPath[j];
                                        LevelNames[j] = Stages[i].BaseName + (j + 1).ToString();
                                    }
                                    NumberOfLevelsInThisSet = MaxLevelsPerSet;
                                    CurrentLevelName = LevelNames[0];
                                }
                            }
                            else
                            {
                                Guide.BeginShowMessageBox("Stages Unavailable!", "These stages are unavailable in the demo. Would you like to buy the game?",
                                        new[] { "Yes", "No" }, 1, MessageBoxIcon.None, DoUWantToBuy, null);
                            }
                        }
                        // Moves down one row and wraps into the next column after four rows,
                        // mirroring the layout in DrawStageSelect.
                        CurrentBox++;
                        if (CurrentBox > 3)
                        {
                            BoxesWide++;
                            CurrentBox = 0;
                        }
                    }
                }
            }
            // After a set is chosen, the Fades entry of every stage but the chosen one drops by
            // 0.1 per call; only Fades[0] to Fades[3] are covered. When all are at 0, StageOffset
            // slides out by 20 per call, and then FadeToLevels rises by 0.1 per call.
            if (SelectedLevelSet != -1)
            {
                bool AllLerged = true;
                for (int i = 0; i < 4; i++)
                {
                    if (i != SelectedLevelSet)
                    {
                        if (Fades[i] > 0)
                        {
                            Fades[i] -= 0.1f;
                            AllLerged = false;
                        }
                        else
                        {
                            Fades[i] = 0;
                        }
                    }
                }
                if (AllLerged)
                {
                    // Starting from 0, the offset goes 0, -20, ..., -540, -560 and stops there,
                    // which takes 28 calls, because -540 is still above -550.
                    if (StageOffset > -550)
                    {
                        StageOffset -= 20;
                    }
                    else
                    {
                        // Once the sum reaches or passes 1, the else branch pins it at exactly
                        // 1.0, which the level-list click test depends on.
                        if (FadeToLevels < 1.0f)
                        {
                            FadeToLevels += 0.1f;
                        }
                        else
                        {
                            FadeToLevels = 1.0f;
                        }
                    }//Fade dar ones
                }

                // Back acts only when it is pressed now and was released in the previous state, so
                // holding it does not repeat. Setting -1 makes the block below start the reverse
                // animation in this same call.
                if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.Buttons.Back == ButtonState.Released)
                    {
                        SelectedLevelSet = -1;
                    }
                }
            }
            if (SelectedLevelSet == -1)
            {
                // Returning to the grid runs the steps in reverse: fade out the level list, slide
                // StageOffset back up by 20 to 0, then raise Fades back toward 1.
                if (FadeToLevels > 0)
                {
                    FadeToLevels -= 0.1f;
                }
                else
                {
                    FadeToLevels = 0.0f;
                    if (StageOffset >= 0.0f)
                    {
                        StageOffset = 0.0f; // Go To Title
                        // Fades only rise while FadeTitle is above 128 and either at 255 or higher
                        // than lastfadetitle. A FadeTitle that is falling below 255 holds them
                        // where they are.
                        if (FadeTitle > 128)
                        {
                            if (FadeTitle == 255 || lastfadetitle < FadeTitle)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    if (Fades[i] < 1)
                                    {
                                        Fades[i] += 0.1f;
                                    }
                                    else
                                    {
                                        Fades[i] = 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        StageOffset += 20;
                    }
                }
            }
        }
        /// <summary>
        /// The grid leaves the screen by sliding, while the stats panel and level list fade out
        /// through alpha, so hidden parts are still drawn every frame. Most text is drawn twice,
        /// first in black 2 pixels right and down and then in white, to give a drop shadow.
        /// </summary>
        public void DrawStageSelect()
        {
            int CurrentBox = 0;
            int BoxesWide = 0;
            for (int i = 0; i < Stages.Count; i++)
            {
                // As StageOffset goes negative, each box slides toward a screen edge. Column 0 and
                // column 1 row 1 move left, column 1 row 2 and column 2 move right, row 0 moves up
                // and row 3 moves down. Later assignments win, so column 2 row 1 moves right. At
                // -560, column 0 row 0 is drawn 560 pixels left and 560 pixels up.
                Vector2 OFF = Vector2.Zero;
                if (BoxesWide == 0) OFF.X = -StageOffset;
                if (CurrentBox == 0) OFF.Y = -StageOffset;
                if (BoxesWide == 1 && CurrentBox == 1) OFF.X = -StageOffset;
                if (BoxesWide == 1 && CurrentBox == 2) OFF.X = StageOffset;
                if (CurrentBox == 3) OFF.Y = StageOffset;
                if (BoxesWide == 2) OFF.X = StageOffset;
                Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            20 + (BoxesWide * 260) - (Int32)OFF.X,
                            30 + (100 * CurrentBox)-(Int32)OFF.Y,
                            240, 80), Color.Black * 0.4f);
                // Half the measured width is used as the origin, which centres the name on x 140
                // in the 240-wide box; the shadow copy sits at 141, 34.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Stages[i].StageName,
                    new Vector2(141 + (BoxesWide * 260) - (Int32)OFF.X, 34 + (100 * CurrentBox) - (Int32)OFF.Y), Color.Black,
                    0.0f,
                    new Vector2(Parent.FontPack.DebugFont.MeasureString(Stages[i].StageName).X / 2, 0),
                    1.0f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Stages[i].StageName,
                    new Vector2(139 + (BoxesWide * 260) - (Int32)OFF.X, 32 + (100 * CurrentBox) - (Int32)OFF.Y), Color.White,
                    0.0f,
                    new Vector2(Parent.FontPack.DebugFont.MeasureString(Stages[i].StageName).X / 2, 0),
                    1.0f, SpriteEffects.None, 0);
                
                // Draws one small medal per level, 40 pixels apart along the bottom of the box.
                // Each is looked up with the same BaseName-plus-number key used for LevelNames.
                for (int k = 0; k < MaxLevelsPerSet; k++)
                {
                    string GetLevelBase = Stages[i].BaseName + (k + 1).ToString();
                    byte GotMedal = MedalHandler.GotMedal(GetLevelBase);
                    // Codes above 2 have no medal texture here, so a faint outline is drawn
                    // instead. That outline is overlaid in black and then green when GetPbGame
                    // returns nonzero. Codes 0 to 2 index Medals directly.
                    if (GotMedal > 2)
                    {
                        Parent.guiBatch.Draw(MedalOutline, new Vector2(40 + (k * 40) + (BoxesWide * 260) - (Int32)OFF.X, 72 + (100 * CurrentBox) - (Int32)OFF.Y),
                            null, Color.White * 0.4f, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                        if (MedalHandler.GetPbGame(GetLevelBase) != 0)
                        {
                            Parent.guiBatch.Draw(MedalOutline, new Vector2(40 + (k * 40) + (BoxesWide * 260) - (Int32)OFF.X, 72 + (100 * CurrentBox) - (Int32)OFF.Y),
                            null, Color.Black, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                            Parent.guiBatch.Draw(MedalOutline, new Vector2(40 + (k * 40) + (BoxesWide * 260) - (Int32)OFF.X, 72 + (100 * CurrentBox) - (Int32)OFF.Y),
                            null, Color.Green, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                        }
                    }
                    else
                    {
                        Parent.guiBatch.Draw(Parent.TexturePack.Medals[GotMedal],
                            new Vector2(40 + (k * 40) + (BoxesWide * 260) - (Int32)OFF.X, 72 + (100 * CurrentBox) - (Int32)OFF.Y),
                            null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    }
                }
                
                // This matches the demo rule in UpdateStageSelect, where only indices below 3 can
                // be picked.
                if(Parent.DemoMode && i > 2)
                {
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Not Avalible In Demo",
                        new Vector2(43 + (BoxesWide * 260) - (Int32)OFF.X, 80 + (100 * CurrentBox) - (Int32)OFF.Y), Color.Black,
                        0.0f, Vector2.Zero,
                        0.71f, SpriteEffects.None, 0);
                    Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Not Avalible In Demo",
                        new Vector2(41 + (BoxesWide * 260) - (Int32)OFF.X, 78 + (100 * CurrentBox) - (Int32)OFF.Y), Color.White,
                        0.0f, Vector2.Zero,
                        0.71f, SpriteEffects.None, 0);
                }
                
                // This is the exact complement of the unlock test in UpdateStageSelect, so the
                // padlock appears on exactly the stages that test rejects.
                if (LevelsCompleted.Count < MaxLevelsPerSet * i)
                {
                    Parent.guiBatch.Draw(Parent.PadLockIcon, new Vector2(105 + (BoxesWide * 260) - (Int32)OFF.X,
                        25 + (100 * CurrentBox) - (Int32)OFF.Y), Color.White);
                }
                CurrentBox++;
                if (CurrentBox > 3)
                {
                    BoxesWide++;
                    CurrentBox = 0;
                }
            }
            // The stats panel's alpha is Fades[0] times Fades[1], so it vanishes when either one
            // fades. For example, choosing stage 0 keeps Fades[0] at 1, but Fades[1] drops to 0
            // and takes the panel with it.
            Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            540,
                            230,
                            240, 180), Color.White * 0.4f * Fades[0] * Fades[1]);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Stats",
                new Vector2(612, 232), Color.Black * Fades[0] * Fades[1]);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Stats",
                new Vector2(610, 230), Color.White * Fades[0] * Fades[1]);
            Parent.guiBatch.Draw(Parent.TexturePack.Medals[0], new Vector2(570, 270),
                    null, Color.White * Fades[0] * Fades[1], 0.0f, Vector2.Zero, 0.6f,
                    SpriteEffects.None, 0);
            Parent.guiBatch.Draw(Parent.TexturePack.Medals[1], new Vector2(570, 315),
                    null, Color.White * Fades[0] * Fades[1], 0.0f, Vector2.Zero, 0.6f,
                    SpriteEffects.None, 0);
            Parent.guiBatch.Draw(Parent.TexturePack.Medals[2], new Vector2(570,360),
                    null, Color.White * Fades[0] * Fades[1], 0.0f, Vector2.Zero, 0.6f,
                    SpriteEffects.None, 0);
            // Each collected entry counts once, toward its best tier in the order gold, silver,
            // bronze (Medals[0], [1], [2]). Entries with none of the three only add to the total.
            // For example, 10 entries with 3 gold, 2 of which also have silver, show 3 / 10 for
            // gold and add nothing to silver for those 2.
            int NumberOfMedals=MedalHandler.CollectedMedals.Count;
            int NumberOfGold = 0;
            int NumberOfSilver = 0;
            int NumberOfBronze = 0;
            for (int i = 0; i < MedalHandler.CollectedMedals.Count; i++)
            {
                if(MedalHandler.CollectedMedals[i].Medals[0])
                {
                    NumberOfGold++;
                    continue;
                }
                if(MedalHandler.CollectedMedals[i].Medals[1])
                {
                    NumberOfSilver++;
                    continue;
                }
                if(MedalHandler.CollectedMedals[i].Medals[2])
                {
                    NumberOfBronze++;
                    continue;
                }
            } 
            // Each line shows a tier count over the total number of entries, drawn beside the
            // matching medal icon at y 270, 315 and 360.
            string Medal = (NumberOfGold).ToString() + " / " + (NumberOfMedals).ToString();
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Medal, new Vector2(642,282),
            Color.Black * Fades[0] * Fades[1]);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Medal, new Vector2(640, 280),
            Color.White * Fades[0] * Fades[1]);
            Medal = (NumberOfSilver).ToString() + " / " + (NumberOfMedals).ToString();
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Medal, new Vector2(642, 327),
            Color.Black * Fades[0] * Fades[1]);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Medal, new Vector2(640, 325),
            Color.White * Fades[0] * Fades[1]);
            Medal = (NumberOfBronze).ToString() + " / " + (NumberOfMedals).ToString();
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Medal, new Vector2(642, 372),
            Color.Black * Fades[0] * Fades[1]);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Medal, new Vector2(640, 370),
            Color.White * Fades[0] * Fades[1]);
            // The level rows use the same rectangles as the click test in UpdateStageSelect. The
            // selected row is drawn at 0.6 alpha and the others at 0.2, all scaled by
            // FadeToLevels.
            for (int i = 0; i < MaxLevelsPerSet; i++)
            {
                if (i == currentLevelSelected)
                {
                    Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            40,
                            40 + (i * 70),
                            230, 60), Color.White * 0.6f * FadeToLevels);
                }
                else
                {
                    Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            40,
                            40 + (i * 70),
                            230, 60), Color.White * 0.2f * FadeToLevels);
                }
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Level " + (i + 1).ToString(),
                    new Vector2(60, 50 + (i * 70)), Color.White * FadeToLevels);
            }
            // Draws the detail panel and the Play button, whose rectangle matches the Play click
            // region in UpdateStageSelect.
            Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            300,
                            40,
                            450, 340), Color.White * 0.2f * FadeToLevels);
            Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            400,
                            40,
                            250, 60), Color.White * 0.4f * FadeToLevels);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Play",
                new Vector2(492,52), Color.Black * FadeToLevels);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Play",
                new Vector2(490, 50), Color.White * FadeToLevels);
            // Per-level medals and the times are drawn only while a set is chosen, because
            // LevelNames and NumberOfLevelsInThisSet are filled when a set is selected.
            if (SelectedLevelSet != -1)
            {
                byte GotMedal = 254;
                for (int i = 0; i < NumberOfLevelsInThisSet; i++)
                {
                    GotMedal = MedalHandler.GotMedal(LevelNames[i]);
                    // Codes below 4 index Medals directly. Higher codes draw an outline instead,
                    // green when GetPbGame returns nonzero and faint white otherwise.
                    if (GotMedal < 4)
                    {
                        Parent.guiBatch.Draw(Parent.TexturePack.Medals[GotMedal],
                            new Vector2(210, 38 + (i * 70)),
                            null, Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.8f,
                            SpriteEffects.None, 0);
                    }
                    else if (MedalHandler.GetPbGame(LevelNames[i]) != 0)
                    {
                        Parent.guiBatch.Draw(MedalOutline, new Vector2(210,38 + (i * 70)),
                            null, Color.Black * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                        Parent.guiBatch.Draw(MedalOutline, new Vector2(210,38 + (i * 70)),
                            null, Color.Green*FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        Parent.guiBatch.Draw(MedalOutline, new Vector2(210, 38 + (i * 70)),
                            null, Color.White * FadeToLevels * 0.4f, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                    }
                }

                Parent.guiBatch.Draw(Parent.TexturePack.Medals[0],
                           new Vector2(310, 100),
                           null, Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.6f,
                           SpriteEffects.None, 0);

                // GetTimes returns three values in milliseconds, shown beside Medals[0], [1] and
                // [2]. Each is turned into a TimeSpan before formatting, so 65000 becomes 1 minute
                // 5 seconds. The first two sit on one line at y 100 and the third below at y 150.
                float[] Times = MedalHandler.GetTimes(LevelNames[currentLevelSelected]);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(Times[0])), new Vector2(382, 115),
                    Color.Black * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None,0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(Times[0])), new Vector2(380, 113),
                    Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                Parent.guiBatch.Draw(Parent.TexturePack.Medals[1],
                           new Vector2(550,100),
                           null, Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.6f,
                           SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(Times[1])), new Vector2(622, 115),
                    Color.Black * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(Times[1])), new Vector2(620,113),
                    Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                Parent.guiBatch.Draw(Parent.TexturePack.Medals[2],
                           new Vector2(440, 150),
                           null, Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.6f,
                           SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(Times[2])), new Vector2(512, 165),
                    Color.Black * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(Times[2])), new Vector2(510, 163),
                    Color.White * FadeToLevels, 0.0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

                // GetPb returns the selected level's personal best as a ready-made string.
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Personal Best", new Vector2(432, 222),
                    Color.Black * FadeToLevels);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Personal Best", new Vector2(430, 220),
                    Color.White * FadeToLevels);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,  MedalHandler.GetPb(LevelNames[currentLevelSelected]), new Vector2(452,262), 
                    Color.Black * FadeToLevels);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont,  MedalHandler.GetPb(LevelNames[currentLevelSelected]), new Vector2(450,260), 
                    Color.White * FadeToLevels);
            }
            // The Leaderboard button is drawn whether or not a set is chosen, but it only shows
            // through FadeToLevels.
            Parent.guiBatch.Draw(BlackLevel,
                        new Rectangle(
                            400,
                            320,
                            250, 60), Color.White * 0.4f * FadeToLevels);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Leaderboard",
                new Vector2(422, 332), Color.Black * FadeToLevels);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Leaderboard",
               new Vector2(420, 330), Color.White * FadeToLevels);
        }
        #endregion
        /// <summary>
        /// Runs while the leaderboard is shown. A click in the top-right area opens the elite view
        /// with its scroll reset. A click in the box at x 345 steps currentletter and may request a
        /// fresh sync. Any other click closes the screen. The Back check and drag scrolling run on
        /// every call, click or not.
        /// </summary>
        private void UpdateHallOfFame()
        {
            if (Parent.gameMouse.Clicked_Left())
            {
                if (new Rectangle(550, 0, 250, 100).Contains(new Point((Int32)Parent.gameMouse.pos.X, (Int32)Parent.gameMouse.pos.Y)))
                {
                    ShowEliteHallOfFame = true;
                    EliteOffset = 0.0f;
                }
                else if (new Rectangle(345, 10, (50 * 2) + 24, 91).Contains(new Point((Int32)Parent.gameMouse.pos.X, (Int32)Parent.gameMouse.pos.Y)))
                {
                    if (SeverLeaderboard.currentletter < 15)
                    {
                        SeverLeaderboard.currentletter++;
                    }
                    else
                    {
                        SeverLeaderboard.currentletter = 0;
                    }
                    // A manual request for the current level is made only when no background pass
                    // or stat upload is active, the leaderboard is ready, the game is not a demo
                    // and DataOn is set.
                    if (!SycnScores && !SendScores && SeverLeaderboard.Ready && !Parent.DemoMode && DataOn) 
                    SeverLeaderboard.SyncScoresFromSever(CurrentLevelName);
                }
                else
                {
                    // Copying the current pad and keyboard into the last states means edge checks
                    // on the next call see no fresh press from input held while closing this
                    // screen.
                    Parent.LastPad1 = Parent.Pad1;
                    Parent.lastkb = Parent.kb;
                    showhalloffame = false;
                    JustCompleatedLevel = false;
                }

            }
            {
                // Back closes the screen only when it is pressed now and was released in the
                // previous state, as in UpdateStageSelect.
                if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.Buttons.Back == ButtonState.Released)
                    {
                        showhalloffame = false;
                    }
                }
                // The drag offset is clamped between -39 * NumberOfScores and 0. For example, 20
                // scores allow scrolling down to -780.
                Offset += Parent.gameMouse.VerticalDrag;
                if (Offset < -39 * NumberOfScores) Offset = -39 * NumberOfScores;
                if (Offset > 0) Offset = 0;
            }
        }
    }
}
