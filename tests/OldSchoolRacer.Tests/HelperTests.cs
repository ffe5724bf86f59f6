/*
 * Exercises the game's helper types one at a time: the animation engine and its modifiers,
 * frame-stepping texture animations, particle effect drawing, a physics object's collision
 * handlers, the on-screen message list, platform presets, and the token, medal and ghost
 * bookkeeping. Drawing is checked through Drawn, which renders into an offscreen target and
 * reports whether any pixel in a chosen rectangle is not fully transparent, so these checks test
 * where something lands rather than its exact colours. Tests in the same xUnit collection do not
 * run in parallel, and all of them draw on the one game instance that GameFixture provides.
 */
using System;
using System.Linq;
using System.Reflection;
using FarseerGames.FarseerPhysics.Collisions;
using BelreRo;
using BelreRo.Modifyers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    [Collection("game")]
    public class HelperTests
    {
        readonly GameFixture f;
        readonly SpriteFont font;
        /// <summary>
        /// The debug font comes from the fixture's game, so text animations have a real SpriteFont
        /// to measure and draw.
        /// </summary>
        public HelperTests(GameFixture fixture) { f = fixture; font = f.Game.FontPack.DebugFont; }

        // Whether the drawing leaves anything inside the area of a 400x200 picture
        bool Drawn(Action<SpriteBatch> draw, Rectangle area)
        {
            GraphicsDevice device = f.Game.GraphicsDevice;
            // The area passed in must lie inside this 400x200 target, because GetData reads
            // exactly that rectangle back.
            using (RenderTarget2D target = new RenderTarget2D(device, 400, 200))
            using (SpriteBatch sb = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                // Clearing to Transparent makes an alpha of zero the sign of an untouched pixel,
                // which is what the final Any check relies on.
                device.Clear(Color.Transparent);
                sb.Begin();
                draw(sb);
                sb.End();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[area.Width * area.Height];
                // Only the requested area is read, and the buffer is sized to match it, e.g.
                // 100x100 = 10000 colours for the first engine check.
                target.GetData(0, area, pixels, 0, pixels.Length);
                return pixels.Any(c => c.A != 0);
            }
        }

        /// <summary>
        /// Builds a blank sheet of frames laid side by side, each 10 wide and 10 high, e.g.
        /// Sheet(4) is 40x10. Only its size matters unless a test fills it with SetData.
        /// </summary>
        Texture2D Sheet(int frames) { return new Texture2D(f.Game.GraphicsDevice, 10 * frames, 10); }

        /// <summary>
        /// Builds a GameTime whose total time is ms and whose elapsed time is fixed at 20 ms, so
        /// each call stands for one reading of the clock.
        /// </summary>
        static GameTime At(double ms) { return new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(20)); }

        [Fact]
        public void EngineMovesTextAndRemovesItWithItsModifiers()
        {
            AnimationEngine engine = new AnimationEngine();
            TextAnimation text = new TextAnimation(font, "Go", new Vector2(10, 10));
            engine.Add(text);
            engine.SetPos(text, new Vector2(20, 20));
            Assert.Equal(new Vector2(20, 20), text._Pos);
            // The trace: updates of 0.5 and 0.4 s leave the text part way, and a further 0.2 s
            // (1.1 s in all) puts it exactly on (220,120). A movement that starts at 0 and lasts 1
            // therefore stops at its target instead of overshooting.
            engine.Add(new ModifyerMovement(text, new Vector2(220, 120), 0, 1, ModifyerEffects.None));
            engine.Update(0.5f);
            engine.Update(0.4f);
            Assert.NotEqual(new Vector2(20, 20), text._Pos);
            engine.Update(0.2f);
            Assert.Equal(new Vector2(220, 120), text._Pos);
            // The text now starts at (220,120), so the 100x100 box from (190,90) covers its
            // glyphs.
            Assert.True(Drawn(sb => engine.Render(ref sb), new Rectangle(190, 90, 100, 100)));

            // A looping scale is added and the text is removed straight after. Scale staying at 1
            // shows the modifier went with the text, and the empty picture shows the text is no
            // longer rendered.
            engine.Add(new ModifyerScale(text, 3, 0, 1, ModifyerEffects.Loop));
            engine.Remove(text);
            engine.Update(0.5f);
            Assert.Equal(1, text._Text_Animation[0].Scale);
            Assert.False(Drawn(sb => engine.Render(ref sb), new Rectangle(0, 0, 400, 200)));
        }

        [Fact]
        public void ModifiersLoopReverseAndEnd()
        {
            TextAnimation text = new TextAnimation(font, "ab", Vector2.Zero);
            ModifyerRotation none = new ModifyerRotation(text, 2, 0, 1, ModifyerEffects.None);
            AnimationEngine engine = new AnimationEngine();
            engine.Add(none);
            // Twelve steps of 0.1 s run past the one-second length. With no effect, every
            // character unit is expected to stay at the end rotation of 2.
            for (int i = 0; i < 12; i++)
                engine.Update(0.1f);
            Assert.Equal(2, text._Text_Animation[0]._Rot);
            Assert.Equal(2, text._Text_Animation[1]._Rot);

            // This modifier is driven directly, without the engine. Twenty-five steps make 2.5 s,
            // and looping must keep LifeTime within 0..1 instead of letting it grow.
            ModifyerMovement loop = new ModifyerMovement(text, new Vector2(50, 0), 0, 1, ModifyerEffects.Loop);
            for (int i = 0; i < 25; i++)
                loop.Update(0.1f);
            Assert.InRange(loop.LifeTime, 0, 1);

            // After 1.2 s a reversing modifier has turned around, so one more update has to lower
            // LifeTime instead of raising it.
            ModifyerScale reverse = new ModifyerScale(text, 2, 0, 1, ModifyerEffects.Reverse);
            for (int i = 0; i < 12; i++)
                reverse.Update(0.1f);
            Assert.True(reverse.IsReversing);
            float lifetime = reverse.LifeTime;
            reverse.Update(0.1f);
            Assert.True(reverse.LifeTime < lifetime);
        }

        [Fact]
        public void ModifiersWaitTheirStartAndTouchOneUnitOrAll()
        {
            TextAnimation text = new TextAnimation(font, "abc", Vector2.Zero);
            // This form aims at a single character unit and has a later start. The trace: 0.5 +
            // 0.5 = 1.0 s leaves unit 1 at scale 1, 1.6 s has grown it, and unit 0 is never
            // touched.
            ModifyerScale one = new ModifyerScale(text, 2, 1, 1, 1, ModifyerEffects.None);
            one.Update(0.5f);
            one.Update(0.5f);
            Assert.Equal(1, text._Text_Animation[1].Scale);
            one.Update(0.3f);
            one.Update(0.3f);
            Assert.True(text._Text_Animation[1].Scale > 1);
            Assert.Equal(1, text._Text_Animation[0].Scale);

            // A unit moves from its own offset toward the end offset, the string stays
            TextAnimation moved = new TextAnimation(font, "abc", new Vector2(100, 50));
            // Each unit keeps its own offset from the string position, and the target here is that
            // offset moved 30 to the right.
            Vector2 offset = moved._Text_Animation[1]._Pos_Off_Set;
            ModifyerMovement unit = new ModifyerMovement(moved, offset + new Vector2(30, 0), 0, 1, 1, ModifyerEffects.None);
            unit.Update(0.25f);
            unit.Update(0.25f);
            Assert.True(moved._Text_Animation[1]._Pos_Off_Set.X > offset.X);
            Assert.Equal(offset.Y, moved._Text_Animation[1]._Pos_Off_Set.Y);
            // Only the unit's offset moves; the string's own position stays where it was built.
            Assert.Equal(new Vector2(100, 50), moved._Pos);

            // No unit is named, so every unit is coloured. Units start white, and after steps of
            // 0.5 and 0.1 s each one is expected at the halfway blend to black.
            ModifyerColor all = new ModifyerColor(text, Color.Black, 0, 1, ModifyerEffects.None);
            all.Update(0.5f);
            all.Update(0.1f);
            Assert.All(text._Text_Animation, u => Assert.Equal(Color.Lerp(Color.White, Color.Black, 0.5f), u.Colour));
        }

        [Fact]
        public void TextureAnimationStepsFramesInEitherOrder()
        {
            // Four frames with 100 ms per frame, so the frame width is 40 / 4 = 10.
            TextureAnimation anim = new TextureAnimation(Sheet(4), 4, 100);
            Assert.Equal(10, anim.Frame_Width);
            // The trace: 50 ms stays on frame 0, and 60 ms more (110 in all) passes 100 and moves
            // to frame 1.
            anim.Update(50);
            Assert.Equal(0, anim.CurrentFrame);
            anim.Update(60);
            Assert.Equal(1, anim.CurrentFrame);
            // While paused, 200 ms go by without a step, yet NextFrame still advances by hand and
            // shows after Update(0).
            anim.Pause();
            anim.Update(200);
            Assert.Equal(1, anim.CurrentFrame);
            anim.NextFrame();
            anim.Update(0);
            Assert.Equal(2, anim.CurrentFrame);
            anim.Resume();
            // Two more 101 ms steps go from frame 2 to 3 and then past the end. Not looped, the
            // animation wraps to 0, marks Ended and turns Animate off.
            anim.Update(101);
            anim.Update(101);
            Assert.Equal(0, anim.CurrentFrame);
            Assert.True(anim.Ended);
            Assert.False(anim.Animate);

            anim.Looped = true;
            // Reverse with a reset jumps to the last frame, 3, and clears Ended.
            anim.SetRenderProcedure(AnimationOrder.Reverse, true);
            Assert.Equal(3, anim.CurrentFrame);
            Assert.False(anim.Ended);
            // Looped in reverse, four steps go 3, 2, 1, 0 and around to 3 again, without ending.
            for (int i = 0; i < 4; i++)
                anim.Update(101);
            Assert.Equal(3, anim.CurrentFrame);
            Assert.False(anim.Ended);
            // Switching back to Normal order without a reset, followed by Reset(false), is
            // expected to land on frame 0 with Animate off.
            anim.SetRenderProcedure(AnimationOrder.Normal, false);
            anim.Reset(false);
            Assert.Equal(0, anim.CurrentFrame);
            Assert.False(anim.Animate);
        }

        [Fact]
        public void TextureAnimationDrawsTheFrameItIsSetTo()
        {
            // Only the last of four frames has anything in it
            Texture2D sheet = Sheet(4);
            // The sheet is 40x10, filled row by row. Columns 30..39 of each row, the fourth frame,
            // are white and the rest stay transparent.
            Color[] pixels = new Color[40 * 10];
            for (int i = 0; i < pixels.Length; i++)
                if (i % 40 >= 30)
                    pixels[i] = Color.White;
            sheet.SetData(pixels);
            TextureAnimation anim = new TextureAnimation(sheet, 4, 100, false);
            // Every frame is drawn into the same 10x10 corner, so only which frame is set decides
            // whether white shows up there.
            Rectangle frame = new Rectangle(0, 0, 10, 10);
            Assert.False(Drawn(sb => anim.Draw(ref sb), frame));
            anim.SetFrame(3);
            Assert.True(Drawn(sb => anim.Draw(ref sb), frame));
            anim.SetFrame(0);
            Assert.False(Drawn(sb => anim.Draw(ref sb), frame));
            // Reversed from its start: the last frame
            anim.SetRenderProcedure(AnimationOrder.Reverse, true);
            Assert.True(Drawn(sb => anim.Draw(ref sb), frame));
        }

        [Fact]
        public void ParticleEffectAreaIsDrawnWithItsEffectsName()
        {
            // Effects is static, so the type added here is cleared in finally to keep it out of
            // other tests, even when the assertion fails.
            ParticalEffectClass.Effects.Add(new Game_Partical_Type { Name = "sparks" });
            ParticalEffectClass effect = new ParticalEffectClass(new Vector2(0, 60), f.Game.Content);
            CameraClass cam = new CameraClass(Vector2.Zero, new Rectangle(0, 0, 800, 480));
            // A readonly field cannot be passed by ref outside the constructor, so the font is
            // copied to a local for Draw's ref parameter.
            SpriteFont debug = font;
            try
            {
                Assert.True(Drawn(sb => effect.Draw(ref sb, ref cam, ref debug), new Rectangle(100, 150, 10, 10)));
            }
            finally { ParticalEffectClass.Effects.Clear(); }
        }

        [Fact]
        public void RectangleObjectAnswersEachCollisionOnce()
        {
            // The body and geometry are removed from the game's shared simulator right away, so
            // this object plays no part in later physics steps.
            GameObjectsClass box = new GameObjectsClass(new Vector2(100, 100), 10, 0, false, Sheet(2), true, 0, "rectangle", f.Game);
            f.Game.physicsSimulator.Remove(box.body);
            f.Game.physicsSimulator.Remove(box.Col);
            // OnCollision is a non-public instance field of Geom and is read by reflection. Its
            // invocation list must hold exactly one delegate, because a handler attached twice
            // would answer each collision twice.
            Delegate handlers = (Delegate)typeof(Geom).GetField("OnCollision", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box.Col);
            Assert.Single(handlers.GetInvocationList());
        }

        [Fact]
        public void AnimatedTextureStepsWithItsDelayWithinItsFrames()
        {
            // Five frames of 10 pixels each, with a delay of 100.
            AnimatedTexture2D anim = new AnimatedTexture2D(Sheet(5), 5, 100);
            Assert.Equal(10, anim.FrameWidth);
            // Drawn is used here only to supply a live SpriteBatch, and its result is ignored.
            // Clock readings of 100 and then 150 leave frame 1, and 200 gives frame 2.
            Drawn(sb => { anim.Draw(At(100), sb, Vector2.Zero, Color.White); anim.Draw(At(150), sb, Vector2.Zero, Color.White); }, new Rectangle(0, 0, 1, 1));
            Assert.Equal(1, anim.getframe);
            Drawn(sb => anim.Draw(At(200), sb, Vector2.Zero, Color.White), new Rectangle(0, 0, 1, 1));
            Assert.Equal(2, anim.getframe);
            // SetFrame clamps its input: 9 becomes the last frame, 4, and -3 becomes 0.
            anim.SetFrame(9);
            Assert.Equal(4, anim.getframe);
            // Stepping from the last frame at 300 wraps the animation back to frame 0.
            Drawn(sb => anim.Draw(At(300), sb, Vector2.Zero, Color.White), new Rectangle(0, 0, 1, 1));
            Assert.Equal(0, anim.getframe);
            anim.SetFrame(-3);
            Assert.Equal(0, anim.getframe);
            anim.ChangeDelay(20);
            Assert.Equal(80, anim.getdelay);
            anim.ChangeDelay(120);
            Assert.Equal(120, anim.getdelay);
        }

        [Fact]
        public void MessagesShowOneAFrameAndExpire()
        {
            // Messages are queued. Draw shows nothing until Update moves one onto the screen, and
            // each further Update adds one line below.
            OutputMSGClass output = new OutputMSGClass(font, Vector2.Zero);
            GameTime time = At(0);
            output.WriteMsg("first", ref time, Color.White);
            // The second message is given a 5000 ms lifetime, while the first uses the default.
            output.WriteMsg("second", ref time, Color.White, 5000f);
            Rectangle line1 = new Rectangle(0, 0, 200, 25), line2 = new Rectangle(0, 25, 200, 25);
            Assert.False(Drawn(sb => output.Draw(ref sb, ref time), line1));
            output.Update(ref time);
            Assert.True(Drawn(sb => output.Draw(ref sb, ref time), line1));
            Assert.False(Drawn(sb => output.Draw(ref sb, ref time), line2));
            output.Update(ref time);
            Assert.True(Drawn(sb => output.Draw(ref sb, ref time), line2));
            // By 16000 ms only one line is left, and it is drawn in the first line's place.
            time = At(16000);
            output.Update(ref time);
            Assert.True(Drawn(sb => output.Draw(ref sb, ref time), line1));
            Assert.False(Drawn(sb => output.Draw(ref sb, ref time), line2));
            // After Clear and one Update, no line is drawn at all.
            output.Clear();
            output.Update(ref time);
            Assert.False(Drawn(sb => output.Draw(ref sb, ref time), line1));
        }

        [Fact]
        public void PlatformPresetSizesItsGridByImageAndCopiesIt()
        {
            // Tiles are indexed [x, y] in a 10x8 grid.
            byte[,] tiles = new byte[10, 8], layer = new byte[10, 8];
            tiles[1, 0] = 5;
            tiles[0, 2] = 7;
            layer[3, 2] = 9;
            // With 0 for the fourth argument, the grid becomes 4x3, just wide and high enough for
            // the set tiles at x up to 3 and y up to 2.
            EnginPlatformPresetClass small = new EnginPlatformPresetClass(new Vector2[4], 4, 0, tiles, layer);
            Assert.Equal(4, small._Tiles_X);
            Assert.Equal(3, small._Tiles_Y);
            // The copy is flattened column by column with index = x * _Tiles_Y + y. For example,
            // tiles[0,2] → 0*3+2 = 2, tiles[1,0] → 1*3+0 = 3, and layer[3,2] → 3*3+2 = 11.
            Assert.Equal(7, small.Tiles[2]);
            Assert.Equal(5, small.Tiles[3]);
            Assert.Equal(9, small.Tiles_Layer[11]);
            // With 3 the full 10x8 grid is kept, so tiles[1,0] lands at 1*8+0 = 8.
            EnginPlatformPresetClass large = new EnginPlatformPresetClass(new Vector2[4], 4, 3, tiles, layer);
            Assert.Equal(10, large._Tiles_X);
            Assert.Equal(8, large._Tiles_Y);
            Assert.Equal(5, large.Tiles[8]);
        }

        [Fact]
        public void TokensAreCountedPerLevelAndGateLevels()
        {
            TokenClassHand tokens = new TokenClassHand();
            // Level names are matched without regard to case: the token counts are added in lower
            // case and the coins are set under "Hill Climb".
            tokens.Add("hill climb", 3);
            tokens.Add("crusher", 2);
            tokens.SetTokens("Hill Climb", new[] { new CoinClass(Vector2.Zero) { Collected = true }, new CoinClass(Vector2.Zero), new CoinClass(Vector2.Zero) { Collected = true } });
            Assert.Equal(2, tokens.GetNumberOfCollectedTokens("hill climb"));
            Assert.Equal(2, tokens.GetNumberOfCollectedTokens());
            Assert.Equal(3, tokens.GetNumberOfTokens("hill climb"));
            // The total sums every level's tokens, 3 + 2 = 5, while the collected count only
            // covers the coins that were set.
            Assert.Equal(5, tokens.GetNumberOfTokens());
            Assert.Equal(new[] { true, false, true }, tokens.GetTokensForLevel("hill climb"));
            // An unknown level gives null rather than an empty array.
            Assert.Null(tokens.GetTokensForLevel("nowhere"));
            Assert.Equal(0, tokens.GetPerCompleate().Y);

            TokenReqHander required = new TokenReqHander();
            // Requirements also ignore case. A level with no entry is expected to be playable with
            // 0 tokens.
            required.Add("Crusher", 4);
            Assert.False(required.CanPlayLevel("crusher", 3));
            Assert.True(required.CanPlayLevel("CRUSHER", 4));
            Assert.True(required.CanPlayLevel("anything else", 0));
            Assert.Equal(4, required.TokenRequriedToPlayLevel("crusher"));
        }

        [Fact]
        public void MedalsGoByTimeOrScoreAndPersonalBestOnlyImproves()
        {
            // One number makes a level timed, where lower is better, and GotMedal is expected to
            // be 4 before any attempt.
            MedalHanderClass medals = new MedalHanderClass();
            medals.Add("lvl", 1000);
            Assert.Equal(4, medals.GotMedal("lvl"));
            // 1300 against the 1000 mark gives medal 2. The slower 1350 returns -1 but is still
            // kept as the last attempt, while the best stays 1300, shown as 00:01:300.
            Assert.Equal(2, medals.CheckMedals("LVL", 1300));
            Assert.Equal(-1, medals.CheckMedals("lvl", 1350));
            Assert.Equal("00:01:300", medals.GetPb("lvl"));
            Assert.Equal("00:01:350", medals.GetLastAttempt("lvl"));
            // 900 beats the 1000 mark, gives medal 0 and becomes the new best.
            Assert.Equal(0, medals.CheckMedals("lvl", 900));
            Assert.Equal(0, medals.GotMedal("lvl"));
            Assert.Equal(900, medals.GetPbGame("lvl"));

            // With three marks, higher is better: 35 against 50/30/10 earns medal 1, and a later
            // 20 only becomes the last attempt.
            medals.Add("wheely", 50, 30, 10);
            medals.CheckGameMedals("wheely", 35);
            Assert.Equal(1, medals.GotMedal("wheely"));
            medals.CheckGameMedals("wheely", 20);
            Assert.Equal(35, medals.GetPbGame("wheely"));
            Assert.Equal(20, medals.GetLastAttemptGame("wheely"));
        }

        [Fact]
        public void GhostEndKeepsOneLastSegmentWithItsAngleTurnedPositive()
        {
            GhostData ghost = new GhostData("lvl", 0);
            ghost.AddSegment(0, Vector2.Zero, 0);
            // Only the first End adds the closing segment, so the second End leaves it untouched.
            ghost.End(900, new Vector2(3, 4), -MathHelper.PiOver2);
            ghost.End(1200, Vector2.One, 0);
            Assert.Equal(2, ghost.Segments.Count);
            Assert.Equal(900, ghost.Segments[1].timestep);
            // A negative angle is turned positive by adding a full turn: -π/2 + 2π = 3π/2,
            // compared to 4 decimal places.
            Assert.Equal(3 * MathHelper.PiOver2, ghost.Segments[1].Rotation, 4);
        }
    }
}
