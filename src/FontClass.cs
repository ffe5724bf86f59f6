/*
 * Loads four sizes of one sprite font through the content pipeline, so text drawing code can
 * choose a size.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class FontClass
    {
        public SpriteFont DebugFont;
        public SpriteFont DebugFontLarge;
        public SpriteFont DebugFontExtraLarge;
        public SpriteFont DebugFontSmall;

        /// <summary>
        /// All four loads run in the constructor, so the ContentManager must be usable when this
        /// object is built.
        /// </summary>
        public FontClass(ContentManager Content)
        {
            DebugFontSmall = Content.Load<SpriteFont>("fonts\\Kootenaysmall");
            DebugFont = Content.Load<SpriteFont>("fonts\\Kootenay");
            DebugFontLarge = Content.Load<SpriteFont>("fonts\\KootenayLarge");
            DebugFontExtraLarge = Content.Load<SpriteFont>("fonts\\KootenayExtraLarge");
        }
    }
}
