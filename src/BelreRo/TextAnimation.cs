using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace BelreRo
{
    //represents one piece of text in your game the string and the pos are units of this. the SpreiteFont refers to the font you are using, use a spritefont with kerning for best apearance.
    public class TextAnimation
    {
        public string _Text;
        public SpriteFont Font;
        public Vector2 _Pos;
        public TextAnimationUnit[] _Text_Animation;
        /// <summary>
        /// Constructs the Text animation
        /// </summary>
        /// <param name="GameFont">A SpriteFont for the string</param>
        /// <param name="text">The string you wish to animate</param>
        /// <param name="StartPos">This is the position of the text, animation offsets are as an offset of this Pos</param>
        public TextAnimation(SpriteFont GameFont, string text, Vector2 StartPos)
        {
            _Pos = StartPos;
            _Text = text;
            Font = GameFont;
            // One unit per character; an empty string yields no units, and nothing is drawn for
            // it.
            _Text_Animation = new TextAnimationUnit[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                // The origin is the glyph centre, so the offset adds half the glyph size back. For
                // example, a 10-wide prefix and a 6x20 glyph give an offset of (13, 10) and a
                // center of (3, 10).
                _Text_Animation[i] = new TextAnimationUnit(text[i],new Vector2(Font.MeasureString(text.Substring(0,i)).X,0)+Font.MeasureString(text[i].ToString())/2,Font.MeasureString(text[i].ToString())/2);
                // After the measured placement, 'i' is nudged 2 pixels right.
                if (_Text_Animation[i]._T == 'i') { _Text_Animation[i]._Pos_Off_Set.X += 2; }
            }
        }
        //Not intended for use, used by Modifiers: 
        //----------------------------------------
        public struct TextAnimationUnit
        {
            public char _T;
            public Vector2 _Pos_Off_Set;
            public float _Rot;
            public Vector2 center;
            public float Scale;
            public Color Colour;
            public TextAnimationUnit(char text, Vector2 offset, Vector2 cent)
            {
                _T = text;
                _Pos_Off_Set = offset;
                _Rot = 0;
                center = cent;
                Scale = 1;
                // Defaults are opaque white, no rotation and scale 1.
                Colour = new Color(255, 255, 255, 255);
            }
        }


    }
}
