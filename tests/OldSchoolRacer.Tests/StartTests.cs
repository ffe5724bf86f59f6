/*
 * Checks the start and shared data: a tap on the splash screen opens the main menu and asks for a
 * profile that the next step loads, the third stage lists the five normal level paths, and
 * TimeFormat writes spans as minutes, seconds and milliseconds.
 */
using System;
using BelreRo;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture f;
        /// <summary>
        /// No Reset here, unlike the other classes, so each test sets up whatever menu it needs.
        /// </summary>
        public StartTests(GameFixture fixture) { f = fixture; }

        [Fact]
        public void GameStartsOnSplashScreenAndPlayBandOpensMainMenu()
        {
            f.Game.Menus.CurrentMenu = "splashscreen";
            f.Step();
            Assert.Equal("splashscreen", f.Game.Menus.CurrentMenu);
            f.Tap(400, 370);
            Assert.Equal("mainmenu", f.Game.Menus.CurrentMenu);
            Assert.True(f.Game.LoadProfile);
            f.Step();
            Assert.False(f.Game.LoadProfile);
            // The profile's key ends with "$" and the lower-cased gamertag.
            Assert.EndsWith("$" + f.Game.ProfileOne.gamertag.ToLower(), f.Game.ProfileOne.PrimaryKey);
        }

        [Fact]
        public void StagesTakeTheirFiveLevelPaths()
        {
            // Index 2 of the ten stages is the normal stage.
            Assert.Equal(10, f.Game.Menus.Stages.Count);
            Assert.Equal(new[] { "\\Levels\\normal\\normal levels01.map", "\\Levels\\normal\\normal levels02.map", "\\Levels\\normal\\normal levels03.map", "\\Levels\\normal\\normal levels04.map", "\\Levels\\normal\\normal levels05.map" },
                f.Game.Menus.Stages[2].LevelPath);
        }

        [Fact]
        public void TimesShowAsMinutesSecondsMilliseconds()
        {
            Assert.Equal("00:00:000", TimeFormat.Timespan_To_String(TimeSpan.Zero));
            Assert.Equal("01:02:003", TimeFormat.Timespan_To_String(new TimeSpan(0, 0, 1, 2, 3)));
            // Minutes are not wrapped at 60: 75 minutes and 500 ms give "75:00:500".
            Assert.Equal("75:00:500", TimeFormat.Timespan_To_String(TimeSpan.FromMilliseconds(75 * 60000 + 500)));
        }
    }
}
