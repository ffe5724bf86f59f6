/*
 * Keeps per-level player progress for a game: tokens collected in each level, medal thresholds and
 * medals won, best and last results, and the token counts needed to unlock levels. Each handler
 * class holds lists of small structs keyed by level name and finds entries by scanning for a
 * matching name, mostly case-insensitively. MedalHanderClass.Add must run for a level before its
 * results are checked, because it creates that level's medal, collected-medal, best and last-run
 * entries together and in the same order. Structs that hold a List or array can be changed through
 * a list indexer, because only the reference is copied; structs with value fields are replaced
 * whole.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// Groups the three values passed together for one leaderboard submission: the board name, the
    /// player name and the integer score.
    /// </summary>
    public struct EliteScoresToSend
    {
        public string leaderboard;
        public string name;
        public int score;

        public EliteScoresToSend(string lvlname, string playername, int playerscore)
        {
            leaderboard = lvlname;
            name = playername;
            score = playerscore;
        }
    }

    /// <summary>
    /// Pairs an animated padlock sprite with its screen position and an optional start delay, in
    /// milliseconds, that holds off drawing.
    /// </summary>
    public struct PadLockAnitamionStru
    {
        public AnimatedTexture2D Sprite;
        public Vector2 Pos;
        public float Delay;

        public PadLockAnitamionStru(Texture2D sprite, Vector2 thepos)
        {
            // With this two-argument form the delay is zero, so the sprite is drawn from the first
            // Draw call.
            Delay = 0;
            Sprite = new AnimatedTexture2D(sprite, 8, 100);
            Pos = thepos;
        }

        public PadLockAnitamionStru(Texture2D sprite, Vector2 thepos, float delay)
        {

            Sprite = new AnimatedTexture2D(sprite, 8, 100);
            Pos = thepos;
            Delay = delay;
        }

        /// <summary>
        /// Counts Delay down by the frame's elapsed milliseconds and draws nothing until it reaches
        /// zero or below; from then on each call draws the sprite in white at Pos. Because this is
        /// a struct method, the countdown is stored in the same struct instance the call is made
        /// on.
        /// </summary>
        public void Draw(ref GameTime time, ref SpriteBatch sb)
        {
            if (Delay > 0)
            {
                Delay -= (float)time.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                Sprite.Draw(time, sb, Pos, Color.White);
            }
        }
    }

    /// <summary>
    /// Per-level token record with one flag per token in Collected, all false at creation; a
    /// numberoftokens of zero or less gives an empty list.
    /// </summary>
    public struct TokenStruc
    {
        public string Name;
        public List<bool> Collected;

        public TokenStruc(string lvlname, int numberoftokens)
        {
            Collected = new List<bool>();
            Name = lvlname;
            for (int i = 0; i < numberoftokens; i++)
            {
                Collected.Add(false);
            }
        }
    }

    /// <summary>
    /// Holds the token records for every level and reports counts and completion ratios; the three
    /// name lists sort levels into normal, crazy and unhinged sets for GetPerCompleate.
    /// </summary>
    public class TokenClassHand
    {
        public List<TokenStruc> Tokens = new List<TokenStruc>();

        List<string> normallevels = new List<string>();
        List<string> crazylevels = new List<string>();
        List<string> unhingedlevels = new List<string>();

        public TokenClassHand()
        {
            //normallevels
            normallevels.Add("beginning");
            normallevels.Add("branch off");
            normallevels.Add("dont get burnt");
            normallevels.Add("darkness");
            normallevels.Add("hello world");
            normallevels.Add("hill climb");
            normallevels.Add("loop the loop");
            normallevels.Add("now thats a drop!");
            normallevels.Add("ride the plank");
            normallevels.Add("skating ring");
            normallevels.Add("stepping stones");
            normallevels.Add("the hot planet");

            //crazylevels
            crazylevels.Add("crusher");
            crazylevels.Add("dominoes");
            crazylevels.Add("enigmatic");
            crazylevels.Add("hammer");
            crazylevels.Add("icy conundrum");
            crazylevels.Add("props");
            crazylevels.Add("slipery slope");
            crazylevels.Add("the planet of choice");
            crazylevels.Add("which way is best");
            crazylevels.Add("skipping stones");
            crazylevels.Add("speed bumps");

            //Unhinged
            unhingedlevels.Add("drain pipes");
            unhingedlevels.Add("free wheel");
            unhingedlevels.Add("high rollers");
            unhingedlevels.Add("lava world");
            unhingedlevels.Add("now thats weird");
            unhingedlevels.Add("platformer");
            unhingedlevels.Add("swings");
            unhingedlevels.Add("this is hard");
            unhingedlevels.Add("ascend");
        }

        /// <summary>
        /// No check is made for an existing entry with the same name, so lookups by name that stop
        /// at the first match would ignore a later duplicate.
        /// </summary>
        public void Add(string lvlname, int numberoftokens)
        {
            Tokens.Add(new TokenStruc(lvlname, numberoftokens));
        }

        /// <summary>
        /// Sums the true flags across every level, including levels that appear in none of the
        /// three difficulty lists.
        /// </summary>
        public int GetNumberOfCollectedTokens()
        {
            int collected = 0;
            foreach (TokenStruc level in Tokens)
            {
                foreach (bool collectToken in level.Collected)
                {
                    if (collectToken)
                    {
                        collected += 1;
                    }
                }
            }
            return collected;
        }

        /// <summary>
        /// Returns the fraction of tokens collected for each difficulty: X for normal, Y for crazy,
        /// Z for unhinged, and W always 0. Each level is matched against the lists in that order by
        /// exact, case-sensitive name, and a level in no list is not counted. Example: normal
        /// levels holding 12 tokens, 3 of them collected, give X = 3 / 12 = 0.25.
        /// </summary>
        public Vector4 GetPerCompleate()
        {
            int NormalToken = 0;
            int NormalMaxToken = 0;

            int CrazyToken = 0;
            int CrazyMaxToken = 0;

            int UnhingedToken = 0;
            int UnhingedMaxToken = 0;

            bool ForLoopBreak = false;

            foreach (TokenStruc Level in Tokens)
            {
                // Reset for each level, so a match in an earlier level does not skip the crazy and
                // unhinged checks for this one.
                ForLoopBreak = false;

                for (int i = 0; i < normallevels.Count; i++)
                {
                    if (Level.Name == normallevels[i])
                    {
                        foreach (bool T in Level.Collected)
                        {
                            if (T)
                            {
                                NormalToken++;
                            }
                            NormalMaxToken++;
                        }
                        ForLoopBreak = true;
                    }
                }

                // Searched only when no normal name matched, so a level counts toward at most one
                // difficulty.
                if (!ForLoopBreak)
                {
                    for (int i = 0; i < crazylevels.Count; i++)
                    {
                        if (Level.Name == crazylevels[i])
                        {
                            foreach (bool T in Level.Collected)
                            {
                                if (T)
                                {
                                    CrazyToken++;
                                }
                                CrazyMaxToken++;
                            }
                            ForLoopBreak = true;
                        }
                    }
                }

                if (!ForLoopBreak)
                {
                    for (int i = 0; i < unhingedlevels.Count; i++)
                    {
                        if (Level.Name == unhingedlevels[i])
                        {
                            foreach (bool T in Level.Collected)
                            {
                                if (T)
                                {
                                    UnhingedToken++;
                                }
                                UnhingedMaxToken++;
                            }
                            ForLoopBreak = true;
                        }
                    }
                }
            }

            // Casting the numerator to float makes the division floating point, so partial
            // completion is not truncated to 0 as integer division would do.
            return new Vector4((float)NormalToken / NormalMaxToken, (float)CrazyToken / CrazyMaxToken, (float)UnhingedToken / UnhingedMaxToken, 0);
        }

        /// <summary>
        /// Counts collected tokens for the first record whose name matches exactly
        /// (case-sensitive), or returns 0 if none matches.
        /// </summary>
        public int GetNumberOfCollectedTokens(string LevelName)
        {
            int collected = 0;
            foreach (TokenStruc level in Tokens)
            {
                if (level.Name == LevelName)
                {
                    foreach (bool collectToken in level.Collected)
                    {
                        if (collectToken)
                        {
                            collected += 1;
                        }
                    }
                    break;
                }
            }
            return collected;
        }

        /// <summary>
        /// Token total for the first exactly matching level, equal to its Collected count; 0 when
        /// no level matches.
        /// </summary>
        public int GetNumberOfTokens(string LevelName)
        {
            int Max = 0;
            foreach (TokenStruc level in Tokens)
            {
                if (level.Name == LevelName)
                {
                    foreach (bool collectToken in level.Collected)
                    {
                            Max += 1;
                    }
                    break;
                }
            }
            return Max;
        }

        /// <summary>
        /// Total tokens over all levels, collected or not; together with
        /// GetNumberOfCollectedTokens() this gives overall progress.
        /// </summary>
        public int GetNumberOfTokens()
        {
            int Max = 0;
            foreach (TokenStruc level in Tokens)
            {
                Max += level.Collected.Count;
            }
            return Max;
        }

        /// <summary>
        /// Returns a new array copied from the first matching level's flags, so changes to it do
        /// not alter the stored list; returns null when no level has that exact name.
        /// </summary>
        public bool[] GetTokensForLevel(string LevelName)
        {
            foreach (TokenStruc level in Tokens)
            {
                if (level.Name == LevelName)
                {
                    bool[] Temp = new bool[level.Collected.Count];
                    int i = 0;
                    foreach (bool collectToken in level.Collected)
                    {
                        Temp[i] = collectToken;
                        i++;
                    }
                    return Temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies each coin's Collected value into the matching level's flags by position,
        /// comparing names case-insensitively. InTokens needs at least as many entries as the level
        /// has tokens; any extra coins are ignored.
        /// </summary>
        public void SetTokens(string LevelName, CoinClass[] InTokens)
        {
            for (int Loop = 0; Loop < Tokens.Count; Loop++)
            {
                if (Tokens[Loop].Name.ToLower() == LevelName.ToLower())
                {
                    for (int Loop2 = 0; Loop2 < Tokens[Loop].Collected.Count; Loop2++)
                    {
                        // Assigning through Tokens[Loop] works although TokenStruc is a struct,
                        // because the indexer's copy shares the same Collected list reference.
                        Tokens[Loop].Collected[Loop2] = InTokens[Loop2].Collected;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Three medal flags for a level, in the same order as MedalStruc.Times: gold, silver, bronze.
    /// </summary>
    public struct CollectMedalsStruc
    {
        public string Name;
        public bool[] Medals;

        public CollectMedalsStruc(string name, bool M1, bool M2, bool M3)
        {
            Name = name;
            Medals = new bool[3];
            Medals[0] = M1;
            Medals[1] = M2;
            Medals[2] = M3;
        }
    }

    /// <summary>
    /// One result for a level; GetPb and GetPbTime read LvlTime as milliseconds, and the medal
    /// handler treats 0 as no result yet.
    /// </summary>
    public struct PersonalBestTimeClass
    {
        public string Name;
        public float LvlTime;
        public bool SendToSever;

        public PersonalBestTimeClass(string lvlname, float lvltime)
        {
            Name = lvlname;
            LvlTime = lvltime;
            // The two-argument constructor marks the result for sending by default.
            SendToSever = true;
        }

        public PersonalBestTimeClass(string lvlname, float lvltime, bool SendIt)
        {
            Name = lvlname;
            LvlTime = lvltime;
            SendToSever = SendIt;
        }

        /// <summary>
        /// The value is truncated to an int before it is passed on with the level name, gamertag
        /// and key.
        /// </summary>
        public void SendScoreToSever(string gamertag, string key)
        {
            SeverLeaderboard.SendScore(Name, gamertag, (int)LvlTime, key);
        }
    }

    /// <summary>
    /// Medal thresholds for one level, indexed 0 gold, 1 silver, 2 bronze.
    /// </summary>
    public struct MedalStruc
    {
        public float[] Times;
        public string Name;

        public MedalStruc(string LvlName, float goldtime, float silvertime, float brondstime)
        {
            Times = new float[3];
            Times[0] = goldtime;
            Times[1] = silvertime;
            Times[2] = brondstime;
            Name = LvlName;
        }
    }

    /// <summary>
    /// Tracks medal thresholds, medals earned, best results and the most recent result for each
    /// level. Add fills all four lists at once, so position i in Pb and LastTimeRun refers to the
    /// same level; the Check methods rely on this when they update LastTimeRun at the index found
    /// in Pb.
    /// </summary>
    public class MedalHanderClass
    {
        List<MedalStruc> Medals = new List<MedalStruc>();
        public List<CollectMedalsStruc> CollectedMedals = new List<CollectMedalsStruc>();
        public List<PersonalBestTimeClass> Pb = new List<PersonalBestTimeClass>();
        List<PersonalBestTimeClass> LastTimeRun = new List<PersonalBestTimeClass>();

        public void Add(string LevelName, float gold, float silver, float bronds)
        {
            Medals.Add(new MedalStruc(LevelName, gold, silver, bronds));

            CollectedMedals.Add(new CollectMedalsStruc(LevelName, false, false, false));

            Pb.Add(new PersonalBestTimeClass(LevelName, 0));

            LastTimeRun.Add(new PersonalBestTimeClass(LevelName, 0));
        }

        /// <summary>
        /// Derives silver and bronze from the gold time: with gold 20000, silver is 22000 and
        /// bronze 28000, so lower times earn better medals.
        /// </summary>
        public void Add(string LevelName, float gold)
        {
            Add(LevelName, gold, gold * 1.1f, gold * 1.4f);
        }

        /// <summary>
        /// Copies the thresholds of the matching level, comparing names case-insensitively; with no
        /// match all three stay 0, and with duplicate names the last one wins.
        /// </summary>
        public float[] GetTimes(string levelname)
        {
            float[] Times = new float[3];
            foreach (MedalStruc Level in Medals)
            {
                if (Level.Name.ToLower() == levelname.ToLower())
                {
                    Times[0] = Level.Times[0];
                    Times[1] = Level.Times[1];
                    Times[2] = Level.Times[2];
                }
            }

            return Times;
        }

        /// <summary>
        /// Level names in the order they were added.
        /// </summary>
        public Queue<string> GetNames()
        {
            Queue<string> Names = new Queue<string>();
            foreach (MedalStruc Level in Medals)
            {
                Names.Enqueue(Level.Name);
            }

            return Names;
        }

        /// <summary>
        /// For timed levels, where lower is better. Every medal whose threshold the time meets is
        /// marked collected, and the method returns the first newly earned medal, scanning from
        /// gold to bronze. Example with thresholds 10000, 11000, 14000 and a time of 10500: gold
        /// fails, silver is new so 1 is returned, and bronze is also marked.
        /// </summary>
        public int CheckMedals(string levelname, float time)
        {
            //Return -1 is no med is earned, else returns the number (gold,silver or bronds)
            int MedalToSend = -1;

            foreach (MedalStruc Level in Medals)
            {
                if (levelname.ToLower() == Level.Name.ToLower())
                {
                    for (int Loop = 0; Loop < CollectedMedals.Count; Loop++)
                    {
                        if (CollectedMedals[Loop].Name.ToLower() == levelname.ToLower())
                        {
                            for (int Loop2 = 0; Loop2 < 3; Loop2++)
                            {
                                if (time <= Level.Times[Loop2])
                                {
                                    if (!CollectedMedals[Loop].Medals[Loop2] && MedalToSend == -1)
                                    {
                                        MedalToSend = Loop2;
                                    }
                                    // The flag is set after the check, so a medal already held is
                                    // never returned again; the write reaches the stored array
                                    // because the struct copy shares the Medals reference.
                                    CollectedMedals[Loop].Medals[Loop2] = true;
                                }
                            }
                            break;
                        }
                    }

                    for (int Loop = 0; Loop < Pb.Count; Loop++)
                    {
                        if (Pb[Loop].Name.ToLower() == levelname.ToLower())
                        {
                            PersonalBestTimeClass Temp = new PersonalBestTimeClass(levelname, time);
                            // A stored 0 means no best yet, so the first run always becomes the
                            // best; after that only a strictly lower time replaces it.
                            if (Pb[Loop].LvlTime == 0)
                            {
                                Pb[Loop] = Temp;
                            }
                            else if (Pb[Loop].LvlTime > time)
                            {
                                Pb[Loop] = Temp;
                            }
                            // The last run is recorded whatever the outcome, at the same index as
                            // in Pb.
                            LastTimeRun[Loop] = Temp;
                            break;
                        }
                    }
                    break;
                }
            }

            return MedalToSend;
        }

        /// <summary>
        /// Score-based variant, where higher is better: a medal is marked when the score reaches
        /// its threshold, and the best is replaced only by a strictly higher score. Nothing is
        /// returned, so callers cannot tell which medal is new.
        /// </summary>
        public void CheckGameMedals(string levelname, float score)
        {
            foreach (MedalStruc Level in Medals)
            {
                if (levelname.ToLower() == Level.Name.ToLower())
                {
                    for (int Loop = 0; Loop < CollectedMedals.Count; Loop++)
                    {
                        if (CollectedMedals[Loop].Name.ToLower() == levelname.ToLower())
                        {
                            for (int Loop2 = 0; Loop2 < 3; Loop2++)
                            {
                                if (score >= Level.Times[Loop2])
                                {
                                    CollectedMedals[Loop].Medals[Loop2] = true;
                                }
                            }
                            break;
                        }
                    }

                    for (int Loop = 0; Loop < Pb.Count; Loop++)
                    {
                        if (Pb[Loop].Name.ToLower() == levelname.ToLower())
                        {
                            PersonalBestTimeClass Temp = new PersonalBestTimeClass(levelname, score);
                            if (Pb[Loop].LvlTime == 0)
                            {
                                Pb[Loop] = Temp;
                            }
                            else if (Pb[Loop].LvlTime < score)
                            {
                                Pb[Loop] = Temp;
                            }
                            LastTimeRun[Loop] = Temp;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same steps as CheckGameMedals, for levels where a longer result ranks higher: thresholds
        /// are lower bounds and the larger value becomes the best.
        /// </summary>
        public void CheckMedalsLongestTime(string levelname, float score)
        {
            foreach (MedalStruc Level in Medals)
            {
                if (levelname.ToLower() == Level.Name.ToLower())
                {
                    for (int Loop = 0; Loop < CollectedMedals.Count; Loop++)
                    {
                        if (CollectedMedals[Loop].Name.ToLower() == levelname.ToLower())
                        {
                            for (int Loop2 = 0; Loop2 < 3; Loop2++)
                            {
                                if (score >= Level.Times[Loop2])
                                {
                                    CollectedMedals[Loop].Medals[Loop2] = true;
                                }
                            }
                            break;
                        }
                    }

                    for (int Loop = 0; Loop < Pb.Count; Loop++)
                    {
                        if (Pb[Loop].Name.ToLower() == levelname.ToLower())
                        {
                            PersonalBestTimeClass Temp = new PersonalBestTimeClass(levelname, score);
                            if (Pb[Loop].LvlTime == 0)
                            {
                                Pb[Loop] = Temp;
                            }
                            else if (Pb[Loop].LvlTime < score)
                            {
                                Pb[Loop] = Temp;
                            }
                            LastTimeRun[Loop] = Temp;
                            break;
                        }
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// Returns the index of the best medal held for the level (0 gold, 1 silver, 2 bronze), or
        /// 4 when no medal is held or the name is not found.
        /// </summary>
        public byte GotMedal(string levelname)
        {
            foreach (CollectMedalsStruc Level in CollectedMedals)
            {
                if (Level.Name.ToLower() == levelname.ToLower())
                {
                    for (byte i = 0; i < 3; i++)
                    {
                        if (Level.Medals[i])
                        {
                            return i;
                        }
                    }
                }
            }
            return 4;
        }

        /// <summary>
        /// Formats the best value as a time, reading LvlTime as milliseconds: 65123 becomes a span
        /// of 1 minute 5.123 seconds before formatting. The fallback string is returned for an
        /// unknown level.
        /// </summary>
        public string GetPb(string levelname)
        {
            foreach (PersonalBestTimeClass pb in Pb)
            {
                if (pb.Name.ToLower() == levelname.ToLower())
                {
                    return BelreRo.TimeFormat.Timespan_To_String(new TimeSpan(0, 0, 0, 0, (int)pb.LvlTime));
                }
            }
            return "00:00:000";
        }

        /// <summary>
        /// Raw best value truncated to an int, for score-based levels; 0 when the level is unknown.
        /// </summary>
        public int GetPbGame(string levelname)
        {
            foreach (PersonalBestTimeClass pb in Pb)
            {
                if (pb.Name.ToLower() == levelname.ToLower())
                {
                   return (int)pb.LvlTime;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads LvlTime as milliseconds, as GetPb does, but returns the TimeSpan itself, which is
        /// zero for an unknown level.
        /// </summary>
        public TimeSpan GetPbTime(string levelname)
        {
            foreach (PersonalBestTimeClass pb in Pb)
            {
                if (pb.Name.ToLower() == levelname.ToLower())
                {
                    return new TimeSpan(0, 0, 0, 0, (int)pb.LvlTime);
                }
            }
            return new TimeSpan(0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Reads LastTimeRun rather than Pb, so this shows the latest result even when it was not a
        /// best.
        /// </summary>
        public string GetLastAttempt(string levelname)
        {
            foreach (PersonalBestTimeClass pb in LastTimeRun)
            {
                if (pb.Name.ToLower() == levelname.ToLower())
                {
                    return BelreRo.TimeFormat.Timespan_To_String(new TimeSpan(0, 0, 0, 0, (int)pb.LvlTime));
                }
            }
            return "00:00:000";
        }

        /// <summary>
        /// Latest raw result truncated to an int; 0 when the level is not found.
        /// </summary>
        public int GetLastAttemptGame(string levelname)
        {
            foreach (PersonalBestTimeClass pb in LastTimeRun)
            {
                if (pb.Name.ToLower() == levelname.ToLower())
                {
                    return (int)pb.LvlTime;
                }
            }
            return 0;
        }
    }

    public class LevelTextureHandlerClass
    {
        Texture2D Black;
        public bool ZoomIn;
        float[] Angs = new float[18]{0.05f,-0.04f,0.02f,0f,0.1f,-0.07f,0.05f,-0.04f,0.12f,0f,-0.08f,-0.1f,0.04f,0f,0.02f,-0.03f,0.04f,-0.04f};
        Texture2D Holder;
        public float angle;
        MenuClass Parent;
        public float Scale = 1;
    }

    /// <summary>
    /// Number of tokens needed to unlock one level.
    /// </summary>
    public struct TokenReq
    {
        public int TokensReq;
        public string Level;

        public TokenReq(int intokens, string inlevel)
        {
            TokensReq = intokens;
            Level = inlevel;
        }
    }

    /// <summary>
    /// Unlock rules by level name; levels without an entry need no tokens.
    /// </summary>
    public class TokenReqHander
    {
        public List<TokenReq> TokensReq = new List<TokenReq>();

        public void Add (string name, int tokens)
        {
            TokensReq.Add(new TokenReq(tokens, name));
        }

        /// <summary>
        /// Names are compared case-insensitively and the first matching entry decides. Example: a
        /// requirement of 10 returns true with 10 tokens collected and false with 9. Unlisted
        /// levels return true.
        /// </summary>
        public bool CanPlayLevel(string testlevel, int collectedtokens)
        {
            foreach (TokenReq level in TokensReq)
            {
                if (level.Level.ToLower() == testlevel.ToLower())
                {
                    if (level.TokensReq <= collectedtokens)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 for unlisted levels, matching CanPlayLevel treating them as unlocked.
        /// </summary>
        public int TokenRequriedToPlayLevel(string testlevel)
        {
            foreach (TokenReq level in TokensReq)
            {
                if (level.Level.ToLower() == testlevel.ToLower())
                {
                    return level.TokensReq;
                }
            }
            return 0;
        }
    }
}
