using Microsoft.Xna.Framework.Audio;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class GravityFieldClass
    {
        public Microsoft.Xna.Framework.Rectangle rect;
        public Microsoft.Xna.Framework.Vector2 gravity;
        public bool on;
        public bool RectField = true;
        public float Strength;
        public float TimeOfFlip;
        public Microsoft.Xna.Framework.Vector2 CirPos { get { return new Microsoft.Xna.Framework.Vector2(rect.X, rect.Y); } }
        public bool RotateCam = true;
        public bool Visible = true;
        public bool Selected;
        public GravityFieldClass(Microsoft.Xna.Framework.Rectangle inrec, Microsoft.Xna.Framework.Vector2 ingrav, bool inon)
        {
            
            this.rect = new Microsoft.Xna.Framework.Rectangle((int)(inrec.X * 0.625f), (int)(inrec.Y * 0.625f),
                (int) (inrec.Width*0.625f),(int)(inrec.Height*0.625f) );
            this.gravity = ingrav;
            this.on = inon;
        }
    }
}
