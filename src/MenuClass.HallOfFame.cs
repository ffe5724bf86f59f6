/*
 * Draws and drives the menu's leaderboard screens. DrawHallOfFame renders one level's board: a
 * header, a sync icon, then score rows drawn inside a viewport that clips them below the header.
 * The rows scroll by Offset, which is set once, after SetHallofFamePos is raised and the scores
 * have settled, to bring the player's row or an estimated rank into view. The elite screen pairs
 * UpdateEliteHallOfFame, which handles scrolling, switching boards and closing, with
 * DrawEliteHallOfFame. On each opening, UpdateEliteHallOfFame calls CalculateRank once; it submits
 * the player's stats and rebuilds RankScores by awarding points for top-50 placings through
 * AddToEliteScore, then sorting. RankScores, EliteOffset and CurrentEliteHallOfFameToDraw are the
 * state these methods share.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BelreRo;
using BelreRo.Networking;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Name and point total for one elite-rank row. Both fields are mutable because
        /// AddToEliteScore adds to score and the sort in CalculateRank swaps both fields in place.
        /// </summary>
        class PlayStru
        {
            public PlayStru(string nam, int score)
            {
                this.Name = nam;
                this.score = score;
            }
            public String Name;
            public int score;
        }

        /// <summary>
        /// Expects guiBatch to be begun on entry. It ends and restarts the batch twice, first to
        /// draw rows in a clipped viewport and then to restore the full screen, so the batch is
        /// begun again on return.
        /// </summary>
        private void DrawHallOfFame()
        {
            // newflasher climbs by elapsed milliseconds divided by 200 and wraps from above 1 back
            // to -1. Math.Abs of it therefore gives an alpha that falls from 1 to 0 and back, a
            // 400 ms cycle used for the pulsing text.
            newflasher += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds/200;
            if (newflasher > 1)
                newflasher = -1;

            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 0, 800, 100), Color.Black * 0.4f);
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 120, 800, 380), Color.Black * 0.4f);
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(550, 10, 240, 80), Color.Black * 0.4f);
            // Each label is drawn twice: a black copy 2 pixels down and right as a shadow, then
            // the coloured copy on top. The orange copies fade with the pulse.
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Elite", new Vector2(632, 20), Color.Black);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Leaderboard", new Vector2(572, 54), Color.Black);

            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Elite", new Vector2(630, 18), Color.Orange * (float)Math.Abs(newflasher));
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "Leaderboard", new Vector2(570, 52), Color.Orange * (float)Math.Abs(newflasher));

            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "leaderboard", new Vector2(22, 12), Color.Black, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "leaderboard", new Vector2(20, 10), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, CurrentLevelName, new Vector2(22, 62), Color.Black, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, CurrentLevelName, new Vector2(20, 60), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

            

            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "elite leaderboard", new Vector2(452, 582), Color.Black, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "elite leaderboard", new Vector2(450, 580), Color.Yellow, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);


            // Darker band behind the rank, player and score headings, from y 120 to 170.
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 120, 800, 50), Color.Black * 0.4f);

            // The sync icon stands still when data is off (grey), in demo mode, or when the server
            // leaderboard is ready with nothing syncing or sending (white). Otherwise it spins to
            // show activity.
            if (!DataOn || Parent.DemoMode || (SeverLeaderboard.Ready && !SycnScores && !SendScores))
            {
                if(!DataOn)
                    Parent.guiBatch.Draw(TextureSync, new Vector2(375, 20), Color.Gray);
                else
                    Parent.guiBatch.Draw(TextureSync, new Vector2(375, 20), Color.White);
                // Resetting the angle makes the next sync start its spin from upright.
                RotateSync = 0;
            }
            else
            {
                // Adds 0.1 radian per frame, so the spin speed follows the frame rate. Passing the
                // texture's centre as origin turns it about its middle, and the added (32, 35.5)
                // shifts the drawing point to match.
                RotateSync += 0.1f;
                Parent.guiBatch.Draw(TextureSync, new Vector2(375, 20) + new Vector2(32, 35.5f), null, Color.Gray, RotateSync, new Vector2(TextureSync.Width / 2f, TextureSync.Height / 2f), 1f, SpriteEffects.None, 0f);
            }

            DrawRankHeadings();


            // Both are reset every frame. NumberOfScores then counts every row of the board, not
            // only the rows on screen.
            CurrentRank = -1; NumberOfScores = 0;
            float pos = 0;

            Parent.guiBatch.End();
            // Row drawing is clipped to a viewport that starts 35% of the way down the back
            // buffer. With a 480-pixel-high buffer, view_p is 168, so rows cannot overdraw the
            // header.
            int view_p = (int)(Parent.graphics.PreferredBackBufferHeight * 0.35f);
            Parent.graphics.GraphicsDevice.Viewport = new Viewport(0, view_p, Parent.graphics.PreferredBackBufferWidth, Parent.graphics.PreferredBackBufferHeight - view_p);
            Parent.guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Parent.ScalingMatrix);

            // The loading message and any cached rows can show at the same time, since the row
            // drawing below does not depend on IsLoading.
            if (Parent.GloableScores.IsLoading)
            {
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Retrieving Scores", new Vector2(200, 150), Color.White);
            }
            if (Parent.GloableScores.LevelScores.ContainsKey(CurrentLevelName))
            {
                for (int i = 0; i < Parent.GloableScores.LevelScores[CurrentLevelName].Scores.Count; i++)
                {
                    // Row i sits 40 units below row i-1, shifted by the scroll Offset. It is drawn
                    // only between -50 and 480, so off-screen rows cost nothing but the count.
                    pos = (5 + (i * 40)) + Offset;
                    NumberOfScores++;
                    if (pos < 480 && pos > -50)
                    {
                        Color col = Color.White;
                        // Rows are matched to the player by a case-insensitive comparison of the
                        // row name with the profile's PrimaryKey, and a match is drawn in
                        // OrangeRed.
                        if (Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.ToLower() == Parent.ProfileOne.PrimaryKey.ToLower())
                        {
                            col = Color.OrangeRed;
                        }
                        else if (DateTime.Now.Subtract(new TimeSpan(1, 0, 0)) < new DateTime())
                            col = Color.LightSalmon;

                        // Shades every second row, starting with rank 2, for striping.
                        if ((i + 1) % 2 == 0)
                            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, (int)pos - 5, 800, 40), Color.Black * 0.3f);

                        // A new entry flashes NEW. If it has no last rank yet (0), its current
                        // rank is recorded, so its movement arrow shows no change this time.
                        if (Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].New)
                        {
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "NEW", new Vector2(32, pos + 3), Color.Black * (float)Math.Abs(newflasher));
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "NEW", new Vector2(30, pos), Color.White * (float)Math.Abs(newflasher));

                            if (Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].LastRank == 0)
                                Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].LastRank = (byte)(i + 1);

                        }
                        // Rank labels are 1-based, so index 0 is drawn as "1#".
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (i + 1).ToString() + "#", new Vector2(115, pos + 3), Color.Black);
                        Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (i + 1).ToString() + "#", new Vector2(113, pos), col);

                        if (Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.Length > 15)
                        {
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.Substring(15, Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.Length - 15), new Vector2(215, pos + 3), Color.Black);
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.Substring(15, Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.Length - 15), new Vector2(213, pos), col);
                        }
                        // These four levels store plain counts, which are drawn as numbers. Every
                        // other level stores milliseconds, which are turned into a TimeSpan and
                        // formatted as a time.
                        if (CurrentLevelName == "long jump" || CurrentLevelName == "wheely" || CurrentLevelName == "flip" || CurrentLevelName == "coin dash")
                        {
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Score.ToString(), new Vector2(522, pos + 3), Color.Black);
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Score.ToString(), new Vector2(520, pos), col);

                        }
                        else
                        {
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(new TimeSpan(0, 0, 0, 0, (int)Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Score)), new Vector2(522, pos + 3), Color.Black);
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(new TimeSpan(0, 0, 0, 0, (int)Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Score)), new Vector2(520, pos), col);

                        }


                        // diff is the last rank minus the current rank, so a positive value means
                        // the row moved up. For example, last rank 5 and now rank 3 gives diff 2,
                        // drawn as an up arrow labelled 2.
                        int diff = (Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].LastRank - (i + 1));
                        // A last rank of 0 means none is recorded, so it is treated like no
                        // movement.
                        if (diff == 0 || Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].LastRank == 0)
                        {
                            Parent.guiBatch.Draw(Arrows, new Vector2(720, pos + 10), ArrowNoneArea, Color.White);
                        }
                        else if (diff > 0)
                        {
                            Parent.guiBatch.Draw(Arrows, new Vector2(720, pos), ArrowUpArea, Color.White);
                            // The number is centred about x 763.5 by subtracting half its measured
                            // width. It is drawn twice, one pixel apart and both in black, so it
                            // reads bolder.
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontSmall, diff.ToString(), new Vector2(764 - Parent.FontPack.DebugFontSmall.MeasureString(diff.ToString()).X / 2, pos + 13), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontSmall, diff.ToString(), new Vector2(763 - Parent.FontPack.DebugFontSmall.MeasureString(diff.ToString()).X / 2, pos + 12), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        }
                        else
                        {
                            Parent.guiBatch.Draw(Arrows, new Vector2(720, pos), ArrowDownArea, Color.White);
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontSmall, Math.Abs(diff).ToString(), new Vector2(764 - Parent.FontPack.DebugFontSmall.MeasureString(Math.Abs(diff).ToString()).X / 2, pos + 8), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontSmall, Math.Abs(diff).ToString(), new Vector2(763 - Parent.FontPack.DebugFontSmall.MeasureString(Math.Abs(diff).ToString()).X / 2, pos + 7), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        }

                    }

                }
            }
            
            float LargestTime;
            float Smallesttime;
            float div;
            // Runs while SetHallofFamePos is set. estimatedrank is cleared on each such frame. The
            // scroll position is computed only once no scores are waiting to be added, sorted or
            // loaded, and then the flag is dropped.
            if (SetHallofFamePos)
            {
                estimatedrank = -1;
                if (Parent.GloableScores.Scores_To_Be_Added == 0 && !Parent.GloableScores.SortScores && !Parent.GloableScores.IsLoading)
                {
                    CurrentRank = -1;
                    if (Parent.GloableScores.LevelScores.ContainsKey(CurrentLevelName))
                    {
                        for (int i = 0; i < Parent.GloableScores.LevelScores[CurrentLevelName].Scores.Count; i++)
                        {
                            // Finds the player's first row using the same case-insensitive match
                            // as the drawing loop. CurrentRank is its 0-based index.
                            if (Parent.GloableScores.LevelScores[CurrentLevelName].Scores[i].Name.ToLower() == Parent.ProfileOne.PrimaryKey.ToLower())
                            {
                                CurrentRank = i;
                                break;
                            }
                        }
                        if (CurrentRank >= 0)
                        {
                            // The first seven rows fit without scrolling. Further down, the offset
                            // puts the player's row at y 155: index 10 gives Offset -250, and 5 +
                            // 400 - 250 = 155.
                            if (CurrentRank < 7)
                                Offset = 0;
                            else
                                Offset = -40 * CurrentRank + 150;
                        }
                        else if (Parent.GloableScores.LevelScores[CurrentLevelName].Scores.Count > 149)
                        {
                            // The player has no row in a board of at least 150 entries, so their
                            // rank is estimated from their personal best, with entry 149 (the
                            // 150th) as the reference.
                            TimeSpan pbTime = MedalHandler.GetPbTime(CurrentLevelName);

                            LargestTime = (float)pbTime.TotalMilliseconds;
                            Smallesttime = Parent.GloableScores.LevelScores[CurrentLevelName].Scores[149].Score;

                            // This branch is taken only when the personal best is larger than the
                            // 150th entry's score, that is, when it falls past the end of the
                            // listed rows.
                            if (LargestTime > Smallesttime)
                            {
                                LargestTime = Parent.GloableScores.LevelScores[CurrentLevelName].Scores[0].Score;

                                // The rank is interpolated linearly between the top score and the
                                // 150th. Example: top 60000, 150th 90000, so div is 200; a best of
                                // 100000 gives (100000 - 60000) / 200 + 1 = 201. Convert.ToInt32
                                // rounds rather than truncates.
                                div = (Smallesttime - LargestTime) / 150;

                                estimatedrank = Convert.ToInt32((MedalHandler.GetPbTime(CurrentLevelName).TotalMilliseconds - LargestTime) / div + 1);
                                // With this offset, the estimated row drawn at 6040 + Offset lands
                                // at y 190, just under the headings.
                                Offset = -5850;
                            }
                            else
                            {
                                Offset = 0;
                            }
                        }
                        else
                        {
                            Offset = 0;
                        }
                    }
                    // Clearing the flag stops later frames from overriding the scroll that the
                    // user then applies to Offset.
                    SetHallofFamePos = false;
                }

            }
            // The estimated row uses the same columns and shadow style as real rows. It shows the
            // gamertag and the personal-best time, and it scrolls with Offset.
            if (estimatedrank != -1)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 6040 + (int)Offset - 5, 800, 40), Color.Black * 0.3f);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (estimatedrank.ToString() + "#"), new Vector2(115, 6040 + Offset + 2), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (estimatedrank.ToString() + "#"), new Vector2(113, 6040 + Offset), Color.OrangeRed);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.ProfileOne.gamertag, new Vector2(215, 6040 + Offset + 2), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, Parent.ProfileOne.gamertag, new Vector2(213, 6040 + Offset), Color.OrangeRed);

                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(MedalHandler.GetPbTime(CurrentLevelName)), new Vector2(522, 6040 + Offset + 2), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, BelreRo.TimeFormat.Timespan_To_String(MedalHandler.GetPbTime(CurrentLevelName)), new Vector2(520, 6040 + Offset), Color.OrangeRed);
            }

            // Ends the clipped batch before the viewport changes. A viewport set while a deferred
            // batch is open would apply to all of that batch's sprites at flush time.
            Parent.guiBatch.End();

            // Restores the full-screen viewport and reopens the batch, so the demo notice and
            // anything drawn afterwards are not clipped.
            Parent.graphics.GraphicsDevice.Viewport = new Viewport(0, 0, Parent.graphics.PreferredBackBufferWidth, Parent.graphics.PreferredBackBufferHeight);

            Parent.guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Parent.ScalingMatrix);

            // In demo mode, a notice about local-only leaderboards is drawn over the lower part of
            // the list, moved up by ScaleHeight.
            if (Parent.DemoMode)
            {
                Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 400 - Parent.ScaleHeight, 800, 80), Color.Black * 0.8f);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Leaderboards are limited to local only in this verison.", new Vector2(52, 407 - Parent.ScaleHeight), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Gloabl leaderboards are only available in the paid game.", new Vector2(22, (422 + 20) - Parent.ScaleHeight), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Leaderboards are limited to local only in this version.", new Vector2(50, 405 - Parent.ScaleHeight), Color.White);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, "Gloabl leaderboards are only available in the paid game.", new Vector2(20, (420 + 20) - Parent.ScaleHeight), Color.White);
            }
        }

        

        // The rank, player and score headings over a leaderboard's rows
        private void DrawRankHeadings()
        {
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "rank", new Vector2(112, 132), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "rank", new Vector2(110, 130), Color.Orange, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "player", new Vector2(212, 132), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "player", new Vector2(210, 130), Color.Orange, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "score", new Vector2(522, 132), Color.Black, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontLarge, "score", new Vector2(520, 130), Color.Orange, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the elite board chosen by CurrentEliteHallOfFameToDraw, using EliteOffset for
        /// scrolling.
        /// </summary>
        public void DrawEliteHallOfFame(GameTime time)
        {
            string board = EliteScoreBoards[CurrentEliteHallOfFameToDraw];
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 0, 800, 120), Color.Black * 0.4f);
            Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 120, 800, 380), Color.Black * 0.4f);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "elite leaderboard", new Vector2(202, 12), Color.Black, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "elite leaderboard", new Vector2(200, 10), Color.White, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            // Leading underscores are trimmed for the title, so a board key such as "_crashes" is
            // shown as "crashes".
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, board.TrimStart('_'), new Vector2(202, 62), Color.Black, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, board.TrimStart('_'), new Vector2(200, 60), Color.Orange, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            // The arrows appear only when there is a board in that direction, based on the length
            // of EliteScoreBoards.
            if (CurrentEliteHallOfFameToDraw > 0)
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "<", new Vector2(80, 40), Color.White);
            if (CurrentEliteHallOfFameToDraw < EliteScoreBoards.Length - 1)
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, ">", new Vector2(720, 40), Color.White);

            DrawRankHeadings();

            // "elite rank" shows the RankScores list itself, as a shared reference. Any other
            // board builds fresh rows from the global scores, with each score truncated to int. An
            // unknown board leaves the list empty.
            List<PlayStru> rows = new List<PlayStru>();
            if (board == "elite rank")
                rows = RankScores;
            else if (Parent.GloableScores.LevelScores.ContainsKey(board))
                foreach (HighScore score in Parent.GloableScores.LevelScores[board].Scores)
                    rows.Add(new PlayStru(score.Name, (int)score.Score));

            for (int i = 0; i < rows.Count; i++)
            {
                // Rows start at y 180, 40 apart, shifted by EliteOffset. Rows outside 170 to 480
                // are skipped rather than clipped.
                float pos = 180 + (i * 40) + EliteOffset;
                if (pos < 170 || pos > 480)
                    continue;
                Color col = Color.White;
                // The PrimaryKey null check keeps the comparison from throwing before a profile
                // key exists. A match highlights the player's row.
                if (Parent.ProfileOne.PrimaryKey != null && rows[i].Name.ToLower() == Parent.ProfileOne.PrimaryKey.ToLower())
                    col = Color.OrangeRed;
                if ((i + 1) % 2 == 0)
                    Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, (int)pos - 5, 800, 40), Color.Black * 0.3f);
                // Names longer than 15 characters are drawn from index 15 onward, so a
                // 20-character name shows its last 5 characters.
                string name = rows[i].Name.Length > 15 ? rows[i].Name.Substring(15) : rows[i].Name;
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (i + 1).ToString() + "#", new Vector2(115, pos + 3), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, (i + 1).ToString() + "#", new Vector2(113, pos), col);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, name, new Vector2(215, pos + 3), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, name, new Vector2(213, pos), col);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, rows[i].score.ToString(), new Vector2(522, pos + 3), Color.Black);
                Parent.guiBatch.DrawString(Parent.FontPack.DebugFont, rows[i].score.ToString(), new Vector2(520, pos), col);
            }
        }

        /// <summary>
        /// Runs once per frame while the elite screen is open. It limits and springs the scroll,
        /// applies the drag, switches boards, closes on a tap or Back, and triggers one rank
        /// calculation per opening.
        /// </summary>
        public void UpdateEliteHallOfFame()
        {
            // On the fifth board, dragging further up is stopped once the scroll passes 40 units
            // per row beyond the first four rows of RankScores. There is no spring-back here.
            if (CurrentEliteHallOfFameToDraw == 4)
            {
                if (EliteOffset < -40 * (RankScores.Count - 4) && Parent.gameMouse.VerticalDrag < 0)
                {
                    Parent.gameMouse.VerticalDrag = 0;
                }

            }
            else if (EliteOffset < -1740)
            {
                // Past -1740 on other boards, dragging stops and the list springs back, stepping
                // faster the further it went. At -1900, which is below -1868, it gains 70 to reach
                // -1830. Anything below -1968 snaps straight to -1790.
                Parent.gameMouse.VerticalDrag = 0;
                if (EliteOffset < -1740 - 228)
                    EliteOffset = -1740 - 50;
                else if (EliteOffset < -1740 - 128)
                    EliteOffset += 70;
                else if (EliteOffset < -1740 - 28)
                    EliteOffset += 20;
                else
                    EliteOffset += 8;
                
            }
            // The same spring applies above the top. Over 228 snaps to 90, over 128 steps back 70,
            // over 28 steps back 20, and otherwise it steps back 8.
            if (EliteOffset > 0)
            {
                Parent.gameMouse.VerticalDrag = 0;
                if (EliteOffset > 228)
                    EliteOffset = 90;
                else if (EliteOffset > 128)
                    EliteOffset -= 70;
                else if (EliteOffset > 28)
                    EliteOffset -= 20;
                else
                    EliteOffset -= 8;
                
            }
            // The drag is added after the springs, which zero it, so a drag outside the limits
            // does not move the list that frame.
            EliteOffset += Parent.gameMouse.VerticalDrag;



            // A right flick or a click near the left arrow goes to the previous board. A left
            // flick or a click near the right arrow goes to the next one, up to index 5.
            if (Parent.gameMouse.FlickRight || (Parent.gameMouse.Clicked_Left() && new Rectangle(50, 40, 100, 100).Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y))))
                if (CurrentEliteHallOfFameToDraw > 0)
                    CurrentEliteHallOfFameToDraw--;

            if (Parent.gameMouse.FlickLeft || (Parent.gameMouse.Clicked_Left() && new Rectangle(700, 40, 100, 100).Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y))))
                if (CurrentEliteHallOfFameToDraw < 5)
                    CurrentEliteHallOfFameToDraw++;


            // Tapping the list area closes the screen. Clearing CalculatedRank makes the next
            // opening recalculate.
            if (Parent.gameMouse.Clicked_Left())
            {

                    if (new Rectangle(0, 140, 800, 300).Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y)))
                    {
                        ShowEliteHallOfFame = false;
                        CalculatedRank = false;

                    }
                
            }
            // The rank is calculated on the first update after each opening, and the flag blocks
            // repeats until the screen closes.
            if (!CalculatedRank)
            {
                CalculatedRank = true;
                CalculateRank();
            }
            // The pad's Back button closes the screen in the same way as a tap.
            if (Parent.Pad1.Buttons.Back == ButtonState.Pressed)
            {
                ShowEliteHallOfFame = false;
                CalculatedRank = false;
            }
        }
        /// <summary>
        /// Adds the points for a placing at 1-based position pos to the player named nam, appending
        /// a new entry if the name is not yet listed. Names are matched exactly, including case.
        /// </summary>
        private void AddToEliteScore(ref string nam, int pos)
        {
            int score = 0;
            // Positions 11 to 50 earn 51 - pos, so 11 earns 40 and 50 earns 1. Positions 6 to 10
            // earn 150 - 10 * pos, so 6 earns 90 and 10 earns 50. Positions 1 to 5 earn 500, 350,
            // 230, 150 and 120. A position of 0 or below earns nothing.
            if (pos > 10)
            {
                score = 51 - pos;
            }
            else if (pos > 5)
            {
                score = 150 - pos * 10;
            }
            else if (pos == 1)
                score = 500;
            else if (pos == 2)
                score = 350;
            else if (pos == 3)
                score = 230;
            else if (pos == 4)
                score = 150;
            else if (pos == 5)
                score = 120;





            bool inList = false;
            // An empty list takes the same result as a name that is not found: the player is
            // appended with this score.
            if (RankScores.Count == 0)
            {
                RankScores.Add(new PlayStru(nam, score));
                return;
            }
            for (int i = 0; i < RankScores.Count; i++)
            {
                if (RankScores[i].Name == nam)
                {
                    inList = true;
                    RankScores[i].score += score;
                    break;
                }
            }
            if (!inList)
            {
                RankScores.Add(new PlayStru(nam, score));
            }
        }
        /// <summary>
        /// Submits the player's lifetime stats and rebuilds the elite ranking from every board's
        /// top 50.
        /// </summary>
        void CalculateRank()
        {

            // The stats are added to the global scores under underscore-prefixed board keys, which
            // are the keys the elite screen trims for display.
            Parent.GloableScores.Add_Score(Parent.ProfileOne.PrimaryKey, Parent.Player1._Crashes, "_crashes");
            Parent.GloableScores.Add_Score(Parent.ProfileOne.PrimaryKey, Parent.Player1._Number_Of_Attemps, "_attempts");
            Parent.GloableScores.Add_Score(Parent.ProfileOne.PrimaryKey, Parent.Player1._Time_Spent, "_time played");
            Parent.GloableScores.Add_Score(Parent.ProfileOne.PrimaryKey, Parent.Player1._BonesBroken, "_bones broken");
            Parent.GloableScores.Add_Score(Parent.ProfileOne.PrimaryKey, Parent.Player1._Engine_Blowups, "_bikes blownup");
            

            // The same stats are queued for the server, keyed by gamertag. SendScores starts
            // sending from the first queued entry, and SaveSoon requests a save.
            EliteScoresToSendToSever.Clear();
            EliteScoresToSendToSever.Add(new EliteScoresToSend("_crashes", Parent.ProfileOne.gamertag, Parent.Player1._Crashes));
            EliteScoresToSendToSever.Add(new EliteScoresToSend("_attempts", Parent.ProfileOne.gamertag, Parent.Player1._Number_Of_Attemps));
            EliteScoresToSendToSever.Add(new EliteScoresToSend("_bones broken", Parent.ProfileOne.gamertag, Parent.Player1._BonesBroken));
            EliteScoresToSendToSever.Add(new EliteScoresToSend("_bikes blownup", Parent.ProfileOne.gamertag, Parent.Player1._Engine_Blowups));
            EliteScoresToSendToSever.Add(new EliteScoresToSend("_time played", Parent.ProfileOne.gamertag, (int)Parent.Player1._Time_Spent));

            

            
            SendScores = true;
            LastScoreSent = 0;
            SaveSoon = true;
            // The ranking is rebuilt from scratch, so the points are never counted twice across
            // openings.
            RankScores.Clear();
            foreach (var item in Parent.GloableScores.LevelScores) 
            { 
                
                // Only the first 50 rows of each board earn points, and each placing is passed as
                // a 1-based position.
                for (int i = 0; i < Parent.GloableScores.LevelScores[item.Key].Scores.Count && i < 50; i++)
                {
                    AddToEliteScore(ref Parent.GloableScores.LevelScores[item.Key].Scores[i].Name, i + 1);
                }
            }
            {
                // Bubble sort in descending order of points. It makes Count - 1 passes of Count -
                // 1 adjacent comparisons and swaps names and scores through a temporary, so the
                // list keeps the same PlayStru objects. Equal scores keep their order.
                PlayStru tempStruc = new PlayStru("",0);
                {
                    for (int i = 0; i < RankScores.Count - 1; i++)
                    {
                        for (int j = 0; j < RankScores.Count - 1; j++)
                        {
                            if (RankScores[j].score < RankScores[j + 1].score)
                            {
                                tempStruc.score = RankScores[j].score;
                                tempStruc.Name = RankScores[j].Name;

                                RankScores[j].score = RankScores[j + 1].score;
                                RankScores[j].Name = RankScores[j + 1].Name;

                                RankScores[j+1].score = tempStruc.score;
                                RankScores[j+1].Name = tempStruc.Name;
                            }
                        }
                    }
                }
            }
        }
    }
}
