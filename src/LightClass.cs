/*
 * Holds an editable light's position, angle, brightness and point-light and selection flags; the
 * constructor stores the owning game, starting position and brightness.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class LightClass
    {
        public Vector2 Pos;
        Game1 Parent;
        public bool IsPointLight = true;
        public bool Selected = false;
        public float Angle;
        public float Brightness = 1;
        public LightClass(Game1 theparent, Vector2 pos, float thebrightness)
        {
            Parent = theparent;
            Pos = pos;
            Brightness = thebrightness;
        }
    }
}
