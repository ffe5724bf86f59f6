/*
 * Runs the game on the XNA framework: the constructor loads the profile settings, and LoadContent
 * builds the shared services. Each Update reads input, serves the pending request flags, then
 * hands the frame to the message box, the menus or the ride, in that priority. During a ride the
 * bike is held still until the first accelerate; after that each frame applies gravity fields,
 * steps the physics, updates the level's parts, and checks coins and the finish. The level lives
 * in fixed arrays of 200 slots, each with a pointer counting the used ones. Draw follows Update's
 * split and uses three sprite batches for a ride.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using BelreRo.Audio;
using Level_Saving_And_Loading;
using Old_School_Racer_Demo;
using FarseerGames.FarseerPhysics.Dynamics;
using ParticalEffects;
using Microsoft.Devices.Sensors;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Size of every level-part array below. The matching pointer field counts the slots in
        /// use, and the loops run up to that pointer and skip null slots.
        /// </summary>
        private const int MaxLevelParts = 200;

        public GraphicsDeviceManager graphics;
        public SpriteBatch guiBatch;
        /// <summary>
        /// Maps the 800x480 layout onto the real back buffer; set in LoadContent and used by the
        /// sprite batches.
        /// </summary>
        public Matrix ScalingMatrix = Matrix.Identity;
        /// <summary>
        /// Ratio of the 800 layout width to the back buffer width; LoadContent shows a worked
        /// value.
        /// </summary>
        public float XScaleMouse = 1;
        /// <summary>
        /// Layout height minus the scaled back buffer height; it is zero when the screen has the
        /// 800x480 shape.
        /// </summary>
        public int ScaleHeight;
        public Rectangle ViewPort = new Rectangle(0, 0, 800, 480);
        public float LevelEditorZoom = 1;

        /// <summary>
        /// While true, Update skips syncing leaderboards from the server.
        /// </summary>
        public bool DemoMode = true;
        public bool FreeMode;
        public bool IsFullScreen;
        public bool SavePowerMode;

        public KeyboardState kb, lastkb;
        public GamePadState Pad1, LastPad1;
        public GameMouse gameMouse;
        /// <summary>
        /// Replaced by the latest GameTime at the top of every Update.
        /// </summary>
        public GameTime GloableTimeSpan = new GameTime();

        public CameraClass camera;
        public PhysicsSimulator physicsSimulator;
        public FontClass FontPack;
        public TextureList TexturePack;
        public Texture2D PadLockIcon;
        public BikeClass[] _BikeSet;
        public MenuClass Menus;
        public PlayerClass Player1;
        public GhostDataHandler GhostLevelData;
        public LevelData LevelSavingLoading;
        public MusicClass GameMusic;
        public SoundSystemClass Soundsystem;
        public ProfileClass ProfileOne;
        public ProfileSavingClass ProflieSaving;
        public GloableScoresClass GloableScores;
        public MessageBoxHanderClass MessageBoxHander;
        public GravityParticalClass GravityParticals;

        // Level parts and how many of each the loaded level holds
        public GameObjectsClass[] GameObjects = new GameObjectsClass[MaxLevelParts];
        public GravityFieldClass[] GameGravityFields = new GravityFieldClass[MaxLevelParts];
        public SwitchesClass[] GameSwitchs = new SwitchesClass[MaxLevelParts];
        public TeliporterClass[] GameTeleporters = new TeliporterClass[MaxLevelParts];
        public RegionClass[] GameRegions = new RegionClass[MaxLevelParts];
        public backdropclass[] GameBackDrops = new backdropclass[MaxLevelParts];
        public LightClass[] GameLights = new LightClass[MaxLevelParts];
        public ParticalEffectClass[] GameParticalTrigger = new ParticalEffectClass[MaxLevelParts];
        public JointClass[] GameJoints = new JointClass[MaxLevelParts];
        /// <summary>
        /// One count per array above, in the same order; each is the number of leading slots a loop
        /// visits.
        /// </summary>
        public int ObjectPointer, gravityfieldpointer, SwitchPointer, TeleporterPointer, RegionPointer, BackdropPointer, LightPointer, ParticalTriggerPointer, JointPointer;
        public List<CoinClass> CoinPos = new List<CoinClass>();

        /// <summary>
        /// CheckPointStartLoc is set by a checkpoint region and cleared by LoadLevelStart, which
        /// places the bike at Player1StartLoc.
        /// </summary>
        public Vector2 Player1StartLoc, CheckPointStartLoc;
        public bool HaveStartLocPlayer1;
        public byte Level_Editor_Texture_Set;
        public bool Level_Editor_Planet;
        public float Level_Editor_PlanetAngle;
        public byte Day_System;
        public string _currentfilepath;

        // The ride
        public bool GameMode, GameMode_LongJump, GameMode_Flip, GameMode_Ball, GameMode_Wheely, GameMode_Coin_Dash, GameMode_Spinner;
        public int GameMode_Coins_Collected;
        public float GameMode_Distance;
        /// <summary>
        /// Grows only while the bike's frame is not static and is zeroed by LoadLevelStart; shown
        /// on the HUD and in the finish box.
        /// </summary>
        public TimeSpan Game_Time_Trial_Mode_Timer;
        /// <summary>
        /// True only while the finish box's Continue callback runs Menus.OnCompleteLevel(false).
        /// </summary>
        public bool LoadNextLevel;

        // Options and profile
        public bool UseAccelerometer;
        /// <summary>
        /// Started in LoadContent; its Y reading leans the rider when UseAccelerometer is set.
        /// </summary>
        public Accelerometer Tilt = new Accelerometer();
        /// <summary>
        /// Both are divided by 10 before use, so the default of 10 gives a factor of 1.
        /// </summary>
        public float AccelerometerSensitivity = 10, TouchSensitivity = 10;
        public byte CurrentPlayerPreset;
        public byte HUDBoostBar;
        public bool HUDTiltMeter, HUDTime = true, HUDTokens = true;
        public byte _Showing_Tutorial_Number;
        public byte _Number_Of_Bikes_Own = 1;
        public bool _Create_Fake_Scores;

        // Requests raised by the other classes and served in Update
        public bool _Thread_Physics_LoadMapRequest, _Thread_Physics_SaveMapRequest, _Thread_LoadLevelStart;
        public string _Thread_Physics_SavePath;
        public bool LoadProfile;
        /// <summary>
        /// _Has_Got_Getting_Top_50 turns true once a top-50 request is served, even when the sync
        /// itself is skipped.
        /// </summary>
        public bool _Req_Add_Score, _Req_Get_Top_50, _Has_Got_Getting_Top_50;
        public long _Req_Score_To_Add;
        public string _Req_thecurrentlevel;

        public Game1()
        {
            // The back buffer asks for the 800x480 layout that the rest of the drawing assumes.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;
            Content.RootDirectory = "Content";
            // 208333 ticks of 100 ns is about 20.8 ms, a fixed step of roughly 48 updates a
            // second.
            TargetElapsedTime = TimeSpan.FromTicks(208333);
            Window.Title = "Old School Racer Demo";
            ProfileOne = new ProfileClass(this);
            // The profile config and list load here, before LoadContent and before the first
            // Update, which reads the pad chosen by ProfileOne.Controler.
            ProfileOne.LoadConfig();
            ProfileOne.LoadProfiles();
        }

        protected override void LoadContent()
        {
            // Example: a 1280x768 back buffer gives XScaleMouse 0.625, ScaleHeight 480 - 768 *
            // 0.625 = 0 and a scale of 1.6, so the layout fills the screen; a 1280x800 buffer
            // gives ScaleHeight -20.
            XScaleMouse = 800f / GraphicsDevice.PresentationParameters.BackBufferWidth;
            ScaleHeight = 480 - (int)(GraphicsDevice.PresentationParameters.BackBufferHeight * XScaleMouse);
            ScalingMatrix = Matrix.CreateScale(1 / XScaleMouse);

            guiBatch = new SpriteBatch(GraphicsDevice);
            FontPack = new FontClass(Content);
            TexturePack = new TextureList(this);
            PadLockIcon = Content.Load<Texture2D>("imgs\\gui\\padlock");
            _BikeSet = BikeClass.BuildBikeSet();
            gameMouse = new GameMouse(this);
            camera = new CameraClass(Vector2.Zero, ViewPort);
            // World gravity is 100 units along the screen's Y axis; ApplyGravityFields switches it
            // off, body by body, inside a field.
            physicsSimulator = new PhysicsSimulator(new Vector2(0, 100));

            ProflieSaving = new ProfileSavingClass(this);
            GloableScores = new GloableScoresClass();
            MessageBoxHander = new MessageBoxHanderClass();
            GameMusic = new MusicClass();
            // The menu playlist plays in order and the game playlist shuffles; the menu list
            // starts, at half volume.
            GameMusic.NewPlayList("menu");
            GameMusic.AddToPlayList(Content.Load<Song>("Audio\\Music\\menu"), "menu");
            GameMusic.SetPlayListPlayOrder(PlayOrder.Sequential, "menu");
            GameMusic.NewPlayList("game");
            GameMusic.AddToPlayList(Content.Load<Song>("Audio\\Music\\game"), "game");
            GameMusic.SetPlayListPlayOrder(PlayOrder.Shuffle, "game");
            GameMusic.ChangePlayList("menu");
            GameMusic.Volume = 0.5f;
            Soundsystem = new SoundSystemClass(this);
            Menus = new MenuClass(this);
            Player1 = new PlayerClass(this, Vector2.Zero);
            GhostLevelData = new GhostDataHandler(this);
            LevelSavingLoading = new LevelData(this, "");
            GravityParticals = new GravityParticalClass(Content.Load<Texture2D>("imgs\\backdrops\\gravitypartical"));

            ControlesPresset.Inisilize(this);
            Tilt.Start();
            BikeEngineAudio.Build();
            GraphicStyling.BuildAtmosphereLists(Content);
            // Scores arriving from the server go into the local boards through the three-argument
            // Add_Score, which marks them new; the lambda reorders the event's board, key and
            // score arguments.
            SeverLeaderboard.ScoreReceived += (board, key, score) => GloableScores.Add_Score(key, score, board);
            ProflieSaving.KeepFresh();
        }

        protected override void Update(GameTime gameTime)
        {
            GloableTimeSpan = gameTime;
            // Each previous state is saved before the new one is read, so edge tests such as the
            // Back press compare two frames.
            lastkb = kb;
            kb = Keyboard.GetState();
            LastPad1 = Pad1;
            Pad1 = GamePad.GetState(ProfileOne.Controler);
            // Holding the Back key rebuilds the pad state with Back added to the buttons already
            // down, so the keyboard leaves a ride the same way the pad does.
            if (kb.IsKeyDown(Keys.Back))
            {
                Buttons down = Buttons.Back;
                foreach (Buttons b in Enum.GetValues<Buttons>())
                    if (Pad1.IsButtonDown(b))
                        down |= b;
                Pad1 = new GamePadState(Pad1.ThumbSticks, Pad1.Triggers, new GamePadButtons(down), Pad1.DPad);
            }
            gameMouse.update(ref camera);
            ProfileOne.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);

            // The backdrop set is loaded from Level_Editor_Texture_Set after LoadLevel, so it
            // follows whatever value the load leaves there.
            if (_Thread_Physics_LoadMapRequest)
            {
                LevelSavingLoading.LoadLevel(_Thread_Physics_SavePath);
                TexturePack.LoadBackdropSet(Level_Editor_Texture_Set, Content, this);
            }
            if (_Thread_Physics_SaveMapRequest)
                LevelSavingLoading.SaveLevel(_Thread_Physics_SavePath);
            if (_Thread_LoadLevelStart)
            {
                // Cleared first so each raised request starts the level once. Passing false keeps
                // the ghost and switch states, and the engine sound matches Menus.CurrentBike.
                _Thread_LoadLevelStart = false;
                LoadLevelStart(false);
                BikeEngineAudio.LoadBikeAudio(Menus.CurrentBike, Content);
                BikeEngineAudio.Start(GameMusic.IsMute);
            }
            ProfileOne.AskForProfile();
            // A chosen name is taken once, because ChosenName goes back to null right after.
            if (ProfileOne.ChosenName != null)
            {
                // The current profile keeps its progress; the chosen one is loaded when the player starts
                if (ProflieSaving.HasLoaded)
                    ProflieSaving.Save();
                // With HasLoaded false, OnExiting and the next switch skip saving, so the old
                // progress is not written under the new name.
                ProflieSaving.HasLoaded = false;
                ProfileOne.gamertag = ProfileOne.ChosenName;
                ProfileOne.ChosenName = null;
                // The profile is found by an exact, case-sensitive name match in the Profiles
                // list.
                ProfileOne.KeepProfile(ProfileOne.Profiles.Find(p => p.ProfileName == ProfileOne.gamertag).PersentageCompleate);
            }
            if (LoadProfile)
            {
                LoadProfile = false;
                ProflieSaving.Load();
            }
            if (_Req_Add_Score)
            {
                _Req_Add_Score = false;
                // The score goes to the board named by _Req_thecurrentlevel under the profile's
                // PrimaryKey, marked new.
                GloableScores.Add_Score(ProfileOne.PrimaryKey, _Req_Score_To_Add, _Req_thecurrentlevel, true);
            }
            if (Menus.SaveSoon)
            {
                Menus.SaveSoon = false;
                ProflieSaving.Save();
            }
            if (_Req_Get_Top_50)
            {
                _Req_Get_Top_50 = false;
                // The server is asked only when data is on and the game is outside demo mode.
                if (Menus.DataOn && !DemoMode)
                    SeverLeaderboard.SyncScoresFromSever(_Req_thecurrentlevel);
                _Has_Got_Getting_Top_50 = true;
            }

            GameMusic.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);
            // A shown message box takes the whole update, so the menus and the ride, including its
            // timer and physics, pause under it.
            if (MessageBoxHander.Showing)
                MessageBoxHander.Update(gameMouse);
            else if (!GameMode)
                Menus.Update(ref gameTime);
            else
                UpdateRide(gameTime);
            base.Update(gameTime);
        }

        // The bike's bodies: the frame, shocks and wheels, and the rider's.
        public Body[] BikeBodies()
        {
            // Builds a new array on each call: five bike bodies, then ten rider parts, fifteen in
            // all. Gravity fields and teleporters pull or move every one of them.
            PlayerBody r = Player1.Rider;
            return new Body[] { Player1.Frame_body, Player1.RearShock_body, Player1.FrontShock_body, Player1.Wheel1_body, Player1.Wheel2_body,
                r._Torso_Body, r._Head, r._Left_Arm_Top, r._Left_Arm_Bottom, r._Right_Arm_Top, r._Right_Arm_Bottom, r._Left_Leg_Top, r._Left_Leg_Bottom, r._Right_Leg_Top, r._Right_Leg_Bottom };
        }

        private void UpdateRide(GameTime gameTime)
        {
            // Pressed now and released last frame fires once per press; the return skips the rest
            // of the ride frame.
            if (Pad1.Buttons.Back == ButtonState.Pressed && LastPad1.Buttons.Back == ButtonState.Released)
            {
                GameMode = false;
                BikeEngineAudio.Kill();
                Soundsystem.setmode("menu");
                return;
            }
            ControlesPresset.ProccessPlayerInput(CurrentPlayerPreset);
            // TouchControls is the first operand, so it runs every frame; the keys only count when
            // no touch is on accelerate.
            bool accelerate = TouchControls() || kb.IsKeyDown(Keys.Up) || kb.IsKeyDown(Keys.W);
            // In tilt mode the phone's tilt leans the rider
            float tilt = Tilt.CurrentValue.Acceleration.Y;
            // Example: a Y reading of 0.3 with sensitivity 10 flips by 0.3, and with sensitivity
            // 20 by 0.6; a zero reading leaves the rider alone.
            if (UseAccelerometer && tilt != 0)
                Player1.Flip(tilt * AccelerometerSensitivity / 10);
            // The frame stays static from the level start until the first accelerate, which frees
            // it and starts the engine sound.
            if (accelerate && Player1.Frame_body.IsStatic)
            {
                Player1.Frame_body.IsStatic = false;
                BikeEngineAudio.Start(GameMusic.IsMute);
            }

            Player1.update(ref gameTime);
            // Gravity fields, the physics step and the timer wait for the bike to move, so time
            // spent waiting at the start does not count.
            if (!Player1.Frame_body.IsStatic)
            {
                ApplyGravityFields();
                physicsSimulator.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                Game_Time_Trial_Mode_Timer += gameTime.ElapsedGameTime;
            }
            GravityParticals.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            for (int i = 0; i < ObjectPointer; i++)
                if (GameObjects[i] != null)
                    GameObjects[i].Update(ref gameTime);
            // Switches get the object and gravity field arrays so they can change those parts.
            for (int i = 0; i < SwitchPointer; i++)
                if (GameSwitchs[i] != null)
                    GameSwitchs[i].Update(ref gameTime, ref GameObjects, ref GameGravityFields);

            for (int i = 0; i < TeleporterPointer; i++)
                if (GameTeleporters[i] != null)
                    GameTeleporters[i].Update(Player1.Frame_body.Position);
            // Teleporters, regions, coins and the finish test only the frame body's position, not
            // the wheels or the rider.
            Vector2 bikepos = Player1.Frame_body.Position;
            for (int i = 0; i < RegionPointer; i++)
                if (GameRegions[i] != null)
                    GameRegions[i].Update(bikepos);
            foreach (CoinClass c in CoinPos)
                if (!c.Collected && Vector2.Distance(c.Pos, bikepos) < 30)
                {
                    c.Collected = true;
                    GameMode_Coins_Collected++;
                }
            GhostLevelData.Update(Game_Time_Trial_Mode_Timer);
            camera.Update(Player1.Frame_body.Position);

            // A backdrop with image 0 is a finish. Its box is its raw Pos, not the parallax
            // position it is drawn at, with the size of texture 0.
            Texture2D finish = TexturePack.BackDropTextures[0];
            for (int i = 0; i < BackdropPointer; i++)
                if (GameBackDrops[i] != null && GameBackDrops[i].imgid == 0 && !MessageBoxHander.Showing &&
                    new Rectangle((int)GameBackDrops[i].Pos.X, (int)GameBackDrops[i].Pos.Y, finish.Width, finish.Height).Contains(Player1.Frame_body.Position))
                {
                    // The ghost gets the run time in milliseconds before the box pauses the ride.
                    GhostLevelData.End((float)Game_Time_Trial_Mode_Timer.TotalMilliseconds);
                    BikeEngineAudio.Kill();
                    // The ride stops under the box: Confirm shows the leaderboard, Continue the next level's bike select
                    MessageBoxHander.Show("Finished in " + BelreRo.TimeFormat.Timespan_To_String(Game_Time_Trial_Mode_Timer),
                        () => Menus.OnCompleteLevel(true),
                        () =>
                        {
                            // OnCompleteLevel sees LoadNextLevel as true only during this call; it
                            // is false again once the call returns.
                            LoadNextLevel = true;
                            Menus.OnCompleteLevel(false);
                            LoadNextLevel = false;
                        });
                }
        }

        // The touch buttons of the chosen layout; tells whether accelerate is held.
        private bool TouchControls()
        {
            bool accelerate = false;
            // Tilt mode reads TiltScreenLayout and touch mode reads TouchScreenLayout; layout 1
            // picks the Pos1 spots, and any other value picks the Pos2 spots.
            byte layout = UseAccelerometer ? Menus.TiltScreenLayout : Menus.TouchScreenLayout;
            Vector2 acc, brake, steer = layout == 1 ? Menus.TouchcontrolsteerPos1 : Menus.TouchcontrolsteerPos2;
            if (UseAccelerometer)
            {
                acc = layout == 1 ? Menus.TiltControleAccPos1 : Menus.TiltcontroleAccPos2;
                brake = layout == 1 ? Menus.TiltControleBrakePos1 : Menus.TiltControleBrakePos2;
            }
            else
            {
                acc = layout == 1 ? Menus.TouchControleAccPos1 : Menus.TouchControleAccPos2;
                brake = layout == 1 ? Menus.TouchControleBrakePos1 : Menus.TouchControleBrakePos2;
            }
            // Each touch is tested on its own, so two fingers can accelerate and steer at once,
            // and two fingers on one button apply it twice.
            foreach (GameMouse.MyTouchCollection t in gameMouse.Points)
            {
                Point p = new Point((int)t.Position.X, (int)t.Position.Y);
                // Tilt layout 3: the regions are the screen's halves, not drawn
                bool onacc = UseAccelerometer && layout == 3 ? p.X >= 400 : new Rectangle((int)acc.X, (int)acc.Y, 100, 100).Contains(p);
                bool onbrake = UseAccelerometer && layout == 3 ? p.X < 400 : new Rectangle((int)brake.X, (int)brake.Y, 100, 100).Contains(p);
                if (onacc)
                {
                    Player1.Accelerate(1.0f);
                    accelerate = true;
                }
                if (onbrake)
                    Player1.Break(1.0f);
                // The steering squares exist in touch mode only. The 80x80 square at the steer
                // spot turns one way, and the one 100 units to its right turns the other, both at
                // TouchSensitivity / 10.
                if (!UseAccelerometer && new Rectangle((int)steer.X, (int)steer.Y, 80, 80).Contains(p))
                    Player1.Flip(-TouchSensitivity / 10);
                if (!UseAccelerometer && new Rectangle((int)steer.X + 100, (int)steer.Y, 80, 80).Contains(p))
                    Player1.Flip(TouchSensitivity / 10);
            }
            return accelerate;
        }

        // A field that is on pulls the bike's bodies inside it with its own gravity instead of the world's.
        private void ApplyGravityFields()
        {
            float angle = 0;
            Body[] bodies = BikeBodies();
            // Every body gets world gravity back first, so a body that has left every field falls
            // normally again.
            foreach (Body b in bodies)
                b.IgnoreGravity = false;
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                GravityFieldClass field = GameGravityFields[i];
                // Fields that are off neither pull nor show particles.
                if (field == null || !field.on)
                    continue;
                foreach (Body b in bodies)
                    if (field.RectField ? field.rect.Contains(b.Position) : Vector2.Distance(field.CirPos, b.Position) < field.rect.Width)
                    {
                        b.IgnoreGravity = true;
                        // Scaling by mass gives every body the same acceleration, gravity times
                        // Strength; a body inside two fields gets both forces.
                        b.ApplyForce(field.gravity * field.Strength * b.Mass);
                        if (b == Player1.Frame_body && field.RotateCam)
                            angle = (float)Math.Atan2(field.gravity.X, field.gravity.Y);
                    }
                if (field.Visible)
                    GravityParticals.Trigger(ref field.rect, field.gravity * 20);
            }
            // With the frame in no rotating field the angle stays 0, so the camera turns back
            // upright.
            camera.RotateTo(0.05f, angle);
        }

        // Puts the bike at the level's start with the frame held still, and starts the attempt afresh.
        public void LoadLevelStart(bool restart)
        {
            // The checkpoint is cleared and Reset uses Player1StartLoc, so every call puts the
            // bike at the level's start.
            CheckPointStartLoc = Vector2.Zero;
            Player1.Reset(Player1StartLoc);
            // Counts every call, including the first start served from Update.
            Player1._Number_Of_Attemps++;
            Game_Time_Trial_Mode_Timer = TimeSpan.Zero;
            // Only a restart clears the ghost and switches; the start served from Update passes
            // false and keeps them.
            if (restart)
            {
                GhostLevelData.Reset();
                for (int i = 0; i < SwitchPointer; i++)
                    if (GameSwitchs[i] != null)
                        GameSwitchs[i].Reset();
            }
            // Coins, like the timer, reset on every call, restart or not.
            GameMode_Coins_Collected = 0;
            foreach (CoinClass c in CoinPos)
                c.Collected = false;
            camera.Clear();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // One batch is open when DrawRide is entered. DrawRide ends and reopens batches and
            // leaves the HUD batch open, so the message box and the End below pair with it.
            guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScalingMatrix);
            if (!GameMode)
                Menus.Draw(gameTime);
            else
                DrawRide(gameTime);
            if (MessageBoxHander.Showing)
                MessageBoxHander.Draw(guiBatch, TexturePack.Gui_In_game_Menu_Box, FontPack.DebugFontLarge);
            guiBatch.End();
            base.Draw(gameTime);
        }

        private void DrawRide(GameTime gameTime)
        {
            // The backdrop set: sky, then the layers along the bottom, each moving slower the further away it is
            guiBatch.Draw(TexturePack.GameLayers[3], new Rectangle(0, 0, 800, 480), Color.White);
            for (int l = 2; l >= 0; l--)
                // Layers 0 and 1 belong to the sets that load them (2 and 3); the others leave an older set's there
                if (TexturePack.GameLayers[l] != null && (l == 2 || Level_Editor_Texture_Set >= 2))
                {
                    Texture2D layer = TexturePack.GameLayers[l];
                    // Layer 2 moves at 0.2, layer 1 at 0.4 and layer 0 at 0.6 of the camera's X.
                    // Example: camera X 1000 and layer 1 of width 512 give 400 % 512 = 400, so
                    // tiles at -912, -400, 112 and 624 cover the screen.
                    int offset = (int)(camera.pos.X * (0.2f + 0.2f * (2 - l))) % layer.Width;
                    for (int x = -offset - layer.Width; x < 800; x += layer.Width)
                        guiBatch.Draw(layer, new Vector2(x, 480 - layer.Height * (3 - l)), Color.White);
                }
            guiBatch.End();

            // Rotates about the layout's centre (400, 240) before scaling; the camera's position
            // is subtracted per sprite, not in this matrix.
            Matrix view = Matrix.CreateTranslation(-400, -240, 0) * Matrix.CreateRotationZ(camera.Rotation) * Matrix.CreateTranslation(400, 240, 0) * ScalingMatrix;
            guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, view);
            for (int i = 0; i < BackdropPointer; i++)
                if (GameBackDrops[i] != null)
                {
                    backdropclass b = GameBackDrops[i];
                    // A Layer of 1 moves with the world, 0 stays fixed on screen, and values
                    // between scroll slower; a locked axis keeps the raw Pos on that axis.
                    Vector2 pos = b.Pos - camera.pos * b.Layer;
                    if (b.LockXAxis)
                        pos.X = b.Pos.X;
                    if (b.LockYAxis)
                        pos.Y = b.Pos.Y;
                    guiBatch.Draw(TexturePack.BackDropTextures[b.imgid], pos, Color.White);
                    // The finish backdrop also gets the flag animation standing on its top edge.
                    if (b.imgid == 0)
                        TexturePack.Game_Flag_Animations.Draw(gameTime, guiBatch, pos - new Vector2(0, TexturePack.Game_Flag_Animations.Height), Color.White);
                }
            for (int i = 0; i < gravityfieldpointer; i++)
                if (GameGravityFields[i] != null && GameGravityFields[i].Visible)
                    guiBatch.Draw(Menus.WhiteLevel, new Rectangle(GameGravityFields[i].rect.X - (int)camera.pos.X, GameGravityFields[i].rect.Y - (int)camera.pos.Y, GameGravityFields[i].rect.Width, GameGravityFields[i].rect.Height), Color.CornflowerBlue * (GameGravityFields[i].on ? 0.25f : 0.08f));
            Vector2 campos = camera.pos;
            GravityParticals.Render(ref guiBatch, ref campos);
            for (int i = 0; i < ObjectPointer; i++)
                if (GameObjects[i] != null)
                    DrawPlatform(GameObjects[i]);
            for (int i = 0; i < TeleporterPointer; i++)
                if (GameTeleporters[i] != null)
                    guiBatch.Draw(Menus.WhiteLevel, new Rectangle(GameTeleporters[i].Rect.X - (int)camera.pos.X, GameTeleporters[i].Rect.Y - (int)camera.pos.Y, GameTeleporters[i].Rect.Width, GameTeleporters[i].Rect.Height), Color.MediumPurple * 0.5f);
            for (int i = 0; i < SwitchPointer; i++)
                if (GameSwitchs[i] != null)
                    guiBatch.Draw(Menus.WhiteLevel, GameSwitchs[i].body.Position - camera.pos, null, GameSwitchs[i].Activated ? Color.LimeGreen : Color.Red, GameSwitchs[i].body.Rotation, new Vector2(0.5f, 0.5f), GameSwitchs[i].center * 2, SpriteEffects.None, 0);
            foreach (CoinClass c in CoinPos)
                if (!c.Collected)
                    guiBatch.Draw(TexturePack.Gui_Coin_Texture, c.Pos - camera.pos, null, Color.White, 0, new Vector2(TexturePack.Gui_Coin_Texture.Width / 2f, TexturePack.Gui_Coin_Texture.Height / 2f), 1, SpriteEffects.None, 0);
            // The ghost is drawn before the player, so the player's bike covers it.
            GhostLevelData.Draw(ref guiBatch);
            Player1.Draw(ref guiBatch);
            guiBatch.End();

            // The HUD batch uses only the scaling, so it does not turn with the camera.
            guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScalingMatrix);
            if (HUDTime)
            {
                guiBatch.Draw(TexturePack.Gui_Timer, new Vector2(10, 10), Color.White);
                guiBatch.DrawString(FontPack.DebugFontLarge, BelreRo.TimeFormat.Timespan_To_String(Game_Time_Trial_Mode_Timer), new Vector2(40, 4), Color.White);
            }
            if (HUDTokens)
            {
                guiBatch.Draw(TexturePack.Gui_Coin_Texture, new Vector2(10, 50), Color.White);
                guiBatch.DrawString(FontPack.DebugFontLarge, GameMode_Coins_Collected + " / " + CoinPos.Count, new Vector2(40, 44), Color.White);
            }
            // The bar is skipped when the bike has no boost time. Example: a timer of 0 fills 180
            // pixels, half the max time fills 90, and a spent timer fills none.
            if (HUDBoostBar != 0 && Player1._Max_Boosting_Time > 0)
            {
                guiBatch.Draw(Menus.BlackLevel, new Rectangle(600, 10, 180, 20), Color.White * 0.4f);
                guiBatch.Draw(Menus.WhiteLevel, new Rectangle(600, 10, (int)(180 * (1 - Player1._Is_Boosting_Timer / Player1._Max_Boosting_Time)), 20), Color.DeepSkyBlue);
            }
        }

        // A level object's tiles, 40 by 40 in the level's units, from the object's corner, turned with its body.
        private void DrawPlatform(GameObjectsClass o)
        {
            // A 40-unit tile is 25 after the 0.625 scale that the level parts use.
            float tile = 40 * 0.625f;
            Matrix turn = Matrix.CreateRotationZ(o.body.Rotation);
            for (int x = 0; x < o._Tiles_X; x++)
                for (int y = 0; y < o._Tiles_Y; y++)
                    if (o.Tiles[x, y] != 0)
                    {
                        // The modulo maps any set number onto a loaded sheet.
                        Texture2D sheet = TexturePack.Tiles_Platforms[o.Tiles_Set[x, y] % TexturePack.Tiles_Platforms.Length];
                        // The tile's corner, taken relative to the object's centre, is turned by
                        // the body's rotation, and the sprite turns about that same corner (origin
                        // zero).
                        Vector2 corner = o.body.Position + Vector2.Transform(new Vector2(x * tile, y * tile) - o.center, turn);
                        // A scale of tile / width shrinks the sheet to one tile; a 64-pixel sheet
                        // draws at about 0.39.
                        guiBatch.Draw(sheet, corner - camera.pos, null, Color.White, o.body.Rotation, Vector2.Zero, tile / sheet.Width, SpriteEffects.None, 0);
                    }
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // Saving only a loaded profile keeps a profile that was never loaded from being
            // overwritten.
            if (ProflieSaving.HasLoaded)
                ProflieSaving.Save();
            base.OnExiting(sender, args);
        }
    }
}
