/*
 * Drives the running game's menus the way a player would, with taps, back presses and drags, then
 * checks the state each screen leaves behind: current menu, options, chosen level and bike,
 * profile key and rumble. Taps, steps and back presses come from GameFixture. Touch instead sets a
 * touch point and runs a single menu update directly. Dialogs and store pages are observed through
 * GameFixture.Printed and answered in advance with GameFixture.Answer. Since the game is shared by
 * the whole collection, tests that change lists such as the completed levels put them back at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    [Collection("game")]
    public class MenuTests
    {
        readonly GameFixture f;
        readonly MenuClass menus;
        /// <summary>
        /// xUnit builds a new instance of this class for every test, so Reset runs before each one.
        /// </summary>
        public MenuTests(GameFixture fixture) { f = fixture; menus = f.Game.Menus; f.Reset(); }

        void Touch(int x, int y)
        {
            // Unlike Tap, this holds a touch point for exactly one menu update and then clears it,
            // so the menu reads the point once, as a slider does.
            f.Game.gameMouse.Points = new List<GameMouse.MyTouchCollection> { new GameMouse.MyTouchCollection(new Vector2(x, y)) };
            menus.Update(ref f.Time);
            f.Game.gameMouse.Points.Clear();
        }

        void OpenOptions()
        {
            // The main menu tap at (400,420) is what these tests use to reach options, and the 30
            // steps let the screen settle before the next tap.
            menus.CurrentMenu = "mainmenu";
            f.Tap(400, 420);
            f.Step(30);
        }

        [Fact]
        public void SplashTopBandAndBackAskForAnotherProfile()
        {
            // SelectingProfile is cleared before each action, so each assertion shows that this
            // action set it. It is cleared again at the end so that later tests do not begin with
            // a profile selection.
            menus.CurrentMenu = "splashscreen";
            f.Game.ProfileOne.SelectingProfile = false;
            f.Tap(400, 130);
            Assert.True(f.Game.ProfileOne.SelectingProfile);
            f.Game.ProfileOne.SelectingProfile = false;
            f.Back();
            Assert.True(f.Game.ProfileOne.SelectingProfile);
            Assert.Equal("splashscreen", menus.CurrentMenu);
            f.Game.ProfileOne.SelectingProfile = false;
        }

        [Fact]
        public void MainMenuOpensStagesAndOffersTheFullGameAndMutes()
        {
            menus.CurrentMenu = "mainmenu";
            // Printed captures console output during the tap, and the store page for the full game
            // is expected in it.
            string printed = GameFixture.Printed(() => f.Tap(100, 30));
            Assert.Contains("market://details?id=osr.zalnetogames", printed);
            bool mute = f.Game.GameMusic.IsMute;
            // (750,40) toggles mute, and the second tap puts it back.
            f.Tap(750, 40);
            Assert.Equal(!mute, f.Game.GameMusic.IsMute);
            f.Tap(750, 40);
            f.Tap(140, 420);
            Assert.Equal("stageselect", menus.CurrentMenu);
            // On the splash screen the same spot is expected to leave mute alone, so the value
            // stays where the two taps left it.
            menus.CurrentMenu = "splashscreen";
            f.Tap(750, 40);
            Assert.Equal(mute, f.Game.GameMusic.IsMute);
        }

        [Fact]
        public void ControlOptionsChooseTiltOrTouchLayoutAndSensitivity()
        {
            OpenOptions();
            // This opens the control options, where (400,350) chooses touch and (680,240) chooses
            // tilt.
            f.Tap(150, 120);
            f.Tap(400, 350);
            Assert.False(f.Game.UseAccelerometer);
            f.Tap(680, 240);
            Assert.True(f.Game.UseAccelerometer);
            // A single touch on the slider row sets the sensitivity from the x position: 450 gives
            // 16.25 for tilt, and 340 gives 8 for touch.
            Touch(450, 130);
            Assert.Equal(16.25f, f.Game.AccelerometerSensitivity);
            byte layout = menus.TiltScreenLayout;
            // The layout cycles 1, 2, 3, 1 as layout % 3 + 1, e.g. 3 % 3 + 1 = 1.
            f.Tap(400, 300);
            Assert.Equal(layout % 3 + 1, menus.TiltScreenLayout);
            f.Back();
            f.Tap(680, 440);
            Touch(340, 130);
            Assert.Equal(8f, f.Game.TouchSensitivity);
            f.Back();
            f.Back();
            f.Back();
            // Backing out to the main menu marks the settings to be saved.
            Assert.True(menus.SaveSoon);
            f.Tap(140, 420);
            Assert.Equal("stageselect", menus.CurrentMenu);
        }

        [Fact]
        public void AudioOptionsSetMusicAndEffectVolumeByDragging()
        {
            // SoundEffect.MasterVolume is static, so it is kept here and restored after the drag
            // changes it.
            float effects = SoundEffect.MasterVolume;
            OpenOptions();
            f.Tap(150, 220);
            // Touching x=300 in the music row gives a volume of 0.5, and x=350 in the effects row
            // gives 0.75.
            Touch(300, 130);
            Assert.Equal(0.5f, f.Game.GameMusic.Volume);
            Touch(350, 270);
            Assert.Equal(0.75f, SoundEffect.MasterVolume);
            SoundEffect.MasterVolume = effects;
            f.Back();
            f.Back();
        }

        [Fact]
        public void SettingsSwitchInternetSyncAndOnlineName()
        {
            OpenOptions();
            f.Tap(150, 320);
            // Data is forced on so the trace starts from a known state. While data is off, a tap
            // on the sync arrow leaves the setting at 0. Once data is back on, the same tap moves
            // it to 5.
            menus.DataOn = true;
            f.Tap(80, 205);
            Assert.Equal(0, menus.CurrentSyncTimeSetting);
            f.Tap(200, 125);
            Assert.False(menus.DataOn);
            f.Tap(700, 205);
            Assert.Equal(0, menus.CurrentSyncTimeSetting);
            f.Tap(200, 125);
            f.Tap(700, 205);
            Assert.Equal(5, menus.CurrentSyncTimeSetting);

            string key = f.Game.ProfileOne.PrimaryKey;
            // The answer is queued before the tap opens the keyboard box.
            GameFixture.Answer("short\n");
            // Printed waits until the refusal has been printed and the box has closed. A short key
            // is refused and the old key is kept.
            string printed = GameFixture.Printed(() => f.Tap(400, 260), o => o.Contains("Key Not Valid") && !Guide.IsVisible);
            Assert.Contains("[Enter new Identify ]", printed);
            Assert.Contains("Key Not Valid", printed);
            Assert.Equal(key, f.Game.ProfileOne.PrimaryKey);
            GameFixture.Answer("ABCDEFGHIJKLMN\n");
            f.Tap(400, 260);
            // An accepted key is stored in lower case, followed by '$' and the lower-cased
            // gamertag. The result arrives later, so the test polls for it.
            Assert.True(GameFixture.Eventually(() => f.Game.ProfileOne.PrimaryKey == "abcdefghijklmn$" + f.Game.ProfileOne.gamertag.ToLower()));
            f.Back();
            f.Back();
        }

        [Fact]
        public void GraphicsModesSetPowerSaverAndFrameTime()
        {
            OpenOptions();
            // Power saver and normal mode each set their own target frame time.
            f.Tap(500, 350);
            Assert.True(f.Game.SavePowerMode);
            Assert.Equal(TimeSpan.FromTicks(263157), f.Game.TargetElapsedTime);
            f.Tap(500, 230);
            Assert.False(f.Game.SavePowerMode);
            Assert.Equal(TimeSpan.FromTicks(208333), f.Game.TargetElapsedTime);
            f.Back();
        }

        [Fact]
        public void ConfigSurvivesARestart()
        {
            // Values saved and then changed must come back on load, and the frame time follows the
            // loaded power-saver flag.
            f.Game.IsFullScreen = true;
            f.Game.SavePowerMode = true;
            f.Game.ProfileOne.SaveConfig();
            f.Game.IsFullScreen = false;
            f.Game.SavePowerMode = false;
            f.Game.ProfileOne.LoadConfig();
            Assert.True(f.Game.IsFullScreen);
            Assert.True(f.Game.SavePowerMode);
            Assert.Equal(TimeSpan.FromTicks(263157), f.Game.TargetElapsedTime);
            // Saving again with both flags off keeps the stored config from carrying over into
            // later tests. Loading then also applies full screen off to the graphics device
            // manager.
            f.Game.IsFullScreen = false;
            f.Game.SavePowerMode = false;
            f.Game.ProfileOne.SaveConfig();
            f.Game.ProfileOne.LoadConfig();
            Assert.False(f.Game.graphics.IsFullScreen);
        }

        [Fact]
        public void StagesPastTheThirdAskToBuyAndLockedStagesStayShut()
        {
            List<string> completed = menus.LevelsCompleted;
            // With no levels completed, every stage past the first stays shut.
            menus.LevelsCompleted = new List<string>();
            menus.CurrentMenu = "stageselect";
            menus.CurrentLevelName = null;
            // No: the box closes and the store is not asked
            GameFixture.Answer("1\n");
            // Printed returns once the box is no longer visible. The answer 1 closes it without
            // opening the store.
            string printed = GameFixture.Printed(() =>
            {
                f.Tap(140, 370);
                Thread.Sleep(100);
            }, o => !Guide.IsVisible);
            Assert.Contains("Stages Unavailable!", printed);
            Assert.DoesNotContain("[start activity]", printed);
            // With nothing completed, a tap on this box picks no level.
            f.Tap(140, 170);
            Assert.Null(menus.CurrentLevelName);
            // Completing the five easy levels opens the next stage, whose first level is
            // beginner1.
            menus.LevelsCompleted = new List<string> { "easy1", "easy2", "easy3", "easy4", "easy5" };
            f.Tap(140, 170);
            Assert.Equal("beginner1", menus.CurrentLevelName);
            f.Back();
            f.Step(60);
            // Yes: the store's page for the full game
            GameFixture.Answer("0\n");
            printed = GameFixture.Printed(() => f.Tap(400, 70), o => o.Contains("[start activity]"));
            Assert.Contains("Stages Unavailable!", printed);
            Assert.Contains("market://details?id=osr.zalnetogames", printed);
            // A tap on the bottom right turns no box over: each box still opens the stage drawn in it
            f.Tap(700, 370);
            f.Tap(140, 70);
            Assert.Equal("easy1", menus.CurrentLevelName);
            f.Back();
            menus.LevelsCompleted = completed;
        }

        [Fact]
        public void LevelListPlaysTheChosenLevelOrShowsItsLeaderboard()
        {
            // OpenStage opens the first stage. The row at y=210 is its third level.
            f.OpenStage(0);
            f.Tap(140, 210);
            Assert.Equal("easy3", menus.CurrentLevelName);
            // (500,70) moves to bike selection and requests a map load, which the next step
            // carries out, setting the map path.
            f.Tap(500, 70);
            Assert.True(menus.SelectingBike);
            Assert.True(f.Game._Thread_Physics_LoadMapRequest);
            f.Step();
            Assert.Equal("Content\\Levels\\easy\\easy levels03.map", f.Game._currentfilepath);
            f.Back();
            Assert.False(menus.SelectingBike);
            // (500,340) shows the leaderboard, and (100,300) closes it.
            f.Tap(500, 340);
            Assert.True(menus.showhalloffame);
            f.Tap(100, 300);
            Assert.False(menus.showhalloffame);
            f.Back();
        }

        [Fact]
        public void LeaderboardFindsThePlayersRowScrollsAndOpensTheEliteBoards()
        {
            f.Game.GloableScores.LevelScores.Remove("easy2");
            // Twelve computer rows from 1000 to 12000 are added, then the player's 9500.
            for (int i = 1; i <= 12; i++)
                f.Game.GloableScores.Add_Score("fake12345678900rider" + i, 1000 * i, "easy2", false);
            f.Game.GloableScores.Add_Score(f.Game.ProfileOne.PrimaryKey, 9500, "easy2");
            f.OpenStage(0);
            f.Tap(140, 140);
            f.Tap(500, 340);
            f.Step();
            // On this board lower is better, so nine rows (1000..9000) come before the player, who
            // sits at index 9. With 40 per row, the list scrolls so that row is 150 from the top:
            // -360 + 150 = -210.
            Assert.Equal(-40 * 9 + 150, menus.Offset);
            // A vertical drag of 30 shifts the offset by the same amount in one update.
            f.Game.gameMouse.VerticalDrag = 30;
            menus.Update(ref f.Time);
            Assert.Equal(-40 * 9 + 150 + 30, menus.Offset);

            // After opening the elite boards, the next step is expected to put the player on the
            // crashes board.
            f.Tap(650, 50);
            Assert.True(menus.ShowEliteHallOfFame);
            f.Step();
            Assert.Contains(f.Game.GloableScores.LevelScores["_crashes"].Scores, r => r.Name == f.Game.ProfileOne.PrimaryKey);
            // From 0, two taps on the right arrow give 2, and one on the left gives 1.
            menus.CurrentEliteHallOfFameToDraw = 0;
            f.Tap(750, 90);
            f.Tap(750, 90);
            Assert.Equal(2, menus.CurrentEliteHallOfFameToDraw);
            f.Tap(100, 90);
            Assert.Equal(1, menus.CurrentEliteHallOfFameToDraw);
            f.Step();
            f.Tap(400, 300);
            Assert.False(menus.ShowEliteHallOfFame);
            f.Tap(100, 300);
            f.Back();
        }

        [Fact]
        public void BikeSelectKeepsLockedAndDemoBikesFromTheStart()
        {
            List<string> completed = menus.LevelsCompleted;
            menus.LevelsCompleted = new List<string>();
            menus.CurrentMenu = "stageselect";
            menus.SelectingBike = true;
            menus.CurrentBike = 0;
            // With nothing completed, moving to bike 1 and choosing it starts no game, and the
            // bottom tap prints the store page.
            f.Tap(750, 350);
            Assert.Equal(1, menus.CurrentBike);
            f.Tap(400, 200);
            Assert.False(f.Game.GameMode);
            Assert.Contains("market://details?id=osr.zalnetogames", GameFixture.Printed(() => f.Tap(400, 450)));
            menus.LevelsCompleted = new List<string> { "easy1", "easy2", "easy3", "easy4", "easy5", "beginner1" };
            f.Tap(750, 350);
            Assert.Equal(2, menus.CurrentBike);
            f.Tap(400, 200);
            Assert.False(f.Game.GameMode);
            // (100,340) moves back to bike 1, which can now start the level and leaves bike
            // selection.
            f.Tap(100, 340);
            f.Tap(400, 200);
            Assert.True(f.Game.GameMode);
            Assert.True(f.Game._Thread_LoadLevelStart);
            Assert.False(menus.SelectingBike);
            // The flags are put back so that a later step does not begin loading a level.
            f.Game.GameMode = false;
            f.Game._Thread_LoadLevelStart = false;
            menus.LevelsCompleted = completed;
        }

        [Fact]
        public void NewKeyIsFourteenCharactersDollarAndName()
        {
            string key = f.Game.ProfileOne.PrimaryKey;
            f.Game.ProfileOne.GenerateKey("Some Rider");
            // Fourteen lower-case letters or digits, then '$', then the name in lower case.
            Assert.Matches(new Regex("^[a-z0-9]{14}\\$some rider$"), f.Game.ProfileOne.PrimaryKey);
            f.Game.ProfileOne.PrimaryKey = key;
        }

        [Fact]
        public void RumbleRunsDownWithTime()
        {
            ProfileClass profile = f.Game.ProfileOne;
            // 100 ms of large rumble, less 60 ms, leaves 40.
            profile.SetLRumble(0.5f, 100);
            profile.Update(60);
            Assert.Equal(40, profile.Rumble_Large_Time);
            profile.ClearRumble();
            Assert.True(profile.Rumble_Large_Time <= 0);
        }
    }
}
