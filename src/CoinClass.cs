/*
 * Holds one coin's position and whether it has been collected; a new coin always starts
 * uncollected at the given position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class CoinClass
    {
        public Vector2 Pos;
        public bool Collected;

        public CoinClass(Vector2 setpos)
        {
            Collected = false;
            Pos = setpos;
        }
    }
}
