/*
 * Holds one gravity field: its area, gravity vector, on flag, and display and selection settings.
 */
using Microsoft.Xna.Framework;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class GravityFieldClass
    {
        public Rectangle rect;
        public Vector2 gravity;
        public bool on;
        public bool RectField = true;
        public float Strength;
        public float TimeOfFlip;
        /// <summary>
        /// Returns the rectangle's top-left corner, not its centre.
        /// </summary>
        public Vector2 CirPos { get { return new Vector2(rect.X, rect.Y); } }
        public bool RotateCam = true;
        public bool Visible = true;
        public bool Selected;
        public GravityFieldClass(Rectangle inrec, Vector2 ingrav, bool inon)
        {
            
            // Every coordinate and size is scaled by 0.625 and truncated to int, so a 160-wide
            // input becomes 100 wide.
            rect = new Rectangle((int)(inrec.X * 0.625f), (int)(inrec.Y * 0.625f),
                (int) (inrec.Width*0.625f),(int)(inrec.Height*0.625f) );
            gravity = ingrav;
            on = inon;
        }
    }
}
