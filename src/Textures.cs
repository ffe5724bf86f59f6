/*
 * Loads the game's textures through the parent game's content manager and keeps them in public
 * fields and index-addressed arrays for other code to read. The constructor does all the loading
 * in one pass. It ends by calling LoadBackdropSet with set 2, so the layered backdrop array is
 * complete when construction returns. LoadBackdropSet can be called again later to swap in another
 * set's layers, and it writes the chosen set number back onto the parent game. Array positions
 * carry meaning, so drawing code depends on the slot order the constructor uses.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class TextureList
    {
        //Level textures max

        private const int MaxTextures = 4;
        /// <summary>
        /// The constructor fills only slots 0 through 33, so slots 34 to 43 hold null unless other
        /// code assigns them.
        /// </summary>
        private const int MaxBackdropTextures = 44;

        public Texture2D[] LevelTextures;

        public Texture2D TokenTexture;

        public Texture2D Night_Sky;

        public AnimatedTexture2D Game_Token;

        public Texture2D Texture_Rider;

        public Texture2D Texture_Level_Editor_Delete_Presets;
        public Texture2D Texture_Level_Editor_Save_Presets;

        public Texture2D Texture_Level_Editor_Arrow;
        public Texture2D Texture_level_Editor_Is_One_Way;
        public Texture2D Texture_level_Editor_Is_Start;
        public Texture2D Texture_level_Editor_Is_End;
        public Texture2D Texture_level_Editor_Is_Rotating;
        public Texture2D Texture_level_Joint;
        public Texture2D Texture_level_Bounce;
        public Texture2D Texture_level_Slow;
        public Texture2D Texture_level_isvisible;

        public AnimatedTexture2D Game_Flag_Animations;

        public AnimatedTexture2D Player_Lean_Back_Animation;

        /// <summary>
        /// Maps a backdrop set number to its folder name: 0 Grass, 1 Dirt, 2 Cave, 3 Ice. A set
        /// number above 3 makes LoadBackdropSet throw IndexOutOfRangeException.
        /// </summary>
        private string[] GameSets = new string[] { "Grass", "Dirt", "Cave", "Ice" };
        public AnimatedTexture2D LavaSprite;

        //Backdrop textures
        public Texture2D[] BackDropTextures = new Texture2D[MaxBackdropTextures];
        /* 0 = Finish sign
        */

        //In-game textures
        public Texture2D[] Tiles_Platforms = new Texture2D[MaxTextures];

        public Texture2D Gui_Timer;

        public Texture2D Gui_Logo;

        public Texture2D Gui_In_game_Menu_Box;

        public Texture2D Gui_Coin_Texture;

        /// <summary>
        /// Slot 0 is gold, 1 silver and 2 bronze, matching the order the constructor loads them.
        /// </summary>
        public Texture2D[] Medals = new Texture2D[3];

        /// <summary>
        /// Slots 0 and 1 hold the first two layers and are loaded only for sets 2 and 3; slot 2
        /// holds layer 3 and slot 3 the sky.
        /// </summary>
        public Texture2D[] GameLayers = new Texture2D[MaxTextures];

        /// <summary>
        /// Slot 0 is plain turf, 1 snow and 2 sand.
        /// </summary>
        public Texture2D[] TurfTexture = new Texture2D[3];

        /// <summary>
        /// Replaces the backdrop layers with one set's layers, building each asset path from that
        /// set's folder name, then records the set on the parent. For sets 0 and 1 only slots 2 and
        /// 3 change, so slots 0 and 1 keep the previous set's layers. For example, after the
        /// constructor loads set 2, calling this with 1 leaves Cave layers 1 and 2 beside the Dirt
        /// layer 3 and Dirt sky.
        /// </summary>
        public void LoadBackdropSet(byte TheSet, ContentManager content, Game1 parent)
        {
            if (TheSet == 2 || TheSet == 3)
            {
                // With TheSet 2 this path becomes imgs\backdrops\Cave\Layers\Layer 1.
                GameLayers[0] = content.Load<Texture2D>(@"imgs\backdrops\" + GameSets[TheSet] + @"\Layers\Layer 1");
                GameLayers[1] = content.Load<Texture2D>(@"imgs\backdrops\" + GameSets[TheSet] + @"\Layers\Layer 2");
            }

            GameLayers[2] = content.Load<Texture2D>(@"imgs\backdrops\" + GameSets[TheSet] + @"\Layers\Layer 3");
            GameLayers[3] = content.Load<Texture2D>(@"imgs\backdrops\" + GameSets[TheSet] + @"\Layers\Sky");

            // Assigned after the loads, so if any Load throws, the parent keeps its previous set
            // number.
            parent.Level_Editor_Texture_Set = TheSet;
        }


        /// <summary>
        /// Needs parent.Content ready, because every texture is loaded here; a missing asset makes
        /// Load throw a ContentLoadException, which aborts construction.
        /// </summary>
        public TextureList(Game1 parent)
        {
            Gui_Coin_Texture = parent.Content.Load<Texture2D>(@"imgs\gui\coin");
            Gui_In_game_Menu_Box = parent.Content.Load<Texture2D>(@"imgs\gui\ingamemenubox");
            Gui_Timer = parent.Content.Load<Texture2D>(@"imgs\gui\TImer");

            Gui_Logo = parent.Content.Load<Texture2D>(@"imgs\gui\OSR logo");

            LavaSprite = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\backdrops\lava spritesheet"), 6, 70);

            TurfTexture[0] = parent.Content.Load<Texture2D>(@"imgs\platforms\Turf");
            TurfTexture[1] = parent.Content.Load<Texture2D>(@"imgs\platforms\Turf Snow");
            TurfTexture[2] = parent.Content.Load<Texture2D>(@"imgs\platforms\Turf Sand");

            Medals[0] = parent.Content.Load<Texture2D>(@"imgs\gui\goldmedal");
            Medals[1] = parent.Content.Load<Texture2D>(@"imgs\gui\silvermedal");
            Medals[2] = parent.Content.Load<Texture2D>(@"imgs\gui\bronzemedal");

            Player_Lean_Back_Animation = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\PlayerLeanBackAnini"), 12, 100f);

            Game_Flag_Animations = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\backdrops\Finish flag"), 6, 100);

            Texture_Rider = parent.Content.Load<Texture2D>(@"imgs\Bikes\Person\player");

            Game_Token = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\gui\token"), 17, 80);

            Night_Sky = parent.Content.Load<Texture2D>(@"imgs\gui\nightsky");

            // Index 0 is the newtiles sheet; indices 1 to 3 load tiles1 to tiles3.
            Tiles_Platforms[0] = parent.Content.Load<Texture2D>(@"imgs\platforms\newtiles");
            Tiles_Platforms[1] = parent.Content.Load<Texture2D>(@"imgs\platforms\tiles1");
            Tiles_Platforms[2] = parent.Content.Load<Texture2D>(@"imgs\platforms\tiles2");
            Tiles_Platforms[3] = parent.Content.Load<Texture2D>(@"imgs\platforms\tiles3");

            //Load in all of the backdrop textures
            BackDropTextures[0] = parent.Content.Load<Texture2D>(@"imgs\backdrops\finishsprite");
            // Slots 1 to 3 and 31 to 33 name the same Dirt cloud assets; the content manager
            // caches by asset name, so both ranges get the same texture objects.
            BackDropTextures[1] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Dirt\Clouds\cloud 1");
            BackDropTextures[2] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Dirt\Clouds\cloud 2");
            BackDropTextures[3] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Dirt\Clouds\cloud 3");
            BackDropTextures[4] = parent.Content.Load<Texture2D>(@"imgs\backdrops\tree");
            BackDropTextures[5] = parent.Content.Load<Texture2D>(@"imgs\backdrops\left tree");
            BackDropTextures[6] = parent.Content.Load<Texture2D>(@"imgs\backdrops\right tree");
            BackDropTextures[7] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Cactus 1");
            BackDropTextures[8] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Cactus 2");
            BackDropTextures[9] = parent.Content.Load<Texture2D>(@"imgs\backdrops\lava");
            BackDropTextures[10] = parent.Content.Load<Texture2D>(@"imgs\backdrops\UnderLava");
            BackDropTextures[11] = parent.Content.Load<Texture2D>(@"imgs\backdrops\ice tree");
            BackDropTextures[12] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Up");
            BackDropTextures[13] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Down");
            BackDropTextures[14] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Left");
            BackDropTextures[15] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Right");
            BackDropTextures[16] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Up Snow");
            BackDropTextures[17] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Down Snow");
            BackDropTextures[18] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Left Snow");
            BackDropTextures[19] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Right Snow");
            BackDropTextures[20] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Danger");
            BackDropTextures[21] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Slow");
            BackDropTextures[22] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Danger Snow");
            BackDropTextures[23] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Slow Snow");
            BackDropTextures[24] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Up Flip");
            BackDropTextures[25] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Down Flip");
            BackDropTextures[26] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Left Flip");
            BackDropTextures[27] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Sign Right Flip");
            // Slots 28 to 30 hold the Cave versions of the clouds in slots 1 to 3.
            BackDropTextures[28] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Cave\Clouds\cloud 1");
            BackDropTextures[29] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Cave\Clouds\cloud 2");
            BackDropTextures[30] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Cave\Clouds\cloud 3");
            BackDropTextures[31] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Dirt\Clouds\cloud 1");
            BackDropTextures[32] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Dirt\Clouds\cloud 2");
            BackDropTextures[33] = parent.Content.Load<Texture2D>(@"imgs\backdrops\Dirt\Clouds\cloud 3");

            // Runs last, so set 2 (Cave) fills all four GameLayers slots and
            // parent.Level_Editor_Texture_Set becomes 2; Cave and Ice are the only sets that load
            // slots 0 and 1.
            LoadBackdropSet(2, parent.Content, parent);
        }
    }
}
