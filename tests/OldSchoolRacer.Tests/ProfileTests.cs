/*
 * Checks that player profiles, and the score boards they feed, are kept, switched, saved and
 * reloaded by the shared game. Most tests set a request flag such as LoadProfile or SaveSoon and
 * then step once so the game carries it out. ChangeProfileTo answers the profile dialog in
 * advance, waits until the game reports the new gamertag with selection finished, and then taps
 * start so that profile's saved progress loads. The score tests use both a standalone
 * GloableScoresClass and the game's own boards.
 */
using System.Collections.Generic;
using BelreRo.Networking;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    [Collection("game")]
    public class ProfileTests
    {
        readonly GameFixture f;
        /// <summary>
        /// Reset runs before every test, because xUnit builds a new instance of this class for each
        /// one.
        /// </summary>
        public ProfileTests(GameFixture fixture) { f = fixture; f.Reset(); }

        // Change Profile on the splash screen, answered with the name; then the start loads that profile.
        string ChangeProfileTo(string name)
        {
            Game1 g = f.Game;
            g.Menus.CurrentMenu = "splashscreen";
            // The answer is queued before the tap that opens the dialog.
            GameFixture.Answer(name + "\n");
            string printed = GameFixture.Printed(() =>
            {
                f.Tap(400, 130);
                // Eventually keeps stepping until the name has changed and selection has ended.
                Assert.True(GameFixture.Eventually(() =>
                {
                    f.Step();
                    return g.ProfileOne.gamertag == name && !g.ProfileOne.SelectingProfile;
                }));
            });
            // The start tap, after which one step loads the chosen profile.
            f.Tap(400, 370);
            f.Step();
            return printed;
        }

        [Fact]
        public void ASecondProfileStartsFreshAndTheFirstComesBackWithItsProgress()
        {
            Game1 g = f.Game;
            string first = g.ProfileOne.gamertag;
            g.Menus.CurrentMenu = "splashscreen";
            f.Tap(400, 370);
            f.Step();
            string key = g.ProfileOne.PrimaryKey;
            // This progress is saved for the first profile by SaveSoon and one step.
            g.Menus.AddtoCompleatedLevels("easy1");
            g.Menus.PerscentageCompleate = 40;
            g.Menus.SaveSoon = true;
            f.Step();

            string box = ChangeProfileTo("second rider");
            // The dialog lists the saved profiles with their completion, e.g. "name 40%".
            Assert.Contains("[Change Profile]", box);
            Assert.Contains(first + " 40%", box);
            Assert.Empty(g.Menus.LevelsCompleted);
            // A new profile gets a new key ending in its own name, and starts with no completed
            // levels.
            Assert.EndsWith("$second rider", g.ProfileOne.PrimaryKey);
            Assert.NotEqual(key, g.ProfileOne.PrimaryKey);

            // Switching back brings back that profile's levels and its key.
            ChangeProfileTo(first);
            Assert.Contains("easy1", g.Menus.LevelsCompleted);
            Assert.Equal(key, g.ProfileOne.PrimaryKey);

            // Cancel keeps the profile; the last chosen is welcomed at the next start
            g.Menus.CurrentMenu = "splashscreen";
            // An empty answer cancels the dialog, and the current profile is kept.
            GameFixture.Answer("");
            f.Tap(400, 130);
            Assert.True(GameFixture.Eventually(() =>
            {
                f.Step();
                return !g.ProfileOne.SelectingProfile;
            }));
            Assert.Equal(first, g.ProfileOne.gamertag);
            // Loading profiles into a new ProfileClass replaces its gamertag with the one chosen
            // last.
            ProfileClass next = new ProfileClass(g) { gamertag = "someone else" };
            next.LoadProfiles();
            Assert.Equal(first, next.gamertag);
        }

        [Fact]
        public void ProfileIsSavedAndComesBackOnTheNextLoad()
        {
            Game1 g = f.Game;
            g.LoadProfile = true;
            f.Step();
            string key = g.ProfileOne.PrimaryKey;
            // 31000 is recorded as this level's best before the save.
            g.Menus.MedalHandler.CheckMedals("insane2", 31000);
            g.Menus.AddtoCompleatedLevels("insane2");
            g.Menus.UsedBikes[1] = true;
            g.Menus.CurrentBike = 1;
            g.Menus.DataOn = false;
            g.Menus.TiltScreenLayout = 3;
            g.Player1._Crashes = 7;
            g.GameMusic.Volume = 0.25f;
            g.HUDTime = false;
            g.TouchSensitivity = 12;
            g.GhostLevelData.PersonalData.Add(new GhostData("insane2", 1));
            g.GhostLevelData.PersonalData[^1].AddSegment(100, new Microsoft.Xna.Framework.Vector2(5, 6), 1);
            // The step saves, and SaveSoon is then expected to be cleared.
            g.Menus.SaveSoon = true;
            f.Step();
            Assert.False(g.Menus.SaveSoon);

            // 20000 would beat 31000, so the medal and best read after the reload show whether the
            // saved values came back.
            g.Menus.MedalHandler.CheckMedals("insane2", 20000);
            g.Menus.LevelsCompleted = new List<string>();
            g.Menus.UsedBikes[1] = false;
            g.Menus.CurrentBike = 0;
            g.Menus.DataOn = true;
            g.Menus.TiltScreenLayout = 1;
            g.Player1._Crashes = 0;
            g.GameMusic.Volume = 1;
            g.HUDTime = true;
            g.TouchSensitivity = 5;
            g.GhostLevelData.PersonalData.Clear();
            // The key is cleared so that only the load can restore it.
            g.ProfileOne.PrimaryKey = null;

            g.LoadProfile = true;
            f.Step();
            Assert.Equal(key, g.ProfileOne.PrimaryKey);
            Assert.Equal(1, g.Menus.MedalHandler.GotMedal("insane2"));
            Assert.Equal("00:31:000", g.Menus.MedalHandler.GetPb("insane2"));
            Assert.Contains("insane2", g.Menus.LevelsCompleted);
            Assert.True(g.Menus.UsedBikes[1]);
            Assert.Equal(1, g.Menus.CurrentBike);
            Assert.False(g.Menus.DataOn);
            Assert.Equal(3, g.Menus.TiltScreenLayout);
            Assert.Equal(7, g.Player1._Crashes);
            Assert.Equal(0.25f, g.GameMusic.Volume);
            Assert.False(g.HUDTime);
            Assert.Equal(12, g.TouchSensitivity);
            Assert.Equal(new Microsoft.Xna.Framework.Vector2(5, 6), g.GhostLevelData.PersonalData.Find(d => d.LevelName == "insane2").Segments[0].Pos);
            // These are put back to the defaults set above, since the game is shared.
            g.Menus.CurrentBike = 0;
            g.HUDTime = true;
            g.Menus.DataOn = true;
        }

        [Fact]
        public void BoardKeepsOneRowAPlayerInOrderUpToItsCap()
        {
            GloableScoresClass scores = new GloableScoresClass();
            // Names match without regard to case, and each player keeps one row. On level boards
            // lower is better, so a's 300 gives way to 200, and a later 250 does not replace it.
            scores.Add_Score("a", 300, "easy1");
            scores.Add_Score("b", 100, "easy1");
            scores.Add_Score("A", 200, "easy1");
            scores.Add_Score("a", 250, "easy1");
            Assert.Equal(new[] { "b", "a" }, scores.LevelScores["easy1"].Scores.ConvertAll(s => s.Name));
            Assert.Equal(200, scores.LevelScores["easy1"].Scores[1].Score);

            // The crashes board keeps the higher value instead, so b's 9 survives a later 3 and
            // comes first.
            scores.Add_Score("a", 5, "_crashes");
            scores.Add_Score("b", 9, "_crashes");
            scores.Add_Score("b", 3, "_crashes");
            Assert.Equal(new[] { "b", "a" }, scores.LevelScores["_crashes"].Scores.ConvertAll(s => s.Name));
            Assert.Equal(9, scores.LevelScores["_crashes"].Scores[0].Score);

            // This board also puts higher first and stops at 150 rows, so the best 150 of the 200
            // are kept, led by 1000.
            for (int i = 0; i < 200; i++)
                scores.Add_Score("rider" + i, 1000 - i, "wheely");
            Assert.Equal(150, scores.LevelScores["wheely"].Scores.Count);
            Assert.Equal(1000, scores.LevelScores["wheely"].Scores[0].Score);
        }

        [Fact]
        public void ComputerScoresAreMadeOnceForAProfile()
        {
            Game1 g = f.Game;
            // With the flag off and the boards empty, loading a profile creates computer rows and
            // sets the flag. Saving and loading again must leave the row count as it was.
            g._Create_Fake_Scores = false;
            g.GloableScores.LevelScores.Clear();
            g.LoadProfile = true;
            f.Step();
            Assert.True(g._Create_Fake_Scores);
            int rows = g.GloableScores.LevelScores["insane3"].Scores.Count;
            Assert.True(rows > 100);
            Assert.All(g.GloableScores.LevelScores["insane3"].Scores, s => Assert.StartsWith("fake12345678900", s.Name));
            g.Menus.SaveSoon = true;
            f.Step();
            g.LoadProfile = true;
            f.Step();
            Assert.Equal(rows, g.GloableScores.LevelScores["insane3"].Scores.Count);
        }

        [Fact]
        public void FinishedRunIsAddedToTheLevelsBoard()
        {
            Game1 g = f.Game;
            g.GloableScores.LevelScores.Remove("beginner4");
            // The name is given in mixed case and the time as a negative number. After one step
            // the row appears on the lower-case board with the positive value and marked new.
            g.Menus.AddSpeedRun("Beginner4", -4321);
            Assert.True(g._Req_Add_Score);
            f.Step();
            HighScore row = g.GloableScores.LevelScores["beginner4"].Scores[0];
            Assert.Equal(g.ProfileOne.PrimaryKey, row.Name);
            Assert.Equal(4321, row.Score);
            Assert.True(row.New);
            // Saved and loaded back, the row keeps its date
            row.Date = new System.DateTime(2012, 5, 1, 10, 30, 0);
            g.Menus.SaveSoon = true;
            f.Step();
            g.LoadProfile = true;
            f.Step();
            Assert.Equal(row.Date, g.GloableScores.LevelScores["beginner4"].Scores.Find(s => s.Name == row.Name).Date);
        }

        [Fact]
        public void PersonalBestsGoToTheServerAndComeBackIntoTheBoards()
        {
            Game1 g = f.Game;
            g.LoadProfile = true;
            f.Step();
            // This gives easy2 a personal best, and its board is emptied before sending.
            g.Menus.MedalHandler.CheckMedals("easy2", 7777);
            g.GloableScores.LevelScores.Remove("easy2");
            g.Menus.SendScoresToSever(31);
            for (int i = 0; i < 100; i++)
                g.Menus.SendScoresToSever(0.01f);
            // A computer row and an old last-sync date are set on the board before receiving.
            g.GloableScores.Add_Score("fake12345678900someone", 9000, "easy2", false);
            g.GloableScores.LevelScores["easy2"].DateLastScyned = new System.DateTime(2011, 1, 1);
            // Receiving is repeated until the player's row appears, at most 400 times. The row's
            // score must then equal the personal best that was sent.
            for (int i = 0; i < 400 && !g.GloableScores.LevelScores["easy2"].Scores.Exists(s => s.Name == g.ProfileOne.PrimaryKey); i++)
                g.Menus.ReciveScoresFromSever(2);
            HighScore mine = g.GloableScores.LevelScores["easy2"].Scores.Find(s => s.Name == g.ProfileOne.PrimaryKey);
            Assert.NotNull(mine);
            Assert.Equal(g.Menus.MedalHandler.GetPbGame("easy2"), mine.Score);
        }
    }
}
