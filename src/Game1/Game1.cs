using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using BelreRo.Audio;
using Level_Saving_And_Loading;
using Old_School_Racer_Demo;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private const int MaxLevelParts = 200;

        public GraphicsDeviceManager graphics;
        public SpriteBatch guiBatch;
        public Matrix ScalingMatrix = Matrix.Identity;
        public float XScaleMouse = 1;
        public int ScaleHeight;
        public Rectangle ViewPort = new Rectangle(0, 0, 800, 480);
        public float LevelEditorZoom = 1;

        public bool DemoMode = true;
        public bool FreeMode;
        public bool IsFullScreen;
        public bool SavePowerMode;

        public KeyboardState kb, lastkb;
        public GamePadState Pad1, LastPad1;
        public GameMouse gameMouse;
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
        public int ObjectPointer, gravityfieldpointer, SwitchPointer, TeleporterPointer, RegionPointer, BackdropPointer, LightPointer, ParticalTriggerPointer, JointPointer;
        public List<CoinClass> CoinPos = new List<CoinClass>();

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
        public TimeSpan Game_Time_Trial_Mode_Timer;
        public bool LoadNextLevel;

        // Options and profile
        public bool UseAccelerometer;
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
        public bool _Req_Add_Score, _Req_Get_Top_50, _Has_Got_Getting_Top_50;
        public long _Req_Score_To_Add;
        public string _Req_thecurrentlevel;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;
            Content.RootDirectory = "Content";
            TargetElapsedTime = TimeSpan.FromTicks(208333);
            Window.Title = "Old School Racer Demo";
        }

        protected override void LoadContent()
        {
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
            physicsSimulator = new PhysicsSimulator(new Vector2(0, 300));

            ProfileOne = new ProfileClass(this);
            ProflieSaving = new ProfileSavingClass(this);
            GloableScores = new GloableScoresClass();
            MessageBoxHander = new MessageBoxHanderClass();
            GameMusic = new MusicClass();
            Soundsystem = new SoundSystemClass(this);
            Menus = new MenuClass(this);
            Player1 = new PlayerClass(this, Vector2.Zero);
            GhostLevelData = new GhostDataHandler(this);
            LevelSavingLoading = new LevelData(this, "");

            ControlesPresset.Inisilize(this);
            BikeEngineAudio.Build();
            GraphicStyling.BuildAtmosphereLists(Content);
            SeverLeaderboard.ScoreReceived += (board, key, score) => GloableScores.Add_Score(key, score, board);
        }

        protected override void Update(GameTime gameTime)
        {
            GloableTimeSpan = gameTime;
            lastkb = kb;
            kb = Keyboard.GetState();
            LastPad1 = Pad1;
            Pad1 = GamePad.GetState(ProfileOne.Controler);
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

            if (_Thread_Physics_LoadMapRequest)
                LevelSavingLoading.LoadLevel(_Thread_Physics_SavePath);
            if (_Thread_Physics_SaveMapRequest)
                LevelSavingLoading.SaveLevel(_Thread_Physics_SavePath);
            if (_Thread_LoadLevelStart)
            {
                _Thread_LoadLevelStart = false;
                LoadLevelStart(false);
            }
            if (LoadProfile)
            {
                LoadProfile = false;
                ProflieSaving.Load();
            }
            if (Menus.SaveSoon)
            {
                Menus.SaveSoon = false;
                ProflieSaving.Save();
            }
            if (_Req_Add_Score)
            {
                _Req_Add_Score = false;
                GloableScores.Add_Score(ProfileOne.PrimaryKey, _Req_Score_To_Add, _Req_thecurrentlevel, true);
            }
            if (_Req_Get_Top_50)
            {
                _Req_Get_Top_50 = false;
                if (Menus.DataOn && !DemoMode)
                    SeverLeaderboard.SyncScoresFromSever(_Req_thecurrentlevel);
                _Has_Got_Getting_Top_50 = true;
            }

            GameMusic.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);
            if (!GameMode)
                Menus.Update(ref gameTime);
            base.Update(gameTime);
        }

        // Puts the bike at the level's start with the frame held still, and starts the attempt afresh.
        public void LoadLevelStart(bool restart)
        {
            CheckPointStartLoc = Vector2.Zero;
            Player1.Reset(Player1StartLoc);
            Player1._Number_Of_Attemps++;
            Game_Time_Trial_Mode_Timer = TimeSpan.Zero;
            GameMode_Coins_Collected = 0;
            foreach (CoinClass c in CoinPos)
                c.Collected = false;
            camera.Clear();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            guiBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScalingMatrix);
            if (!GameMode)
                Menus.Draw(gameTime);
            guiBatch.End();
            base.Draw(gameTime);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            ProflieSaving.Save();
            base.OnExiting(sender, args);
        }
    }
}
