/*
 * Records the player's run as timed position and rotation samples and keeps, per level name, the
 * fastest personal run and the fastest high-score run, replaying them as translucent ghost bikes.
 * Reset copies the stored runs for the current level into the playback fields, then starts an
 * empty recording. Update samples the player's frame body about every 500 ms, End closes the
 * recording and merges it into both stores, and Draw places each ghost by interpolating between
 * the samples around the time-trial timer. A run's time is the timestep of its last segment; a
 * smaller value is better.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class GhostDataHandler
    {
        /// <summary>
        /// Copy of the stored personal run for the current level; Draw replays it.
        /// </summary>
        private GhostData Ghost;
        private GhostData GhostHighScore;
        public List<GhostData> PersonalData = new List<GhostData>();
        public List<GhostData> HighScoresData = new List<GhostData>();
        private GhostData CurrentRun;
        private Game1 Parent;
        Texture2D TextureWheels, TextureFrame, TextureShock;
        Texture2D HTextureWheels, HTextureFrame, HTextureShock;
        private bool PlayPersonBest, PlayHighScore;
        /// <summary>
        /// Timer value in milliseconds of the last recorded sample.
        /// </summary>
        private float lasttimestep = 0;
        /// <summary>
        /// Set after the first End of a run, so the stores are merged only once per recording.
        /// </summary>
        private bool OveridedPb = false;
        public GhostDataHandler(Game1 theparent)
        {
            this.Parent = theparent;
        }

        public void LoadGhostRun()
        {
            // Takes the same lock as both OverideScore overloads, so a merge cannot interleave
            // with this copy.
            lock (HighScoresData)
            {
                PlayPersonBest = Copy_Pb_To_Lvl();
                PlayHighScore = Copy_HighScore_To_Lvl();
            }
            if (PlayPersonBest)
            {
                // All three textures come from the ghost bike's folder; Draw uses only the frame
                // texture.
                TextureWheels = Parent.Content.Load<Texture2D>(@"imgs\Bikes\" + Parent.Player1.BikesLoc[Parent._BikeSet[Ghost.Bike]._TextureId] + @"\" + "Wheel small");
                TextureFrame = Parent.Content.Load<Texture2D>(@"imgs\Bikes\" + Parent.Player1.BikesLoc[Parent._BikeSet[Ghost.Bike]._TextureId] + @"\" + "Bike small");
                TextureShock = Parent.Content.Load<Texture2D>(@"imgs\Bikes\" + Parent.Player1.BikesLoc[Parent._BikeSet[Ghost.Bike]._TextureId] + @"\" + "shock");
            }
            if (PlayHighScore)
            {
                HTextureWheels = Parent.Content.Load<Texture2D>(@"imgs\Bikes\" + Parent.Player1.BikesLoc[Parent._BikeSet[GhostHighScore.Bike]._TextureId] + @"\" + "Wheel small");
                HTextureFrame = Parent.Content.Load<Texture2D>(@"imgs\Bikes\" + Parent.Player1.BikesLoc[Parent._BikeSet[GhostHighScore.Bike]._TextureId] + @"\" + "Bike small");
                HTextureShock = Parent.Content.Load<Texture2D>(@"imgs\Bikes\" + Parent.Player1.BikesLoc[Parent._BikeSet[GhostHighScore.Bike]._TextureId] + @"\" + "shock");
                if (PlayPersonBest)
                {
                    // When the personal ghost is at least as fast as the high-score ghost, only
                    // the personal one is shown.
                    if (Ghost.Segments[Ghost.Segments.Count - 1].timestep <= GhostHighScore.Segments[GhostHighScore.Segments.Count - 1].timestep)
                        PlayHighScore = false;
                }
            }
        }

        /// <summary>
        /// No-op before ClearTemp has created a recording. The first sample is taken at once; later
        /// ones follow the first call more than 500 ms after the previous sample (for example 0,
        /// then 516, then after 1016).
        /// </summary>
        public void Update(TimeSpan timestep)
        {
            if (CurrentRun == null)
                return;
            if (timestep.TotalMilliseconds > lasttimestep + 500 || CurrentRun.Segments.Count == 0)
            {
                lasttimestep = (float)timestep.TotalMilliseconds;
                CurrentRun.AddSegment((float)timestep.TotalMilliseconds, Parent.Player1.Frame_body.Position, Parent.Player1.Frame_body.Rotation);
            }
        }

        /// <summary>
        /// Starts an empty recording for the menu's current level and bike and allows End to merge
        /// again.
        /// </summary>
        public void ClearTemp()
        {
            lasttimestep = 0;
            OveridedPb = false;
            CurrentRun = new GhostData(Parent.Menus.CurrentLevel, Parent.Menus.CurrentBike);
        }

        /// <summary>
        /// Loads the ghosts before clearing, so this round's recording can never show as its own
        /// ghost.
        /// </summary>
        public void Reset()
        {
            LoadGhostRun();
            ClearTemp();
        }

        /// <summary>
        /// Uses the first entry for the level and rewinds the playback cursor to the start.
        /// </summary>
        private bool Copy_Pb_To_Lvl()
        {
            for (int i = 0; i < PersonalData.Count; i++)
            {
                if (PersonalData[i].LevelName == Parent.Menus.CurrentLevel)
                {
                    Ghost = new GhostData(Parent.Menus.CurrentLevel, PersonalData[i].Bike);
                    foreach (GhostSegmentData G in PersonalData[i].Segments)
                        Ghost.AddSegment(G);
                    lastsegment = 0;
                    return true;
                }
            }
            return false;
        }

        private bool Copy_HighScore_To_Lvl()
        {
            for (int i = 0; i < HighScoresData.Count; i++)
            {
                if (HighScoresData[i].LevelName == Parent.Menus.CurrentLevel)
                {
                    GhostHighScore = new GhostData(Parent.Menus.CurrentLevel, HighScoresData[i].Bike);
                    foreach (GhostSegmentData G in HighScoresData[i].Segments)
                        GhostHighScore.AddSegment(G);
                    lasthighsegment = 0;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Later calls still pass the end data to the recording but do not merge it again.
        /// </summary>
        public void End(float time)
        {
            if (CurrentRun == null)
                return;
            CurrentRun.End(time, Parent.Player1.Frame_body.Position, Parent.Player1.Frame_body.Rotation);

            if (!OveridedPb)
            {
                // For these level names nothing is saved, though the flag is still set.
                if (Parent.Menus.CurrentLevel != "wheely" && Parent.Menus.CurrentLevel != "ball" && Parent.Menus.CurrentLevel != "coin dash" && Parent.Menus.CurrentLevel != "rotator" && Parent.Menus.CurrentLevel != "long jump" && Parent.Menus.CurrentLevel != "flip")
                {
                    OveridePb();
                    OverideScore();
                }
                OveridedPb = true;
            }
        }

        /// <summary>
        /// Both this run and the stored entry need at least one segment, since the last one is
        /// read. Only a strictly smaller time replaces the entry; a tie keeps the old one. The new
        /// entry takes the menu's current level and bike at save time.
        /// </summary>
        private void OveridePb()
        {
            bool found = false;
            for (int i = 0; i < PersonalData.Count; i++)
            {
                if (PersonalData[i].LevelName == CurrentRun.LevelName)
                {
                    if (PersonalData[i].Segments[PersonalData[i].Segments.Count - 1].timestep > CurrentRun.Segments[CurrentRun.Segments.Count - 1].timestep)
                    {
                        PersonalData[i] = new GhostData(Parent.Menus.CurrentLevel, Parent.Menus.CurrentBike);
                        foreach (GhostSegmentData G in CurrentRun.Segments)
                            PersonalData[i].Segments.Add(G);
                    }
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                PersonalData.Add(new GhostData(Parent.Menus.CurrentLevel, Parent.Menus.CurrentBike));
                foreach (GhostSegmentData G in CurrentRun.Segments)
                    PersonalData[PersonalData.Count - 1].Segments.Add(G);
            }
        }

        /// <summary>
        /// Discards every personal run and hides the personal ghost; high scores stay.
        /// </summary>
        public void ClearPb()
        {
            PersonalData = new List<GhostData>();
            PlayPersonBest = false;
        }

        /// <summary>
        /// Merges a run supplied by the caller with the same rule: a strictly faster time replaces,
        /// and a level not yet present is appended.
        /// </summary>
        public void OverideScore(GhostData Data)
        {
            lock (HighScoresData)
            {
                bool found = false;
                for (int i = 0; i < HighScoresData.Count; i++)
                {
                    if (HighScoresData[i].LevelName == Data.LevelName)
                    {
                        if (HighScoresData[i].Segments[HighScoresData[i].Segments.Count - 1].timestep > Data.Segments[Data.Segments.Count - 1].timestep)
                        {
                            HighScoresData[i] = new GhostData(Data.LevelName, Data.Bike);
                            foreach (GhostSegmentData G in Data.Segments)
                                HighScoresData[i].Segments.Add(G);
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    HighScoresData.Add(new GhostData(Data.LevelName, Data.Bike));
                    foreach (GhostSegmentData G in Data.Segments)
                        HighScoresData[HighScoresData.Count - 1].Segments.Add(G);
                }
            }
        }

        /// <summary>
        /// Same merge for the just-finished recording, stored under the menu's current level and
        /// bike.
        /// </summary>
        private void OverideScore()
        {
            lock (HighScoresData)
            {
                bool found = false;
                for (int i = 0; i < HighScoresData.Count; i++)
                {
                    if (HighScoresData[i].LevelName == CurrentRun.LevelName)
                    {
                        if (HighScoresData[i].Segments[HighScoresData[i].Segments.Count - 1].timestep > CurrentRun.Segments[CurrentRun.Segments.Count - 1].timestep)
                        {
                            HighScoresData[i] = new GhostData(Parent.Menus.CurrentLevel, Parent.Menus.CurrentBike);
                            foreach (GhostSegmentData G in CurrentRun.Segments)
                                HighScoresData[i].Segments.Add(G);
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    HighScoresData.Add(new GhostData(Parent.Menus.CurrentLevel, Parent.Menus.CurrentBike));
                    foreach (GhostSegmentData G in CurrentRun.Segments)
                        HighScoresData[HighScoresData.Count - 1].Segments.Add(G);
                }
            }
        }

        /// <summary>
        /// Index of the next segment the timer has not yet passed; drawing interpolates from the
        /// segment before it.
        /// </summary>
        int lastsegment = 0;
        int lasthighsegment = 0;
        public void Draw(ref SpriteBatch sb)
        {
            if (PlayPersonBest)
            {
                // Advances at most one segment per call: with segments at 0 and 516, a timer of 10
                // moves the cursor to 1, and it stays there until the timer exceeds 516.
                for (int i = lastsegment; i < Ghost.Segments.Count; i++)
                {
                    if (Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds > Ghost.Segments[i].timestep)
                    {
                        lastsegment = i + 1;
                        break;
                    }
                }
                // Nothing is drawn before the first segment is passed or once the cursor reaches
                // the last one.
                if (lastsegment > 0 && lastsegment < Ghost.Segments.Count)
                {
                    Vector2 Pos = Vector2.Zero;
                    // Fraction of the way between the two samples: at a timer of 258 between
                    // samples at 0 and 516 it is 0.5.
                    Pos.X = MathHelper.Lerp(Ghost.Segments[lastsegment - 1].Pos.X, Ghost.Segments[lastsegment].Pos.X, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - Ghost.Segments[lastsegment - 1].timestep) / (Ghost.Segments[lastsegment].timestep - Ghost.Segments[lastsegment - 1].timestep));
                    Pos.Y = MathHelper.Lerp(Ghost.Segments[lastsegment - 1].Pos.Y, Ghost.Segments[lastsegment].Pos.Y, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - Ghost.Segments[lastsegment - 1].timestep) / (Ghost.Segments[lastsegment].timestep - Ghost.Segments[lastsegment - 1].timestep));

                    float Rot = 0;
                    // Turns the short way round: from 6.1 to 0.2 the gap of 5.9 exceeds pi, so 0.2
                    // becomes about 6.48 and the lerp runs from 6.1 up to 6.48.
                    if (MathHelper.Distance(Ghost.Segments[lastsegment - 1].Rotation, Ghost.Segments[lastsegment].Rotation) <= MathHelper.Pi)
                        Rot = MathHelper.Lerp(Ghost.Segments[lastsegment - 1].Rotation, Ghost.Segments[lastsegment].Rotation, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - Ghost.Segments[lastsegment - 1].timestep) / (Ghost.Segments[lastsegment].timestep - Ghost.Segments[lastsegment - 1].timestep));
                    else
                    {
                        if (Ghost.Segments[lastsegment - 1].Rotation < Ghost.Segments[lastsegment].Rotation)
                            Rot = MathHelper.Lerp(Ghost.Segments[lastsegment - 1].Rotation + MathHelper.TwoPi, Ghost.Segments[lastsegment].Rotation, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - Ghost.Segments[lastsegment - 1].timestep) / (Ghost.Segments[lastsegment].timestep - Ghost.Segments[lastsegment - 1].timestep));
                        else
                            Rot = MathHelper.Lerp(Ghost.Segments[lastsegment - 1].Rotation, Ghost.Segments[lastsegment].Rotation + MathHelper.TwoPi, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - Ghost.Segments[lastsegment - 1].timestep) / (Ghost.Segments[lastsegment].timestep - Ghost.Segments[lastsegment - 1].timestep));
                    }

                    // Drawn in screen space at half-strength gray, rotated about the centre of a
                    // 140 by 75 frame.
                    sb.Draw(TextureFrame, Pos - Parent.camera.pos, null, Color.Gray * 0.5f, Rot, new Vector2(140f / 2, 75f / 2), 1f, SpriteEffects.None, 0f);
                }
            }
            if (PlayHighScore)
            {
                for (int i = lasthighsegment; i < GhostHighScore.Segments.Count; i++)
                {
                    if (Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds > GhostHighScore.Segments[i].timestep)
                    {
                        lasthighsegment = i + 1;
                        break;
                    }
                }
                // The scan runs a second time here, so this cursor can move up to two segments per
                // call.
                for (int i = lasthighsegment; i < GhostHighScore.Segments.Count; i++)
                {
                    if (Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds > GhostHighScore.Segments[i].timestep)
                    {
                        lasthighsegment = i + 1;
                        break;
                    }
                }
                if (lasthighsegment > 0 && lasthighsegment < GhostHighScore.Segments.Count)
                {
                    Vector2 Pos = Vector2.Zero;
                    Pos.X = MathHelper.Lerp(GhostHighScore.Segments[lasthighsegment - 1].Pos.X, GhostHighScore.Segments[lasthighsegment].Pos.X, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - GhostHighScore.Segments[lasthighsegment - 1].timestep) / (GhostHighScore.Segments[lasthighsegment].timestep - GhostHighScore.Segments[lasthighsegment - 1].timestep));
                    Pos.Y = MathHelper.Lerp(GhostHighScore.Segments[lasthighsegment - 1].Pos.Y, GhostHighScore.Segments[lasthighsegment].Pos.Y, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - GhostHighScore.Segments[lasthighsegment - 1].timestep) / (GhostHighScore.Segments[lasthighsegment].timestep - GhostHighScore.Segments[lasthighsegment - 1].timestep));

                    float Rot = 0;
                    if (MathHelper.Distance(GhostHighScore.Segments[lasthighsegment - 1].Rotation, GhostHighScore.Segments[lasthighsegment].Rotation) <= MathHelper.Pi)
                        Rot = MathHelper.Lerp(GhostHighScore.Segments[lasthighsegment - 1].Rotation, GhostHighScore.Segments[lasthighsegment].Rotation, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - GhostHighScore.Segments[lasthighsegment - 1].timestep) / (GhostHighScore.Segments[lasthighsegment].timestep - GhostHighScore.Segments[lasthighsegment - 1].timestep));
                    else
                    {
                        if (GhostHighScore.Segments[lasthighsegment - 1].Rotation < GhostHighScore.Segments[lasthighsegment].Rotation)
                            Rot = MathHelper.Lerp(GhostHighScore.Segments[lasthighsegment - 1].Rotation + MathHelper.TwoPi, GhostHighScore.Segments[lasthighsegment].Rotation, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - GhostHighScore.Segments[lasthighsegment - 1].timestep) / (GhostHighScore.Segments[lasthighsegment].timestep - GhostHighScore.Segments[lasthighsegment - 1].timestep));
                        else
                            Rot = MathHelper.Lerp(GhostHighScore.Segments[lasthighsegment - 1].Rotation, GhostHighScore.Segments[lasthighsegment].Rotation + MathHelper.TwoPi, (float)(Parent.Game_Time_Trial_Mode_Timer.TotalMilliseconds - GhostHighScore.Segments[lasthighsegment - 1].timestep) / (GhostHighScore.Segments[lasthighsegment].timestep - GhostHighScore.Segments[lasthighsegment - 1].timestep));
                    }

                    // Uses the high-score bike's frame texture with the same tint and origin as
                    // the personal ghost.
                    sb.Draw(HTextureFrame, Pos - Parent.camera.pos, null, Color.Gray * 0.5f, Rot, new Vector2(140f / 2, 75f / 2), 1f, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
