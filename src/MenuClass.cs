/*
 * Runs the game's front-end menus: the constructor loads the menu textures from the parent game's
 * content manager, builds ten stages of five level files each, and registers a float value with
 * MedalHandler for every level key. Update is called once per frame. It routes input to a
 * per-screen update method, chosen by the CurrentMenu string and by the ShowOptions,
 * ShowEliteHallOfFame, SelectingBike and showhalloffame flags. Outside the main menu, and only
 * while no profile or global score save or load is running, it also adds play time and runs the
 * score send and receive steps. Draw follows the same routing to pick the screen. It also steps
 * the FadeMenu and FadeTitle counters by elapsed milliseconds, recomputes the completion
 * percentage from collected medals, plays padlock animations and draws the mute icon on top.
 * Parent must be fully set up before construction, and TextureHandler must be assigned before Back
 * is pressed on the level select screen.
 */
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
        /// <summary>
        /// Sizes LevelsToPlay and LevelNames and is the starting value of NumberOfLevelsInThisSet;
        /// every stage built in the constructor gets exactly this many level paths.
        /// </summary>
        private const int MaxLevelsPerSet = 5;

        /// <summary>
        /// Each entry is drawn once per Draw call and removed as soon as its sprite reaches frame
        /// 7.
        /// </summary>
        public List<PadLockAnitamionStru> PadLockAniamtions = new List<PadLockAnitamionStru>();

        public Texture2D TextureSplashScreen;

        /// <summary>
        /// Screen selector compared as a plain string; the values tested here are "splashscreen",
        /// "mainmenu", "stageselect", "levelselect" and "play", and the menu starts on the splash
        /// screen.
        /// </summary>
        public string CurrentMenu = "splashscreen";

        public byte AskForReview = 10;

        private Texture2D Arrows;

        private const byte WaitBetweenSendScores = 30;

        /// <summary>
        /// Logo alpha kept in 0..255; it starts fully visible, Draw lowers it on every screen
        /// except the main menu and raises it back there.
        /// </summary>
        private int FadeMenu = 255;

        public TokenClassHand TokenHandler = new TokenClassHand();

        public MedalHanderClass MedalHandler = new MedalHanderClass();

        public TokenReqHander TokensRequried = new TokenReqHander();

        public List<StagesClass> Stages = new List<StagesClass>();

        /// <summary>
        /// The three source rectangles split the Arrows sheet into 80-pixel-wide bands: up at rows
        /// 0 to 36, down at 36 to 72 and a blank strip at 72 to 82.
        /// </summary>
        private Rectangle ArrowUpArea;

        private Rectangle ArrowDownArea;

        private Rectangle ArrowNoneArea;

        /// <summary>
        /// Recomputed by Draw whenever the logo is drawn, as collected medals over total medal
        /// slots times 100.
        /// </summary>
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

        /// <summary>
        /// One flag per entry in Parent._BikeSet; after construction only index 0 is true.
        /// </summary>
        public bool[] UsedBikes;

        public Texture2D MuteOn;

        public Texture2D MuteOff;

        public Texture2D MedalOutline;

        private Texture2D DemoTexture;

        private bool FadeMenuTitleOut;

        /// <summary>
        /// Title alpha in 0..255; it rises while on the stage select screen and falls elsewhere,
        /// and only the falling branch copies it into Fades.
        /// </summary>
        private int FadeTitle;

        private bool DrawCredits;

        public string CurrentLevelSet = "";

        public string CurrentLevel = "";

        private bool loadlevel = true;

        private string[] Names = new string[] { "Rider1912", "zin", "ag3nt sm1th", "M3De", "Gol", "Robin02", "Myster9874", "Cleaver Clogs 1", "Markshire", "BBQ", "PowerOfLove", "Explorer", "YoYo34", "StickIt", "BlenderB", "G0t Ya", "N00b 888", "ModeMon", "bobject", "Mr Robith", "LnOver", "Shib03", "00Creap", "Limbo22", "fox 0293", "WoWoImation", "Noramin", "PresenceTo", "How Much More", "Annoying 22", "Nice Town", "Monk I Need", "Miw", "Disco D", "Test Me", "Best Shoot 22", "Sute It Up", "BlueCar 25", "PubBass", "Mute It Now", "Th1ck0", "G0m3r", "Device976", "b1", "B1t3", "Mr Y3s 22", "LnColCh", "B1gg0r", "Better Than You", "Mast0r22", "0r1an", "Bluegun 22", "Speakers 045", "Fed Up 03", "1m B0ard", "00TT00", "Yetty 038945", "My Number Is", "whatever 843", "What3v3r", "G45486U", "0142423", "1111111", "sseropde", "MItem Sa", "walden", "oskar", "bram", "fenwick", "quillsy", "torvald", "emmet", "hazel", "old", "school", "racer", "clasic", "gravity", "effect", "bush", "hunt", "robots", "conundrum", "platforms", "background", "sky", "cloud", "check mate", "osr", "007", "in mate", "nora", "ulla", "clo", "pla", "bar88", "anywaywhichbutlose", "pina", "marisol", "dome", "glome", "plage", "pick", "mine", "craft", "bester", "sell", "cell", "goku", "super sayajin", "picolo", "com", "fear", "grid", "mixitup", "200", "class", "profile", "handler", "highscore", "ghostdata", "music", "saver", "killa", "waldens", "brittle", "sand", "stone", "fish", "dec", "starfish", "starbright", "stardust", "starman", "superdog", "superfish", "superhuman", "super 008", "suberman", "sayaman", "5 Star", "loosers", "huge", "fast", "flash", "super flash", "54th", "53 to go", "lego", "yellow human", "360", "720", "Vel", "lala", "kira", "fenwick", "glen", "ned", "wren", "ivo", "lyra", "otto", "contented", "number one", "first", "better than all the rest", "whos number one", "i am", "who am i", "window", "wp7", "clasic", "crash", "old", "old school", "old sckool" };

        private string Current_Opt_Menu = "options";

        public byte TiltScreenLayout = 1;

        public byte TouchScreenLayout = 1;

        /// <summary>
        /// These defaults are replaced in the constructor by the same X values with Y shifted up by
        /// Parent.ScaleHeight.
        /// </summary>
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

        /// <summary>
        /// Lookup table indexed by CurrentSyncTimeSetting; the default index 3 selects the entry
        /// 60.
        /// </summary>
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

        /// <summary>
        /// Four alpha factors in 0..1, written together from FadeTitle / 255 while the title fades
        /// out.
        /// </summary>
        private float[] Fades = new float[] { 1f, 1f, 1f, 1f };

        private byte lastfadetitle;

        private int CurrentPage;

        /// <summary>
        /// -1 means no level set is chosen; Back only leaves the stage select screen while it holds
        /// that value.
        /// </summary>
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

        private List<PlayStru> RankScores = new List<PlayStru>();

        private bool LocateElitePos;

        private float EliteOffset;

        private bool ShowOptions;

        private bool HideLogo;

        /// <summary>
        /// 0 when the logo is fully in place; Draw slides it toward -350 in 15-pixel steps while
        /// HideLogo is set.
        /// </summary>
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

        /// <summary>
        /// Needs theparent.Content ready, theparent._BikeSet holding at least one entry (index 0 is
        /// written) and theparent.ScaleHeight set, because all three are read during construction.
        /// </summary>
        public MenuClass(Game1 theparent)
        {
            MedalOutline = theparent.Content.Load<Texture2D>("imgs\\gui\\medaloutline");
            MuteOff = theparent.Content.Load<Texture2D>("imgs\\gui\\MUTE_off");
            MuteOn = theparent.Content.Load<Texture2D>("imgs\\gui\\MUTE_on");
            TextureSync = theparent.Content.Load<Texture2D>("imgs\\gui\\sync");
            DemoTexture = theparent.Content.Load<Texture2D>("imgs\\gui\\demo");
            Arrows = theparent.Content.Load<Texture2D>("imgs\\gui\\arrows");
            ArrowUpArea = new Rectangle(0, 0, 80, 36);
            ArrowDownArea = new Rectangle(0, 36, 80, 36);
            ArrowNoneArea = new Rectangle(0, 72, 80, 10);
            PerscentageCompleate = 0f;
            BlackLevel = theparent.Content.Load<Texture2D>("imgs\\gui\\blacklevel");
            WhiteLevel = theparent.Content.Load<Texture2D>("imgs\\gui\\whitelevel");
            // UsedBikes always matches the bike set length; every flag is cleared and then only
            // the first bike is marked used.
            UsedBikes = new bool[theparent._BikeSet.Length];
            for (int i = 0; i < theparent._BikeSet.Length; i++)
            {
                UsedBikes[i] = false;
            }
            UsedBikes[0] = true;
            TextureBikeSelect = theparent.Content.Load<Texture2D>("imgs\\gui\\Bike MENU");
            TextureStar = theparent.Content.Load<Texture2D>("imgs\\gui\\Star");
            // A fixed set of five menu bike images, loaded independently of the length of
            // _BikeSet.
            BikesTextures = new Texture2D[5];
            BikesTextures[0] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\bike01");
            BikesTextures[1] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\bike02");
            BikesTextures[2] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\Bike03");
            BikesTextures[3] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\Bike04");
            BikesTextures[4] = theparent.Content.Load<Texture2D>("imgs\\Bikes\\Gui\\Bike05");
            TextureMainMenu = theparent.Content.Load<Texture2D>("imgs\\gui\\Main Menu");
            TextureSplashScreen = theparent.Content.Load<Texture2D>("imgs\\gui\\splashscreen");
            Credits = theparent.Content.Load<Texture2D>("imgs\\gui\\credits");
            Gui_Press_A_To_Start = theparent.Content.Load<Texture2D>("imgs\\gui\\Gui_PressAToPlay");
            // Parent must be assigned before the next lines, which read Parent.ScaleHeight; the
            // texture loads above go through theparent directly, so their order does not matter.
            Parent = theparent;
            // Every control position is shifted up by ScaleHeight; for example a ScaleHeight of 20
            // turns the accelerate default (680, 348) into (680, 328) and the steer default (50,
            // 400) into (50, 380).
            TiltControleAccPos1 = new Vector2(680f, 348 - Parent.ScaleHeight);
            TiltcontroleAccPos2 = new Vector2(680f, 348 - Parent.ScaleHeight);
            TiltControleBrakePos1 = new Vector2(530f, 348 - Parent.ScaleHeight);
            TiltControleBrakePos2 = new Vector2(20f, 348 - Parent.ScaleHeight);
            TouchControleAccPos1 = new Vector2(680f, 348 - Parent.ScaleHeight);
            TouchControleBrakePos1 = new Vector2(530f, 348 - Parent.ScaleHeight);
            TouchcontrolsteerPos1 = new Vector2(50f, 400 - Parent.ScaleHeight);
            TouchControleAccPos2 = new Vector2(680f, 348 - Parent.ScaleHeight);
            TouchControleBrakePos2 = new Vector2(530f, 348 - Parent.ScaleHeight);
            TouchcontrolsteerPos2 = new Vector2(50f, 400 - Parent.ScaleHeight);
            // Replaces the instance created by the field initializer, so every Add below goes into
            // this new handler.
            MedalHandler = new MedalHanderClass();
            // Stages are added in order and then addressed by index straight after, so each
            // SetLevels call relies on the stage count at that point; inserting a stage elsewhere
            // would assign levels to the wrong one.
            Stages.Add(new StagesClass("Easy Levels", "easy"));
            Stages[0].SetLevels(new string[]
				{
					"\\Levels\\easy\\easy levels01.map",
					"\\Levels\\easy\\easy levels02.map",
					"\\Levels\\easy\\easy levels03.map",
					"\\Levels\\easy\\easy levels04.map",
					"\\Levels\\easy\\easy levels05.map"
				});
            // Medal keys are the stage's second constructor argument followed by 1 to 5, matching
            // the order of the five paths above; here "easy1" pairs with "easy levels01.map".
            MedalHandler.Add("easy1", 21565f);
            MedalHandler.Add("easy2", 17688f);
            MedalHandler.Add("easy3", 36152f);
            MedalHandler.Add("easy4", 19086f);
            MedalHandler.Add("easy5", 20456f);
            Stages.Add(new StagesClass("Beginner Levels", "beginner"));
            Stages[1].SetLevels(new string[]
				{
					"\\Levels\\beginner\\beginner levels01.map",
					"\\Levels\\beginner\\beginner levels02.map",
					"\\Levels\\beginner\\beginner levels03.map",
					"\\Levels\\beginner\\beginner levels04.map",
					"\\Levels\\beginner\\beginner levels05.map"
				});
            MedalHandler.Add("beginner1", 20347f);
            MedalHandler.Add("beginner2", 19840f);
            MedalHandler.Add("beginner3", 14565f);
            MedalHandler.Add("beginner4", 17152f);
            MedalHandler.Add("beginner5", 25521f);
            Stages.Add(new StagesClass("Normal Levels", "normal"));
            Stages[2].SetLevels(new string[]
				{
					"\\Levels\\normal\\normal levels01.map",
					"\\Levels\\normal\\normal levels02.map",
					"\\Levels\\normal\\normal levels03.map",
					"\\Levels\\normal\\normal levels04.map",
					"\\Levels\\normal\\normal levels05.map"
				});
            MedalHandler.Add("normal1", 28173f);
            MedalHandler.Add("normal2", 24043f);
            MedalHandler.Add("normal3", 18739f);
            MedalHandler.Add("normal4", 16869f);
            MedalHandler.Add("normal5", 23652f);
            Stages.Add(new StagesClass("Moderate Levels", "moderate"));
            Stages[3].SetLevels(new string[]
				{
					"\\Levels\\moderate\\moderate levels01.map",
					"\\Levels\\moderate\\moderate levels02.map",
					"\\Levels\\moderate\\moderate levels03.map",
					"\\Levels\\moderate\\moderate levels04.map",
					"\\Levels\\moderate\\moderate levels05.map"
				});
            MedalHandler.Add("moderate1", 25195f);
            MedalHandler.Add("moderate2", 26978f);
            MedalHandler.Add("moderate3", 32695f);
            MedalHandler.Add("moderate4", 59695f);
            MedalHandler.Add("moderate5", 14086f);
            // This stage's key and medal keys use "wacky", while its level files sit under the
            // crazy folder, so the two spellings must be kept as they are.
            Stages.Add(new StagesClass("Crazy Levels", "wacky"));
            Stages[4].SetLevels(new string[]
				{
					"\\Levels\\crazy\\crazy levels01.map",
					"\\Levels\\crazy\\crazy levels02.map",
					"\\Levels\\crazy\\crazy levels03.map",
					"\\Levels\\crazy\\crazy levels04.map",
					"\\Levels\\crazy\\crazy levels05.map"
				});
            MedalHandler.Add("wacky1", 30456f);
            MedalHandler.Add("wacky2", 29739f);
            MedalHandler.Add("wacky3", 26108f);
            MedalHandler.Add("wacky4", 22918f);
            MedalHandler.Add("wacky5", 30673f);
            Stages.Add(new StagesClass("Challenging Levels", "challenging"));
            Stages[5].SetLevels(new string[]
				{
					"\\Levels\\challenging\\challenging levels01.map",
					"\\Levels\\challenging\\challenging levels02.map",
					"\\Levels\\challenging\\challenging levels03.map",
					"\\Levels\\challenging\\challenging levels04.map",
					"\\Levels\\challenging\\challenging levels05.map"
				});
            MedalHandler.Add("challenging1", 22872f);
            MedalHandler.Add("challenging2", 21847f);
            MedalHandler.Add("challenging3", 17369f);
            MedalHandler.Add("challenging4", 18608f);
            MedalHandler.Add("challenging5", 36847f);
            Stages.Add(new StagesClass("Hard Levels", "hard"));
            Stages[6].SetLevels(new string[]
				{
					"\\Levels\\hard\\hard levels01.map",
					"\\Levels\\hard\\hard levels02.map",
					"\\Levels\\hard\\hard levels03.map",
					"\\Levels\\hard\\hard levels04.map",
					"\\Levels\\hard\\hard levels05.map"
				});
            MedalHandler.Add("hard1", 18043f);
            MedalHandler.Add("hard2", 10260f);
            MedalHandler.Add("hard3", 40847f);
            MedalHandler.Add("hard4", 20630f);
            MedalHandler.Add("hard5", 18695f);
            Stages.Add(new StagesClass("Difficult Levels", "difficult"));
            Stages[7].SetLevels(new string[]
				{
					"\\Levels\\difficult\\difficult levels01.map",
					"\\Levels\\difficult\\difficult levels02.map",
					"\\Levels\\difficult\\difficult levels03.map",
					"\\Levels\\difficult\\difficult levels04.map",
					"\\Levels\\difficult\\difficult levels05.map"
				});
            MedalHandler.Add("difficult1", 22826f);
            MedalHandler.Add("difficult2", 25456f);
            MedalHandler.Add("difficult3", 22304f);
            MedalHandler.Add("difficult4", 57739f);
            MedalHandler.Add("difficult5", 30956f);
            Stages.Add(new StagesClass("Insane Levels", "insane"));
            Stages[8].SetLevels(new string[]
				{
					"\\Levels\\insane\\insane levels01.map",
					"\\Levels\\insane\\insane levels02.map",
					"\\Levels\\insane\\insane levels03.map",
					"\\Levels\\insane\\insane levels04.map",
					"\\Levels\\insane\\insane levels05.map"
				});
            MedalHandler.Add("insane1", 27695f);
            MedalHandler.Add("insane2", 29717f);
            MedalHandler.Add("insane3", 37804f);
            MedalHandler.Add("insane4", 24326f);
            MedalHandler.Add("insane5", 49239f);
            Stages.Add(new StagesClass("Invisible Levels", "invisible"));
            Stages[9].SetLevels(new string[]
				{
					"\\Levels\\invisible\\invisible levels01.map",
					"\\Levels\\invisible\\invisible levels02.map",
					"\\Levels\\invisible\\invisible levels03.map",
					"\\Levels\\invisible\\invisible levels04.map",
					"\\Levels\\invisible\\invisible levels05.map"
				});
            MedalHandler.Add("invisible1", 24200f);
            MedalHandler.Add("invisible2", 19200f);
            MedalHandler.Add("invisible3", 29800f);
            MedalHandler.Add("invisible4", 22400f);
            MedalHandler.Add("invisible5", 33700f);
        }

        /// <summary>
        /// Order matters each frame: mute toggle first, then the options screen takes over, then
        /// Back handling, then the screen update, then time and score syncing, with bike selection
        /// handled last.
        /// </summary>
        public void Update(ref GameTime time)
        {
            // Hit box (700, 0, 100x80) covers the mute icon drawn at (710, 0); it is skipped on
            // the splash screen and while the hall of fame shows, and runs before the options
            // check so mute works inside options too.
            if (!showhalloffame && CurrentMenu != "splashscreen" && Parent.gameMouse.Clicked_Left() && new Rectangle(700, 0, 100, 80).Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y)))
            {
                Parent.GameMusic.IsMute = !Parent.GameMusic.IsMute;
            }
            // Options act as a modal screen: returning here skips Back handling, screen updates,
            // play time and score syncing for the frame.
            if (ShowOptions)
            {
                UpdateOptions();
                return;
            }
            if (!ShowEliteHallOfFame)
            {
                // Edge-triggered: it fires only when Back is down now and was up on the previous
                // frame, on either keyboard or gamepad, so holding the button does not repeat the
                // action.
                if ((Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back)) || (Parent.Pad1.Buttons.Back == ButtonState.Pressed && Parent.LastPad1.Buttons.Back == ButtonState.Released))
                {
                    if (!SelectingBike)
                    {
                        if (CurrentMenu == "stageselect")
                        {
                            // With a level set selected, Back does nothing in this branch.
                            if (SelectedLevelSet == -1)
                            {
                                // Closing the hall of fame consumes the press; the return stops
                                // the same press from also switching to the main menu and skips
                                // the rest of this frame's Update.
                                if (showhalloffame)
                                {
                                    showhalloffame = false;
                                    JustCompleatedLevel = false;
                                    return;
                                }
                                CurrentMenu = "mainmenu";
                            }
                        }
                        else if (CurrentMenu == "levelselect")
                        {
                            if (showhalloffame)
                            {
                                showhalloffame = false;
                                JustCompleatedLevel = false;
                                return;
                            }
                            // Zoom threshold: for example a Scale of 1.0 goes back to stage
                            // select, while a Scale of 2.0 keeps the screen and clears ZoomIn
                            // instead; TextureHandler must be non-null here.
                            if (TextureHandler.Scale < 1.6f)
                            {
                                CurrentMenu = "stageselect";
                            }
                            else if (showhalloffame)
                            {
                                showhalloffame = false;
                                JustCompleatedLevel = false;
                            }
                            else
                            {
                                TextureHandler.ZoomIn = false;
                            }
                        }
                        else if (CurrentMenu == "mainmenu")
                        {
                            // The dispatch below runs UpdateSplashScreen in this same frame;
                            // copying Pad1 into LastPad1 removes the pad edge, so any
                            // Pad1-versus-LastPad1 test there sees no fresh press from this Back.
                            CurrentMenu = "splashscreen";
                            Parent.LastPad1 = Parent.Pad1;
                        }
                    }
                }
                // Only stage select, main menu and splash screen are dispatched here; other
                // CurrentMenu values get no screen update from this method.
                if (!SelectingBike)
                {
                    if (CurrentMenu == "stageselect")
                    {
                        if (showhalloffame)
                        {
                            UpdateHallOfFame();
                        }
                        else
                        {
                            UpdateStageSelect();
                        }
                    }
                    else if (CurrentMenu == "mainmenu")
                    {
                        UpdateMainMenu();
                    }
                    else if (CurrentMenu == "splashscreen")
                    {
                        UpdateSplashScreen();
                    }
                    // Play time and score syncing pause on the main menu and while the profile or
                    // global scores are being saved or loaded.
                    if (CurrentMenu != "mainmenu" && !Parent.ProflieSaving.IsSaving && !Parent.ProflieSaving.IsLoading && !Parent.GloableScores.IsSaving && !Parent.GloableScores.IsLoading)
                    {
                        // Time is added as fractional seconds of game time; a missing Player1
                        // skips the count without stopping the score sync below.
                        if (!SelectingBike && !Parent.ProflieSaving.IsLoading && !Parent.ProflieSaving.IsSaving && Parent.Player1 != null)
                            Parent.Player1._Time_Spent += (float)time.ElapsedGameTime.TotalSeconds;
                        // Network work runs only with data use allowed and outside demo mode; both
                        // calls receive the frame's elapsed seconds.
                        if (DataOn && !Parent.DemoMode)
                        {
                            SendScoresToSever((float)time.ElapsedGameTime.TotalSeconds);
                            ReciveScoresFromSever((float)time.ElapsedGameTime.TotalSeconds);
                        }
                    }
                }
                // Bike selection updates after the other screens and ends the frame's Update.
                if (SelectingBike)
                {
                    UpdateBikeSelect();
                    return;
                }
            }
            else
            {
                // While the elite hall of fame is open it replaces Back handling and the screen
                // dispatch, but play time and score syncing follow the same rules as above.
                UpdateEliteHallOfFame();
                if (CurrentMenu != "mainmenu" && !Parent.ProflieSaving.IsSaving && !Parent.ProflieSaving.IsLoading && !Parent.GloableScores.IsSaving && !Parent.GloableScores.IsLoading)
                {
                    if (!SelectingBike && !Parent.ProflieSaving.IsLoading && !Parent.ProflieSaving.IsSaving && Parent.Player1 != null)
                        Parent.Player1._Time_Spent += (float)time.ElapsedGameTime.TotalSeconds;
                    if (DataOn && !Parent.DemoMode)
                    {
                        SendScoresToSever((float)time.ElapsedGameTime.TotalSeconds);
                        ReciveScoresFromSever((float)time.ElapsedGameTime.TotalSeconds);
                    }
                }
            }
        }

        /// <summary>
        /// Draws in layers onto Parent.guiBatch: background, screen content, credits, bike select,
        /// logo, padlocks, options, then the mute icon last so it sits on top.
        /// </summary>
        public void Draw(GameTime time)
        {
            Parent.GraphicsDevice.Clear(Color.Black);
            Parent.guiBatch.Draw(TextureMainMenu, Vector2.Zero, Color.White);
            if (!ShowEliteHallOfFame)
            {
                if (CurrentMenu == "mainmenu")
                {
                    DrawMainMenu();
                }
                else if (CurrentMenu == "splashscreen")
                {
                    DrawSplashScreen();
                }
                else if (!SelectingBike)
                {
                    // Network status shows on every screen except the main menu and splash screen,
                    // and is hidden during bike selection.
                    DrawNetworkStatus();
                    if (CurrentMenu == "play")
                    {
                        DrawPlayMenu();
                    }
                    else if (CurrentMenu == "stageselect")
                    {
                        if (showhalloffame)
                        {
                            DrawHallOfFame();
                        }
                        else
                        {
                            DrawStageSelect();
                        }
                    }
                }
                // Credits dim the area below the top strip with a 40 percent black overlay before
                // the credits image is drawn over it.
                if (DrawCredits)
                {
                    Parent.guiBatch.Draw(BlackLevel, new Rectangle(0, 30, 800, 420), Color.Black * 0.4f);
                    Parent.guiBatch.Draw(Credits, new Vector2(0f, 10f), Color.White);
                }
                if (SelectingBike)
                {
                    DrawBikeSelect();
                }
                // Fades step by elapsed milliseconds truncated to a byte; at 16.67 ms per frame
                // each step is 16, so going from 255 to 0 takes 16 frames.
                if (CurrentMenu != "mainmenu")
                {
                    if (FadeMenu > 0)
                    {
                        FadeMenu -= (byte)time.ElapsedGameTime.TotalMilliseconds;
                    }
                    else
                    {
                        FadeMenu = 0;
                    }
                }
                else if (FadeMenu < 255)
                {
                    FadeMenu += (byte)time.ElapsedGameTime.TotalMilliseconds;
                }
                else
                {
                    FadeMenu = 255;
                }
                // Only the falling branch updates Fades; while FadeTitle rises, Fades keep
                // whatever values they were last given.
                if (CurrentMenu != "stageselect")
                {
                    if (FadeTitle > 0)
                    {
                        FadeTitle -= (byte)time.ElapsedGameTime.TotalMilliseconds;
                        for (int i = 0; i < 4; i++)
                        {
                            Fades[i] = FadeTitle / 255f;
                        }
                    }
                    else
                    {
                        FadeTitle = 0;
                        for (int i = 0; i < 4; i++)
                        {
                            Fades[i] = FadeTitle / 255f;
                        }
                    }
                }
                else if (FadeTitle < 255)
                {
                    FadeTitle += (byte)time.ElapsedGameTime.TotalMilliseconds;
                }
                // Clamping runs after the steps because a step can overshoot; for example FadeMenu
                // at 10 minus a step of 16 gives -6, which is set back to 0.
                if (FadeMenu > 255)
                {
                    FadeMenu = 255;
                }
                if (FadeMenu < 0)
                {
                    FadeMenu = 0;
                }
                if (FadeTitle > 255)
                {
                    FadeTitle = 255;
                }
                if (FadeTitle < 0)
                {
                    FadeTitle = 0;
                }
                // The logo and the completion figure are skipped on the splash screen, in play and
                // while credits show.
                if (CurrentMenu != "splashscreen" && CurrentMenu != "play" && !DrawCredits)
                {
                    // The slide moves 15 pixels per Draw call, so its speed depends on frame rate;
                    // hiding from 0 takes 24 steps and stops at -360, and showing from there takes
                    // 24 steps back to exactly 0.
                    if (HideLogo)
                    {
                        if (LogoOffset > -350f)
                        {
                            LogoOffset -= 15f;
                        }
                    }
                    else if (LogoOffset < 0f)
                    {
                        LogoOffset += 15f;
                    }
                    // Logo alpha follows FadeMenu, so it fades out on leaving the main menu and
                    // back in on return.
                    Parent.guiBatch.Draw(Parent.TexturePack.Gui_Logo, new Vector2(50f, LogoOffset + 50f), null, new Color(255, 255, 255) * (FadeMenu / 255f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    if (Parent.DemoMode)
                    {
                        // The demo badge is placed at a fixed (420, 140) offset from the logo, so
                        // it slides and fades with it.
                        Parent.guiBatch.Draw(DemoTexture, new Vector2(50f, LogoOffset + 50f) + new Vector2(420, 140), Color.White * (FadeMenu / 255f));
                    }
                    // PerscentageCompleate
                    float TotalMedals = 0;
                    // Each CollectedMedals entry holds three flags and adds three to the total;
                    // for example 10 entries with 12 flags set give 12 / 30 * 100 = 40.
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
                // Each padlock animation advances while it is drawn and is removed after its
                // frame-7 draw.
                for (int j = 0; j < PadLockAniamtions.Count; j++)
                {
                    PadLockAniamtions[j].Draw(ref time, ref Parent.guiBatch);
                    if (PadLockAniamtions[j].Sprite.getframe == 7)
                    {
                        PadLockAniamtions.RemoveAt(j);
                    }
                }
            }
            else
            {
                // The elite hall of fame replaces the rest of the drawing, so fades, logo and
                // padlocks do not advance while it is open.
                DrawEliteHallOfFame(time);
            }
            // Options are drawn over either branch, but not while credits are showing.
            if (ShowOptions && !DrawCredits)
            {
                DrawOptions();
            }
            // The icon position matches the mute hit box in Update, and its image reflects the
            // current mute state; the return after MuteOn prevents MuteOff from being drawn over
            // it.
            if (!showhalloffame && CurrentMenu != "splashscreen")
            {
                if (Parent.GameMusic.IsMute)
                {
                    Parent.guiBatch.Draw(MuteOn, new Vector2(710f, 0f), Color.White);
                    return;
                }
                Parent.guiBatch.Draw(MuteOff, new Vector2(710f, 0f), Color.White);
            }
        }
    }
}
