/*
 * Rides the demo levels of the shared game through its fixture and checks what a ride produces.
 * The checks cover finishing within the bronze time, throttle, brake, tilt and touch steering,
 * crashes, checkpoint and damage regions, teleporters, gravity fields, coins, switches, ghost runs
 * and a save-then-load round trip. Most tests start a level with Begin or with menu taps, let the
 * bike fall by clearing Frame_body.IsStatic, advance steps, and assert on bodies, timers and menu
 * state. Ghost data and sensitivities live on the one game instance the collection shares, so the
 * tests that change them set them back or remove their entries before returning.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    /// <summary>
    /// xUnit runs every test in the "game" collection one at a time, so these tests and the sound
    /// and start tests never drive the shared game at once.
    /// </summary>
    [Collection("game")]
    public class RideTests
    {
        readonly GameFixture f;
        /// <summary>
        /// xUnit builds a new class instance for each test, so Reset runs before every test while
        /// the fixture and its game stay the same.
        /// </summary>
        public RideTests(GameFixture fixture) { f = fixture; f.Reset(); }

        // A ride of the level as the start from bike select begins it, held still
        void Begin(string stage, int level)
        {
            // Builds the path from the stage and a one-digit level, e.g. Begin("easy", 2) loads
            // "Content/Levels/easy/easy levels02.map"; a level of 10 or more would give
            // "levels010".
            f.Game.LevelSavingLoading.LoadLevel("Content/Levels/" + stage + "/" + stage + " levels0" + level + ".map");
            // The same stage-plus-number key, such as "easy2", is what the medal, score and ghost
            // lookups below are keyed by.
            f.Game.Menus.CurrentLevel = stage + level;
            // Both the flag and GameMode are set before the Step, because the level start happens
            // inside that step; SoundTests repeats these same lines for the same reason.
            f.Game._Thread_LoadLevelStart = true;
            f.Game.GameMode = true;
            f.Step();
        }

        // No body of the bike that collides, nor the bottom of a wheel, is inside the ground.
        void AssertAboveTheGround(string level)
        {
            // Only geometries that have collision enabled and belong to one of the bike's bodies
            // are checked, and only against the first ObjectPointer entries of GameObjects.
            Body[] bike = f.Game.BikeBodies();
            foreach (Geom g in f.Game.physicsSimulator.GeomList)
                if (g.CollisionEnabled && Array.IndexOf(bike, g.Body) >= 0)
                    for (int i = 0; i < f.Game.ObjectPointer; i++)
                        Assert.False(f.Game.GameObjects[i].Col.Collide(g.Body.Position), level + ": the bike sank into the ground");
            // Y grows downward in this world, so adding 15 to Y tests a point below each wheel's
            // centre rather than the centre itself.
            foreach (Body w in new[] { f.Game.Player1.Wheel1_body, f.Game.Player1.Wheel2_body })
                for (int i = 0; i < f.Game.ObjectPointer; i++)
                    Assert.False(f.Game.GameObjects[i].Col.Collide(w.Position + new Vector2(0, 15)), level + ": a wheel sank into the ground");
        }

        [Fact]
        public void EveryDemoLevelIsRiddenWithTheKeysFromBikeSelectToItsFinish()
        {
            string[] stages = { "easy", "beginner", "normal" };
            f.Game.Menus.CurrentMenu = "splashscreen";
            // The tap at (400, 370) on the splash screen opens the main menu, as StartTests
            // checks.
            f.Tap(400, 370);
            f.Step();
            // Three stages of five levels each give fifteen rides, each started twice: once left
            // alone and once ridden.
            for (int s = 0; s < 3; s++)
            {
                f.OpenStage(s);
                for (int l = 0; l < 5; l++)
                {
                    // The key joins the stage name and the one-based level, e.g. s = 1 and l = 2
                    // give "beginner3".
                    string level = stages[s] + (l + 1);
                    int attempts = f.Game.Player1._Number_Of_Attemps;
                    f.StartLevel(l);
                    Assert.True(f.Game.GameMode);
                    Assert.Equal(attempts + 1, f.Game.Player1._Number_Of_Attemps);
                    // Let go with no input, the bike stays short of the finish
                    f.Game.Player1.Frame_body.IsStatic = false;
                    f.Ride(250);
                    Assert.True(f.Game.GameMode, level + " was finished with no input");
                    // Back to the level list; ridden as a player rides it: from its bike select, with Up held
                    f.Hold(Keys.Back);
                    f.Step();
                    f.Hold();
                    f.Step();
                    Assert.False(f.Game.GameMode);
                    f.StartLevel(l);
                    f.Hold(Keys.Up);
                    // Index 2 of GetTimes is the bronze time; the loop bound divides it by the
                    // frame length to give a count of steps, and the loop also ends as soon as the
                    // finish box shows.
                    float bronze = f.Game.Menus.MedalHandler.GetTimes(level)[2];
                    for (int i = 0; i < bronze / f.Game.TargetElapsedTime.TotalMilliseconds && !f.Game.MessageBoxHander.Showing; i++)
                    {
                        f.Step();
                        // The ground check runs after every step, so a sink of even a single frame
                        // fails the ride.
                        AssertAboveTheGround(level);
                    }
                    f.Hold();
                    Assert.True(f.Game.MessageBoxHander.Showing, level + " was not finished within its bronze time");
                    // Confirm: the leaderboard with the run
                    f.Tap(310, 300);
                    Assert.False(f.Game.GameMode);
                    Assert.Contains(level, f.Game.Menus.LevelsCompleted);
                    Assert.True(f.Game.Menus.showhalloffame);
                    // A medal index of at most 2 matches the bronze index read from GetTimes
                    // above.
                    Assert.True(f.Game.Menus.MedalHandler.GotMedal(level) <= 2);
                    // The score entry is only checked after one more step, following the confirm
                    // tap.
                    f.Step();
                    Assert.Contains(f.Game.GloableScores.LevelScores[level].Scores, r => r.Name == f.Game.ProfileOne.PrimaryKey);
                    // The tap at (100, 300) leaves the leaderboard so the next level can be
                    // started from the level list.
                    f.Tap(100, 300);
                }
                // Leaves the level list after the fifth level so OpenStage can open the next
                // stage.
                f.Back();
            }
        }

        [Fact]
        public void FinishingStopsTheRideUnderTheBoxAndContinueOpensTheNextLevel()
        {
            f.Game.Menus.CurrentMenu = "splashscreen";
            f.Tap(400, 370);
            f.Step();
            f.OpenStage(0);
            f.StartLevel(0);
            // The bike let go at the finish sign
            backdropclass finish = f.Game.GameBackDrops[0];
            // Every bike body is shifted by one shared offset, so the bodies keep their places
            // relative to each other and to their joints; the frame lands 32 right of and 80 below
            // the sign's Pos.
            Vector2 offset = finish.Pos + new Vector2(32, 80) - f.Game.Player1.Frame_body.Position;
            foreach (Body b in f.Game.BikeBodies())
                b.Position += offset;
            f.Game.Player1.Frame_body.IsStatic = false;
            // One step at the sign is enough for the finish box to show.
            f.Step();
            Assert.True(f.Game.MessageBoxHander.Showing);
            Vector2 stopped = f.Game.Player1.Frame_body.Position;
            TimeSpan time = f.Game.Game_Time_Trial_Mode_Timer;
            // While the box shows, ten more steps must leave both the frame's position and the
            // time-trial timer exactly unchanged.
            f.Step(10);
            Assert.Equal(stopped, f.Game.Player1.Frame_body.Position);
            Assert.Equal(time, f.Game.Game_Time_Trial_Mode_Timer);
            // Continue takes the player to bike select for easy2 rather than straight into the
            // ride, and the next map file is only loaded after the following Step.
            f.Tap(490, 300);
            Assert.False(f.Game.MessageBoxHander.Showing);
            Assert.False(f.Game.GameMode);
            Assert.False(f.Game.LoadNextLevel);
            Assert.True(f.Game.Menus.SelectingBike);
            Assert.Equal("easy2", f.Game.Menus.CurrentLevel);
            Assert.Contains("easy1", f.Game.Menus.LevelsCompleted);
            f.Step();
            Assert.EndsWith("easy levels02.map", f.Game._currentfilepath);
        }

        [Fact]
        public void AcceleratedWheelDrivesTheBikeAlongFlatGroundAndBreakSlowsIt()
        {
            Begin("easy", 1);
            PlayerClass p = f.Game.Player1;
            p.Frame_body.IsStatic = false;
            // Fifty steps let the bike settle before the start X is taken, so the fall does not
            // count as driving.
            f.Step(50);
            float start = p.Frame_body.Position.X;
            f.Hold(Keys.Up);
            f.Step(250);
            Assert.True(p.Wheel1_body.AngularVelocity > 1);
            Assert.True(p.Frame_body.Position.X > start + 100);
            float speed = p.Frame_body.LinearVelocity.X;
            Assert.True(speed > 30);
            f.Hold(Keys.Down);
            // Twenty-five steps with Down held must cut the forward speed to below half of what Up
            // reached.
            f.Step(25);
            f.Hold();
            Assert.True(p.Frame_body.LinearVelocity.X < speed / 2);
        }

        [Fact]
        public void PresetFourBrakesWithThePadsLeftTrigger()
        {
            Begin("easy", 1);
            PlayerClass p = f.Game.Player1;
            // The frame is never released here, so holding Up is only used to give the rear wheel
            // a spin to brake against.
            f.Hold(Keys.Up);
            f.Step(150);
            f.Hold();
            f.Step();
            float spin = p.Wheel1_body.AngularVelocity;
            Assert.True(spin > 1);
            // The XNA constructor takes both sticks, then the left and right triggers, then
            // buttons: here the left trigger is fully pressed and nothing else.
            f.Game.Pad1 = new GamePadState(Vector2.Zero, Vector2.Zero, 1, 0, new Buttons[0]);
            // Preset 0 must leave the spin unchanged under the same pad state, which shows the
            // trigger brakes only through preset 4, by more than 10%.
            ControlesPresset.ProccessPlayerInput(0);
            Assert.Equal(spin, p.Wheel1_body.AngularVelocity);
            ControlesPresset.ProccessPlayerInput(4);
            Assert.True(p.Wheel1_body.AngularVelocity < spin * 0.9f);
        }

        // How far the frame turns in five frames from the same moment: easy1 restarted, the bike let go in the air.
        float TurnFromTheSameMoment()
        {
            // Each call restarts easy1 and lifts the bike 200 units into the air, so every
            // measurement starts from the same moment and differs only by the input settings.
            f.Game.LoadLevelStart(true);
            foreach (Body b in f.Game.BikeBodies())
                b.Position -= new Vector2(0, 200);
            f.Game.Player1.Frame_body.IsStatic = false;
            // The first five steps are left out of the measurement; only the rotation over the
            // next five is returned.
            f.Step(5);
            float before = f.Game.Player1.Frame_body.TotalRotation;
            f.Step(5);
            return f.Game.Player1.Frame_body.TotalRotation - before;
        }

        [Fact]
        public void TiltLeansTheBikeInTiltModeAndMoreWithAHigherSensitivity()
        {
            Begin("easy", 1);
            f.Game.UseAccelerometer = true;
            // The turn with the tilt left at its value before this test is the baseline taken away
            // from each later measurement.
            float level = TurnFromTheSameMoment();
            f.Game.Tilt.CurrentValue.Acceleration = new Vector3(0, 0.5f, -0.85f);
            f.Game.AccelerometerSensitivity = 5;
            float gentle = TurnFromTheSameMoment() - level;
            f.Game.AccelerometerSensitivity = 20;
            float strong = TurnFromTheSameMoment() - level;
            f.Game.UseAccelerometer = false;
            // This run keeps the tilted reading but has UseAccelerometer off, so it must match the
            // baseline to five decimals.
            float off = TurnFromTheSameMoment() - level;
            // The tilt and sensitivity are restored for the tests that follow, before any
            // assertion can fail.
            f.Game.Tilt.CurrentValue.Acceleration = new Vector3(0, 0, -1);
            f.Game.AccelerometerSensitivity = 10;
            Assert.True(gentle > 0.001f);
            Assert.True(strong > gentle * 2);
            Assert.Equal(0, off, 5);
        }

        [Fact]
        public void TouchSteerLeansMoreWithAHigherTouchSensitivity()
        {
            Begin("easy", 1);
            f.Game.Player1.Frame_body.IsStatic = false;
            f.Step(30);
            // TouchControls is private, so it is reached through reflection and called once with
            // no game step, which keeps physics out of the measured change.
            MethodInfo touchControls = typeof(Game1).GetMethod("TouchControls", BindingFlags.NonPublic | BindingFlags.Instance);
            Body frame = f.Game.Player1.Frame_body;
            float spin = frame.AngularVelocity;
            float[] leans = new float[2];
            float[] sensitivities = { 5, 20 };
            for (int i = 0; i < 2; i++)
            {
                // A finger on the right steer button
                f.Game.gameMouse.Points.Add(new GameMouse.MyTouchCollection(f.Game.Menus.TouchcontrolsteerPos1 + new Vector2(140, 40)));
                f.Game.TouchSensitivity = sensitivities[i];
                touchControls.Invoke(f.Game, null);
                leans[i] = frame.AngularVelocity - spin;
                // The spin is put back and the touch points cleared, so the second sensitivity
                // starts from the same state as the first.
                frame.AngularVelocity = spin;
                f.Game.gameMouse.Points.Clear();
            }
            f.Game.TouchSensitivity = 10;
            Assert.True(leans[0] > 0);
            // Sensitivities 5 and 20 differ fourfold, so a lean in proportion to the sensitivity
            // gives leans[1] = 4 × leans[0], checked to four decimals.
            Assert.Equal(leans[0] * 4, leans[1], 4);
        }

        [Fact]
        public void HeadHittingTheGroundThrowsTheRiderOffAndCountsACrash()
        {
            Begin("easy", 1);
            PlayerClass p = f.Game.Player1;
            int crashes = p._Crashes;
            // The bike upside down, its rider's head above the ground
            Vector2 turn = p.Frame_body.Position + new Vector2(0, -10);
            foreach (Body b in f.Game.BikeBodies())
            {
                // Reflects each body through a point 10 above the frame and turns it by π, which
                // turns the whole bike over as one piece: a body 20 below that point ends up 20
                // above it.
                b.Position = turn - (b.Position - turn);
                b.Rotation += MathHelper.Pi;
            }
            p.Frame_body.IsStatic = false;
            f.Step(50);
            Assert.True(p._Off_Bike);
            Assert.Equal(crashes + 1, p._Crashes);
        }

        [Fact]
        public void ASavedLevelLoadsBackToTheSameLevel()
        {
            f.Game.LevelSavingLoading.LoadLevel("Content/Levels/normal/normal levels03.map");
            Vector2 start = f.Game.Player1StartLoc;
            Vector2 platform = f.Game.GameObjects[1].body.Position;
            Vector2 corner = f.Game.GameObjects[1].Col.WorldVertices[0];
            Rectangle region = f.Game.GameRegions[0].Rect;
            Vector2 finish = f.Game.GameBackDrops[0].Pos;
            Vector2 coin = f.Game.CoinPos[1].Pos;
            Vector2 anchor = f.Game.GameJoints[0].Joint.Anchor;
            // The file is saved under the test output folder by full path and loaded back by bare
            // name with Load.
            f.Game.LevelSavingLoading.Save(Path.Combine(AppContext.BaseDirectory, "saved level.map"));
            f.Step();
            f.Game.LevelSavingLoading.Load("saved level.map", false);
            f.Step();
            Assert.Equal(start, f.Game.Player1StartLoc);
            Assert.Equal(platform, f.Game.GameObjects[1].body.Position);
            // Only the X of the corner is compared, to three decimals, while every other value
            // must match exactly.
            Assert.Equal(corner.X, f.Game.GameObjects[1].Col.WorldVertices[0].X, 3);
            Assert.Equal(region, f.Game.GameRegions[0].Rect);
            Assert.Equal(finish, f.Game.GameBackDrops[0].Pos);
            Assert.Equal(coin, f.Game.CoinPos[1].Pos);
            Assert.Equal(anchor, f.Game.GameJoints[0].Joint.Anchor);
        }

        [Fact]
        public void CheckpointRegionSetsTheRestartAndDamageRegionKills()
        {
            Begin("beginner", 3);
            RegionClass checkpoint = f.Game.GameRegions[0], damage = f.Game.GameRegions[1];
            // The damage region is given the checkpoint's centre, a point outside the damage
            // region, so the rider must stay alive.
            damage.Update(checkpoint.Rect.Center.ToVector2());
            Assert.True(f.Game.Player1.Alive);
            checkpoint.Update(checkpoint.Rect.Center.ToVector2());
            // The checkpoint takes the very point it was updated with as the restart location.
            Assert.Equal(checkpoint.Rect.Center.ToVector2(), f.Game.CheckPointStartLoc);
            damage.Update(damage.Rect.Center.ToVector2());
            Assert.False(f.Game.Player1.Alive);
            // After a kill, one player update revives the rider with the frame held static again.
            f.Game.Player1.update(ref f.Time);
            Assert.True(f.Game.Player1.Alive);
            Assert.True(f.Game.Player1.Frame_body.IsStatic);
        }

        [Fact]
        public void TeleporterSendsTheBikeToItsLinkAndNoFurther()
        {
            Begin("beginner", 4);
            TeliporterClass from = f.Game.GameTeleporters[0], to = f.Game.GameTeleporters[1], next = f.Game.GameTeleporters[2];
            // The target teleporter links on to index 2, so staying out of that third teleporter
            // proves the bike is not sent along a second link.
            Assert.Equal(2, to.LinkToTeliporter);
            // The offset is worked out in whole Points, so the frame lands within a unit of the
            // source rectangle's centre.
            Vector2 offset = (from.Rect.Center - f.Game.Player1.Frame_body.Position.ToPoint()).ToVector2();
            foreach (Body b in f.Game.BikeBodies())
                b.Position += offset;
            f.Game.Player1.Frame_body.IsStatic = false;
            f.Step();
            Assert.True(to.Rect.Contains(f.Game.Player1.Frame_body.Position));
            f.Step(5);
            Assert.True(to.Rect.Contains(f.Game.Player1.Frame_body.Position));
            Assert.False(next.Rect.Contains(f.Game.Player1.Frame_body.Position));
        }

        [Fact]
        public void RestartPlaysThePersonalBestGhostFromItsStart()
        {
            Begin("easy", 2);
            GhostDataHandler ghosts = f.Game.GhostLevelData;
            FieldInfo segment = typeof(GhostDataHandler).GetField("lastsegment", BindingFlags.NonPublic | BindingFlags.Instance);
            // A run with segments at 0, 600 and 2000 ms is recorded and ended, which End stores as
            // the personal best for the current level, easy2.
            ghosts.ClearTemp();
            ghosts.Update(TimeSpan.Zero);
            ghosts.Update(TimeSpan.FromMilliseconds(600));
            ghosts.End(2000);
            // The ride starts from bike select with the personal best's ghost
            ghosts.LoadGhostRun();
            f.Game.Player1.Frame_body.IsStatic = false;
            f.Step(40);
            // After 40 steps the ghost has moved past its first segment into segment 2.
            Assert.Equal(2, segment.GetValue(ghosts));
            f.Game.LoadLevelStart(true);
            f.Step();
            // Restarting the level puts the ghost back on segment 0.
            Assert.Equal(0, segment.GetValue(ghosts));
            // The recorded run is removed so later tests on easy2 do not find a ghost.
            ghosts.PersonalData.RemoveAll(g => g.LevelName == "easy2");
        }

        [Fact]
        public void PersonalBestAndFasterHighScoreGhostsEachFollowTheirOwnRun()
        {
            Begin("easy", 2);
            GhostDataHandler ghosts = f.Game.GhostLevelData;
            // Earlier easy2 ghosts are cleared first so that LoadGhostRun can only pick these two
            // runs.
            ghosts.PersonalData.RemoveAll(g => g.LevelName == "easy2");
            ghosts.HighScoresData.RemoveAll(g => g.LevelName == "easy2");
            GhostData best = new GhostData("easy2", 0), fastest = new GhostData("easy2", 0);
            foreach (float t in new[] { 0f, 600f, 2000f })
                best.AddSegment(t, Vector2.Zero, 0);
            for (int t = 0; t <= 1500; t += 100)
                fastest.AddSegment(t, Vector2.Zero, 0);
            ghosts.PersonalData.Add(best);
            ghosts.HighScoresData.Add(fastest);
            ghosts.LoadGhostRun();
            f.Game.Player1.Frame_body.IsStatic = false;
            f.Step(40);
            // Each ghost is drawn between the two segments of its own run that hold the ride's time
            double now = f.Game.Game_Time_Trial_Mode_Timer.TotalMilliseconds;
            int own = (int)typeof(GhostDataHandler).GetField("lastsegment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ghosts);
            // InRange needs own ≥ 1; the timer between 600 and 2000 ms after 40 steps sits in
            // segment 2 of the best run.
            Assert.InRange(now, best.Segments[own - 1].timestep, best.Segments[own].timestep);
            int high = (int)typeof(GhostDataHandler).GetField("lasthighsegment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ghosts);
            Assert.InRange(now, fastest.Segments[high - 1].timestep, fastest.Segments[high].timestep);
            ghosts.PersonalData.Remove(best);
            ghosts.HighScoresData.Remove(fastest);
        }

        [Fact]
        public void FieldPullsTheBikeWithItsOwnGravity()
        {
            Begin("easy", 3);
            // The bike inside the field, over the gap it carries the bike across
            Vector2 offset = f.Game.GameGravityFields[0].rect.Center.ToVector2() - f.Game.Player1.Frame_body.Position;
            foreach (Body b in f.Game.BikeBodies())
                b.Position += offset;
            f.Game.Player1.Frame_body.IsStatic = false;
            Vector2 before = f.Game.Player1.Rider._Torso_Body.Position;
            f.Step(25);
            Vector2 after = f.Game.Player1.Rider._Torso_Body.Position;
            // Within the field the torso moves more than 20 units in X while Y stays within 3
            // units, so the pull is sideways and not down.
            Assert.True(after.X > before.X + 20);
            Assert.InRange(after.Y, before.Y - 3, before.Y + 3);
            f.Game.GameGravityFields[0].on = false;
            f.Step(25);
            // With the field switched off, ordinary gravity takes over and the torso drops more
            // than 5 units in Y, which grows downward.
            Assert.True(f.Game.Player1.Rider._Torso_Body.Position.Y > after.Y + 5);
        }

        [Fact]
        public void CoinsAreCollectedOnTheWay()
        {
            Begin("easy", 1);
            f.Hold(Keys.Up);
            // The loop stops at the first coin, or after 600 steps at most, so the count must be
            // exactly one and it must be coin 0.
            for (int i = 0; i < 600 && f.Game.GameMode_Coins_Collected == 0; i++)
                f.Step();
            f.Hold();
            Assert.Equal(1, f.Game.GameMode_Coins_Collected);
            Assert.True(f.Game.CoinPos[0].Collected);
            Assert.False(f.Game.CoinPos[1].Collected);
            // A restart clears both the coin count and each coin's Collected flag.
            f.Game.LoadLevelStart(true);
            Assert.Equal(0, f.Game.GameMode_Coins_Collected);
            Assert.False(f.Game.CoinPos[0].Collected);
        }

        [Fact]
        public void SwitchTurnsItsFieldOnWhenTheBikeReachesIt()
        {
            Begin("easy", 5);
            // The field starts off, so its turning on can only come from the switch.
            Assert.False(f.Game.GameGravityFields[0].on);
            f.Hold(Keys.Up);
            // Up to 600 steps are given for the bike to reach the switch.
            for (int i = 0; i < 600 && !f.Game.GameSwitchs[0].Activated; i++)
                f.Step();
            f.Hold();
            Assert.True(f.Game.GameSwitchs[0].Activated);
            Assert.True(f.Game.GameGravityFields[0].on);
        }

        [Fact]
        public void GhostOfAFasterRunReplacesTheSlowerPersonalBest()
        {
            GhostDataHandler ghosts = f.Game.GhostLevelData;
            f.Game.Menus.CurrentLevel = "ghost test";
            // CurrentLevel is set to "ghost test" before End, and End files the run under that
            // name, which keeps it apart from every real level.
            ghosts.ClearTemp();
            ghosts.Update(TimeSpan.Zero);
            ghosts.Update(TimeSpan.FromMilliseconds(600));
            ghosts.End(2000);
            GhostData best = ghosts.PersonalData.Find(g => g.LevelName == "ghost test");
            Assert.Equal(new[] { 0f, 600f, 2000f }, best.Segments.ConvertAll(s => s.timestep));
            ghosts.ClearTemp();
            // A run ending at 3000 ms is slower than 2000, so the stored best keeps its last
            // segment at 2000.
            ghosts.End(3000);
            Assert.Equal(2000f, ghosts.PersonalData.Find(g => g.LevelName == "ghost test").Segments[^1].timestep);
            ghosts.ClearTemp();
            // A run ending at 1500 ms is faster, so it replaces the best.
            ghosts.End(1500);
            Assert.Equal(1500f, ghosts.PersonalData.Find(g => g.LevelName == "ghost test").Segments[^1].timestep);
            ghosts.PersonalData.RemoveAll(g => g.LevelName == "ghost test");
        }
    }
}
