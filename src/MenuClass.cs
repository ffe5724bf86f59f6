using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        private const int MaxButtons = 10;

        private const int MaxLevelsPerSet = 5;

        public List<PadLockAnitamionStru> PadLockAniamtions = new List<PadLockAnitamionStru>();

        public Texture2D TextureSplashScreen;

        public string CurrentMenu = "splashscreen";

        public byte AskForReview = 10;

        private Texture2D Arrows;

        private const byte WaitBetweenSendScores = 30;

        private int FadeMenu = 255;

        public TokenClassHand TokenHandler = new TokenClassHand();

        public MedalHanderClass MedalHandler = new MedalHanderClass();

        public TokenReqHander TokensRequried = new TokenReqHander();

        public List<StagesClass> Stages = new List<StagesClass>();

        private Rectangle ArrowUpArea;

        private Rectangle ArrowDownArea;

        private Rectangle ArrowNoneArea;

        public float PerscentageCompleate;

        private Texture2D Gui_Press_A_To_Start;

        private bool FadeStageTitleOut = true;

        public Game1 Parent;

        private Texture2D Credits;

        public Texture2D TextureMainMenu;

        public Texture2D TextureBikeSelect;

        public Texture2D TextureStar;

        private Texture2D TextureSync;

        public LevelTextureHandlerClass TextureHandler;

        public Texture2D BlackLevel;

        public Texture2D WhiteLevel;

        public bool[] UsedBikes;

        public Texture2D MuteOn;

        public Texture2D MuteOff;

        public Texture2D MedalOutline;

        private Texture2D DemoTexture;

        private bool FadeMenuTitleOut;

        private int FadeTitle;

        private bool DrawCredits;

        public string CurrentLevelSet = "";

        public string CurrentLevel = "";

        private bool loadlevel = true;

        private string[] Names = new string[] { "Rider1912", "zin", "ag3nt sm1th", "M3De", "Gol", "Robin02", "Myster9874", "Cleaver Clogs 1", "Markshire", "BBQ", "PowerOfLove", "Explorer", "YoYo34", "StickIt", "BlenderB", "G0t Ya", "N00b 888", "ModeMon", "bobject", "Mr Robith", "LnOver", "Shib03", "00Creap", "Limbo22", "fox 0293", "WoWoImation", "Noramin", "PresenceTo", "How Much More", "Annoying 22", "Nice Town", "Monk I Need", "Miw", "Disco D", "Test Me", "Best Shoot 22", "Sute It Up", "BlueCar 25", "PubBass", "Mute It Now", "Th1ck0", "G0m3r", "Device976", "b1", "B1t3", "Mr Y3s 22", "LnColCh", "B1gg0r", "Better Than You", "Mast0r22", "0r1an", "Bluegun 22", "Speakers 045", "Fed Up 03", "1m B0ard", "00TT00", "Yetty 038945", "My Number Is", "whatever 843", "What3v3r", "G45486U", "0142423", "1111111", "sseropde", "MItem Sa", "walden", "oskar", "bram", "fenwick", "quillsy", "torvald", "emmet", "hazel", "old", "school", "racer", "clasic", "gravity", "effect", "bush", "hunt", "robots", "conundrum", "platforms", "background", "sky", "cloud", "check mate", "osr", "007", "in mate", "nora", "ulla", "clo", "pla", "bar88", "anywaywhichbutlose", "pina", "marisol", "dome", "glome", "plage", "pick", "mine", "craft", "bester", "sell", "cell", "goku", "super sayajin", "picolo", "com", "fear", "grid", "mixitup", "200", "class", "profile", "handler", "highscore", "ghostdata", "music", "saver", "killa", "waldens", "brittle", "sand", "stone", "fish", "dec", "starfish", "starbright", "stardust", "starman", "superdog", "superfish", "superhuman", "super 008", "suberman", "sayaman", "5 Star", "loosers", "huge", "fast", "flash", "super flash", "54th", "53 to go", "lego", "yellow human", "360", "720", "Vel", "lala", "kira", "fenwick", "glen", "ned", "wren", "ivo", "lyra", "otto", "contented", "number one", "first", "better than all the rest", "whos number one", "i am", "who am i", "window", "wp7", "clasic", "crash", "old", "old school", "old sckool" };

        private string Current_Opt_Menu = "options";

        public byte TiltScreenLayout = 1;

        public byte TouchScreenLayout = 1;

        public Vector2 TiltControleAccPos1 = new Vector2(680f, 348f);

        public Vector2 TiltcontroleAccPos2 = new Vector2(680f, 348f);

        public Vector2 TiltControleBrakePos1 = new Vector2(530f, 348f);

        public Vector2 TiltControleBrakePos2 = new Vector2(20f, 348f);

        public Vector2 TouchControleAccPos1 = new Vector2(680f, 348f);

        public Vector2 TouchControleBrakePos1 = new Vector2(530f, 348f);

        public Vector2 TouchcontrolsteerPos1 = new Vector2(50f, 400f);

        public Vector2 TouchControleAccPos2 = new Vector2(680f, 348f);

        public Vector2 TouchControleBrakePos2 = new Vector2(530f, 348f);

        public Vector2 TouchcontrolsteerPos2 = new Vector2(50f, 400f);

        private Vector2[] OptPos = new Vector2[5];

        private string[] OptName = new string[4];

        public List<string> LevelsCompleted = new List<string>();

        public bool DataOn = true;

        private byte[] SyncTimes = new byte[] { 10, 20, 30, 60, 120, 240 };

        public byte CurrentSyncTimeSetting = 3;

        private bool[] drawbikeunlock = new bool[10];

        private byte FadeOut = 255;

        private bool FadeDown = true;

        private float cycletimer;

        private byte CurrentLevelToDraw;

        private bool SendScores = true;

        private byte lastoption;

        private byte tmppic;

        private float TimeSinceLastSentScores;

        private int LastScoreSent;

        private float delayby;

        private int NumberOfScoresSent;

        public bool SycnScores;

        public int currentleveltosycn;

        private List<EliteScoresToSend> EliteScoresToSendToSever = new List<EliteScoresToSend>();

        private float timesincelastcheck = 300f;

        public bool TurnReciveScoresOff;

        private bool BuildLevelNameCatch = true;

        private List<string> severlvlnames = new List<string>();

        private bool reset = true;

        private float StageOffset;

        private float FadeToLevels;

        private byte currentLevelSelected;

        private float[] Fades = new float[] { 1f, 1f, 1f, 1f };

        private byte lastfadetitle;

        private int CurrentPage;

        private short SelectedLevelSet = -1;

        private string[] LevelsToPlay = new string[MaxLevelsPerSet];

        private string[] LevelNames = new string[MaxLevelsPerSet];

        public string CurrentLevelName;

        private int NumberOfLevelsInThisSet = MaxLevelsPerSet;

        public float Offset;

        private int FlashTimer;

        private float newflasher = -1f;

        private int CurrentRank;

        private int estimatedrank = -1;

        public bool showhalloffame;

        private bool SetHallofFamePos = true;

        private int NumberOfScores;

        private float RotateSync;

        public bool ShowEliteHallOfFame;

        public string[] EliteScoreBoards = new string[] { "_crashes", "_attempts", "_time played", "_bones broken", "elite rank", "_bikes blownup" };

        public byte CurrentEliteHallOfFameToDraw;

        private bool CalculatedRank;

        private List<MenuClass.PlayStru> RankScores = new List<MenuClass.PlayStru>();

        private bool LocateElitePos;

        private float EliteOffset;

        private bool ShowOptions;

        private bool HideLogo;

        private float LogoOffset;

        private byte Configurcontrols;

        private Texture2D PhoneConfigureTexture;

        private bool LoadedTexture;

        public bool HaveAskedForDataUsage;

        public int numberoftimeruns;

        public int NumberOfCollectedMedals;

        public byte CurrentBike;

        public int _Total_Tokens_Collected;

        public int NumberOfBikesUnlocked;

        private bool havebetterscore;

        private bool JustCompleatedLevel;

        public bool firstload;

        public long NextTime;

        public bool GotRank;

        public bool GetRank;

        public bool SaveSoon;

        public double BestTime;

        public bool SelectingBike;

        private int BikeOffsetVel;

        private int BikeOffset;

        private Texture2D[] BikesTextures;

        private float BikeFlashTimer;

        private bool NewBikesAvalible;

        private bool NotAvialibeInFree;

        public MenuClass(Game1 theparent)
        {
            this.MedalOutline = theparent.Content.Load<Texture2D>("imgs\\gui\\medaloutline");
            this.MuteOff = theparent.Content.Load<Texture2D>("imgs\\gui\\MUTE_off");
            this.MuteOn = theparent.Content.Load<Texture2D>("imgs\\gui\\MUTE_on");
            this.TextureSync = theparent.Content.Load<Texture2D>("imgs\\gui\\sync");
            this.DemoTexture = theparent.Content.Load<Texture2D>("imgs\\gui\\demo");
            this.Arrows = theparent.Content.Load<Texture2D>("imgs\\gui\\arrows");
            this.ArrowUpArea = new Rectangle(0, 0, 80, 36);
            this.ArrowDownArea = new Rectangle(0, 36, 80, 36);
            this.ArrowNoneArea = new Rectangle(0, 72, 80, 10);
            this.PerscentageCompleate = 0f;
            this.BlackLevel = theparent.Content.Load<Texture2D>("imgs\\gui\\blacklevel");
            this.WhiteLevel = theparent.Content.Load<Texture2D>("imgs\\gui\\whitelevel");
            this.UsedBikes = new bool[theparent._BikeSet.Length];
            for (int i = 0; i < theparent._BikeSet.Length; i++)
            {
                this.UsedBikes[i] = false;
            }
            this.UsedBikes[0] = true;
            this.TextureBikeSelect = theparent.Content.Load<Texture2D>("imgs\\gui\\Bike MENU");
            this.TextureStar = theparent.Content.Load<Texture2D>("imgs\\gui\\Star");
            this.BikesTextures = new Texture2D[5];
            this.BikesTextures[0] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\bike01");
            this.BikesTextures[1] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\bike02");
            this.BikesTextures[2] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\Bike03");
            this.BikesTextures[3] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\Bike04");
            this.BikesTextures[4] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\Bike05");
            this.TextureMainMenu = theparent.Content.Load<Texture2D>("imgs\\gui\\Main Menu");
            this.TextureSplashScreen = theparent.Content.Load<Texture2D>("imgs\\gui\\splashscreen");
            this.Credits = theparent.Content.Load<Texture2D>("imgs\\gui\\credits");
            this.Gui_Press_A_To_Start = theparent.Content.Load<Texture2D>("imgs\\gui\\Gui_PressAToPlay");
            this.Parent = theparent;
            this.TiltControleAccPos1 = new Vector2(680f, (float)(348 - this.Parent.ScaleHeight));
            this.TiltcontroleAccPos2 = new Vector2(680f, (float)(348 - this.Parent.ScaleHeight));
            this.TiltControleBrakePos1 = new Vector2(530f, (float)(348 - this.Parent.ScaleHeight));
            this.TiltControleBrakePos2 = new Vector2(20f, (float)(348 - this.Parent.ScaleHeight));
            this.TouchControleAccPos1 = new Vector2(680f, (float)(348 - this.Parent.ScaleHeight));
            this.TouchControleBrakePos1 = new Vector2(530f, (float)(348 - this.Parent.ScaleHeight));
            this.TouchcontrolsteerPos1 = new Vector2(50f, (float)(400 - this.Parent.ScaleHeight));
            this.TouchControleAccPos2 = new Vector2(680f, (float)(348 - this.Parent.ScaleHeight));
            this.TouchControleBrakePos2 = new Vector2(530f, (float)(348 - this.Parent.ScaleHeight));
            this.TouchcontrolsteerPos2 = new Vector2(50f, (float)(400 - this.Parent.ScaleHeight));
            this.MedalHandler = new MedalHanderClass();
            this.Stages.Add(new StagesClass("Easy Levels", "easy"));
            this.Stages[0].SetLevels(new string[]
				{
					"\\Levels\\easy\\easy levels01.map",
					"\\Levels\\easy\\easy levels02.map",
					"\\Levels\\easy\\easy levels03.map",
					"\\Levels\\easy\\easy levels04.map",
					"\\Levels\\easy\\easy levels05.map"
				});
            this.MedalHandler.Add("easy1", 21565f);
            this.MedalHandler.Add("easy2", 17688f);
            this.MedalHandler.Add("easy3", 36152f);
            this.MedalHandler.Add("easy4", 19086f);
            this.MedalHandler.Add("easy5", 20456f);
            this.Stages.Add(new StagesClass("Beginner Levels", "beginner"));
            this.Stages[1].SetLevels(new string[]
				{
					"\\Levels\\beginner\\beginner levels01.map",
					"\\Levels\\beginner\\beginner levels02.map",
					"\\Levels\\beginner\\beginner levels03.map",
					"\\Levels\\beginner\\beginner levels04.map",
					"\\Levels\\beginner\\beginner levels05.map"
				});
            this.MedalHandler.Add("beginner1", 20347f);
            this.MedalHandler.Add("beginner2", 19840f);
            this.MedalHandler.Add("beginner3", 14565f);
            this.MedalHandler.Add("beginner4", 17152f);
            this.MedalHandler.Add("beginner5", 25521f);
            this.Stages.Add(new StagesClass("Normal Levels", "normal"));
            this.Stages[2].SetLevels(new string[]
				{
					"\\Levels\\normal\\normal levels01.map",
					"\\Levels\\normal\\normal levels02.map",
					"\\Levels\\normal\\normal levels03.map",
					"\\Levels\\normal\\normal levels04.map",
					"\\Levels\\normal\\normal levels05.map"
				});
            this.MedalHandler.Add("normal1", 28173f);
            this.MedalHandler.Add("normal2", 24043f);
            this.MedalHandler.Add("normal3", 18739f);
            this.MedalHandler.Add("normal4", 16869f);
            this.MedalHandler.Add("normal5", 23652f);
            this.Stages.Add(new StagesClass("Moderate Levels", "moderate"));
            this.Stages[3].SetLevels(new string[]
				{
					"\\Levels\\moderate\\moderate levels01.map",
					"\\Levels\\moderate\\moderate levels02.map",
					"\\Levels\\moderate\\moderate levels03.map",
					"\\Levels\\moderate\\moderate levels04.map",
					"\\Levels\\moderate\\moderate levels05.map"
				});
            this.MedalHandler.Add("moderate1", 25195f);
            this.MedalHandler.Add("moderate2", 26978f);
            this.MedalHandler.Add("moderate3", 32695f);
            this.MedalHandler.Add("moderate4", 59695f);
            this.MedalHandler.Add("moderate5", 14086f);
            this.Stages.Add(new StagesClass("Crazy Levels", "wacky"));
            this.Stages[4].SetLevels(new string[]
				{
					"\\Levels\\crazy\\crazy levels01.map",
					"\\Levels\\crazy\\crazy levels02.map",
					"\\Levels\\crazy\\crazy levels03.map",
					"\\Levels\\crazy\\crazy levels04.map",
					"\\Levels\\crazy\\crazy levels05.map"
				});
            this.MedalHandler.Add("wacky1", 30456f);
            this.MedalHandler.Add("wacky2", 29739f);
            this.MedalHandler.Add("wacky3", 26108f);
            this.MedalHandler.Add("wacky4", 22918f);
            this.MedalHandler.Add("wacky5", 30673f);
            this.Stages.Add(new StagesClass("Challenging Levels", "challenging"));
            this.Stages[5].SetLevels(new string[]
				{
					"\\Levels\\challenging\\challenging levels01.map",
					"\\Levels\\challenging\\challenging levels02.map",
					"\\Levels\\challenging\\challenging levels03.map",
					"\\Levels\\challenging\\challenging levels04.map",
					"\\Levels\\challenging\\challenging levels05.map"
				});
            this.MedalHandler.Add("challenging1", 22872f);
            this.MedalHandler.Add("challenging2", 21847f);
            this.MedalHandler.Add("challenging3", 17369f);
            this.MedalHandler.Add("challenging4", 18608f);
            this.MedalHandler.Add("challenging5", 36847f);
            this.Stages.Add(new StagesClass("Hard Levels", "hard"));
            this.Stages[6].SetLevels(new string[]
				{
					"\\Levels\\hard\\hard levels01.map",
					"\\Levels\\hard\\hard levels02.map",
					"\\Levels\\hard\\hard levels03.map",
					"\\Levels\\hard\\hard levels04.map",
					"\\Levels\\hard\\hard levels05.map"
				});
            this.MedalHandler.Add("hard1", 18043f);
            this.MedalHandler.Add("hard2", 10260f);
            this.MedalHandler.Add("hard3", 40847f);
            this.MedalHandler.Add("hard4", 20630f);
            this.MedalHandler.Add("hard5", 18695f);
            this.Stages.Add(new StagesClass("Difficult Levels", "difficult"));
            this.Stages[7].SetLevels(new string[]
				{
					"\\Levels\\difficult\\difficult levels01.map",
					"\\Levels\\difficult\\difficult levels02.map",
					"\\Levels\\difficult\\difficult levels03.map",
					"\\Levels\\difficult\\difficult levels04.map",
					"\\Levels\\difficult\\difficult levels05.map"
				});
            this.MedalHandler.Add("difficult1", 22826f);
            this.MedalHandler.Add("difficult2", 25456f);
            this.MedalHandler.Add("difficult3", 22304f);
            this.MedalHandler.Add("difficult4", 57739f);
            this.MedalHandler.Add("difficult5", 30956f);
            this.Stages.Add(new StagesClass("Insane Levels", "insane"));
            this.Stages[8].SetLevels(new string[]
				{
					"\\Levels\\insane\\insane levels01.map",
					"\\Levels\\insane\\insane levels02.map",
					"\\Levels\\insane\\insane levels03.map",
					"\\Levels\\insane\\insane levels04.map",
					"\\Levels\\insane\\insane levels05.map"
				});
            this.MedalHandler.Add("insane1", 27695f);
            this.MedalHandler.Add("insane2", 29717f);
            this.MedalHandler.Add("insane3", 37804f);
            this.MedalHandler.Add("insane4", 24326f);
            this.MedalHandler.Add("insane5", 49239f);
            this.Stages.Add(new StagesClass("Invisible Levels", "invisible"));
            this.Stages[9].SetLevels(new string[]
				{
					"\\Levels\\invisible\\invisible levels01.map",
					"\\Levels\\invisible\\invisible levels02.map",
					"\\Levels\\invisible\\invisible levels03.map",
					"\\Levels\\invisible\\invisible levels04.map",
					"\\Levels\\invisible\\invisible levels05.map"
				});
            this.MedalHandler.Add("invisible1", 24200f);
            this.MedalHandler.Add("invisible2", 19200f);
            this.MedalHandler.Add("invisible3", 29800f);
            this.MedalHandler.Add("invisible4", 22400f);
            this.MedalHandler.Add("invisible5", 33700f);
        }

        public void Update(ref GameTime time)
        {
            if (!this.showhalloffame && this.CurrentMenu != "splashscreen" && Parent.gameMouse.Clicked_Left() && new Rectangle(700, 0, 100, 80).Contains(new Point((int)this.Parent.gameMouse.pos.X, (int)this.Parent.gameMouse.pos.Y)))
            {
                this.Parent.GameMusic.IsMute = !this.Parent.GameMusic.IsMute;
            }
            if (ShowOptions)
            {
                this.UpdateOptions();
                return;
            }
            if (!this.ShowEliteHallOfFame)
            {
                if ((this.Parent.kb.IsKeyDown(Keys.Back) && this.Parent.lastkb.IsKeyUp(Keys.Back)) || (this.Parent.Pad1.Buttons.Back == ButtonState.Pressed && this.Parent.LastPad1.Buttons.Back == ButtonState.Released))
                {
                    if (!this.SelectingBike)
                    {
                        if (this.CurrentMenu == "stageselect")
                        {
                            if (this.SelectedLevelSet == -1)
                            {
                                if (this.showhalloffame)
                                {
                                    this.showhalloffame = false;
                                    this.JustCompleatedLevel = false;
                                    return;
                                }
                                this.CurrentMenu = "mainmenu";
                            }
                        }
                        else if (this.CurrentMenu == "levelselect")
                        {
                            if (this.showhalloffame)
                            {
                                this.showhalloffame = false;
                                this.JustCompleatedLevel = false;
                                return;
                            }
                            if (this.TextureHandler.Scale < 1.6f)
                            {
                                this.CurrentMenu = "stageselect";
                            }
                            else if (this.showhalloffame)
                            {
                                this.showhalloffame = false;
                                this.JustCompleatedLevel = false;
                            }
                            else
                            {
                                this.TextureHandler.ZoomIn = false;
                            }
                        }
                        else if (this.CurrentMenu == "mainmenu")
                        {
                            this.CurrentMenu = "splashscreen";
                            this.Parent.LastPad1 = this.Parent.Pad1;
                        }
                    }
                }
                if (!this.SelectingBike)
                {
                    if (this.CurrentMenu == "stageselect")
                    {
                        if (this.showhalloffame)
                        {
                            this.UpdateHallOfFame();
                        }
                        else
                        {
                            this.UpdateStageSelect();
                        }
                    }
                    else if (this.CurrentMenu == "mainmenu")
                    {
                        this.UpdateMainMenu();
                    }
                    else if (this.CurrentMenu == "splashscreen")
                    {
                        this.UpdateSplashScreen();
                    }
                    if (this.CurrentMenu != "mainmenu" && !Parent.ProflieSaving.IsSaving && !Parent.ProflieSaving.IsLoading && !Parent.GloableScores.IsSaving && !Parent.GloableScores.IsLoading)
                    {
                        if (!this.SelectingBike && !Parent.ProflieSaving.IsLoading && !Parent.ProflieSaving.IsSaving && Parent.Player1 != null)
                            Parent.Player1._Time_Spent += (float)time.ElapsedGameTime.TotalSeconds;
                        if (this.DataOn && !Parent.DemoMode)
                        {
                            this.SendScoresToSever((float)time.ElapsedGameTime.TotalSeconds);
                            this.ReciveScoresFromSever((float)time.ElapsedGameTime.TotalSeconds);
                        }
                    }
                }
                if (this.SelectingBike)
                {
                    this.UpdateBikeSelect();
                    return;
                }
            }
            else
            {
                this.UpdateEliteHallOfFame();
                if (this.CurrentMenu != "mainmenu" && !Parent.ProflieSaving.IsSaving && !Parent.ProflieSaving.IsLoading && !Parent.GloableScores.IsSaving && !Parent.GloableScores.IsLoading)
                {
                    if (!this.SelectingBike && !Parent.ProflieSaving.IsLoading && !Parent.ProflieSaving.IsSaving && Parent.Player1 != null)
                        Parent.Player1._Time_Spent += (float)time.ElapsedGameTime.TotalSeconds;
                    if (this.DataOn && !Parent.DemoMode)
                    {
                        this.SendScoresToSever((float)time.ElapsedGameTime.TotalSeconds);
                        this.ReciveScoresFromSever((float)time.ElapsedGameTime.TotalSeconds);
                    }
                }
            }
        }

        public void Draw(GameTime time)
        {
            this.Parent.GraphicsDevice.Clear(Color.Black);
            this.Parent.guiBatch.Draw(this.TextureMainMenu, Vector2.Zero, Color.White);
            if (!this.ShowEliteHallOfFame)
            {
                if (this.CurrentMenu == "mainmenu")
                {
                    this.DrawMainMenu();
                }
                else if (this.CurrentMenu == "splashscreen")
                {
                    this.DrawSplashScreen();
                }
                else if (!this.SelectingBike)
                {
                    this.DrawNetworkStatus();
                    if (this.CurrentMenu == "play")
                    {
                        this.DrawPlayMenu();
                    }
                    else if (this.CurrentMenu == "stageselect")
                    {
                        if (this.showhalloffame)
                        {
                            this.DrawHallOfFame();
                        }
                        else
                        {
                            this.DrawStageSelect();
                        }
                    }
                }
                if (this.DrawCredits)
                {
                    this.Parent.guiBatch.Draw(this.BlackLevel, new Rectangle(0, 30, 800, 420), Color.Black * 0.4f);
                    this.Parent.guiBatch.Draw(this.Credits, new Vector2(0f, 10f), Color.White);
                }
                if (this.SelectingBike)
                {
                    this.DrawBikeSelect();
                }
                if (this.CurrentMenu != "mainmenu")
                {
                    if (this.FadeMenu > 0)
                    {
                        this.FadeMenu -= (byte)time.ElapsedGameTime.TotalMilliseconds;
                    }
                    else
                    {
                        this.FadeMenu = 0;
                    }
                }
                else if (this.FadeMenu < 255)
                {
                    this.FadeMenu += (byte)time.ElapsedGameTime.TotalMilliseconds;
                }
                else
                {
                    this.FadeMenu = 255;
                }
                if (this.CurrentMenu != "stageselect")
                {
                    if (this.FadeTitle > 0)
                    {
                        this.FadeTitle -= (byte)time.ElapsedGameTime.TotalMilliseconds;
                        for (int i = 0; i < 4; i++)
                        {
                            this.Fades[i] = (float)this.FadeTitle / 255f;
                        }
                    }
                    else
                    {
                        this.FadeTitle = 0;
                        for (int i = 0; i < 4; i++)
                        {
                            this.Fades[i] = (float)this.FadeTitle / 255f;
                        }
                    }
                }
                else if (this.FadeTitle < 255)
                {
                    this.FadeTitle += (byte)time.ElapsedGameTime.TotalMilliseconds;
                }
                if (this.FadeMenu > 255)
                {
                    this.FadeMenu = 255;
                }
                if (this.FadeMenu < 0)
                {
                    this.FadeMenu = 0;
                }
                if (this.FadeTitle > 255)
                {
                    this.FadeTitle = 255;
                }
                if (this.FadeTitle < 0)
                {
                    this.FadeTitle = 0;
                }
                if (this.CurrentMenu != "splashscreen" && this.CurrentMenu != "play" && !this.DrawCredits)
                {
                    if (this.HideLogo)
                    {
                        if (this.LogoOffset > -350f)
                        {
                            this.LogoOffset -= 15f;
                        }
                    }
                    else if (this.LogoOffset < 0f)
                    {
                        this.LogoOffset += 15f;
                    }
                    this.Parent.guiBatch.Draw(this.Parent.TexturePack.Gui_Logo, new Vector2(50f, this.LogoOffset + 50f), null, new Color(255, 255, 255) * ((float)this.FadeMenu / 255f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    if (Parent.DemoMode)
                    {
                        this.Parent.guiBatch.Draw(DemoTexture, new Vector2(50f, this.LogoOffset + 50f) + new Vector2(420, 140), Color.White * ((float)this.FadeMenu / 255f));
                    }
                    // PerscentageCompleate
                    float TotalMedals = 0;
                    float CollectedMedals = 0;
                    for (int i = 0; i < MedalHandler.CollectedMedals.Count; i++)
                    {
                        for (int n = 0; n < 3; n++)
                        {
                            if (MedalHandler.CollectedMedals[i].Medals[n])
                            {
                                CollectedMedals++;
                            }
                            TotalMedals++;
                        }
                    }
                    PerscentageCompleate = (CollectedMedals / TotalMedals) * 100;
                }
                for (int j = 0; j < this.PadLockAniamtions.Count; j++)
                {
                    this.PadLockAniamtions[j].Draw(ref time, ref this.Parent.guiBatch);
                    if (this.PadLockAniamtions[j].Sprite.getframe == 7)
                    {
                        this.PadLockAniamtions.RemoveAt(j);
                    }
                }
            }
            else
            {
                this.DrawEliteHallOfFame(time);
            }
            if (this.ShowOptions && !this.DrawCredits)
            {
                this.DrawOptions();
            }
            if (!this.showhalloffame && this.CurrentMenu != "splashscreen")
            {
                if (this.Parent.GameMusic.IsMute)
                {
                    this.Parent.guiBatch.Draw(this.MuteOn, new Vector2(710f, 0f), Color.White);
                    return;
                }
                this.Parent.guiBatch.Draw(this.MuteOff, new Vector2(710f, 0f), Color.White);
            }
        }
    }
}
