/*
 * Marks a rectangular trigger zone for a particle effect picked by Partical_Id from the shared
 * Effects list. Check decides whether the effect fires for a position, and Draw renders the zone
 * in camera space with its effect name, adding its collision setting when selected. The
 * constructor fixes the zone at 400 by 300 pixels with its top-left corner at the given point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class ParticalEffectClass
    {
        /// <summary>
        /// Shared by every zone; Draw reads Effects[Partical_Id].Name, so the list must hold an
        /// entry at that index before drawing.
        /// </summary>
        public static List<Game_Partical_Type> Effects = new List<Game_Partical_Type>();
        public byte Partical_Id;
        public Rectangle Area;
        public bool On_Collision;
        public bool Activated = false;
        public bool Selected = false;
        Texture2D Sprite;

        /// <summary>
        /// Uses integer division: a zone at (10, 20) sized 400 by 300 gives (210, 170), and an odd
        /// width of 5 halves to 2.
        /// </summary>
        public Vector2 GetCenter
        {
            get { return new Vector2(Area.X + (Area.Width / 2), Area.Y + (Area.Height / 2)); }
        }
        public static void Build_Effects(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
        }
        public ParticalEffectClass(Vector2 pos, ContentManager Content)
        {
            Area = new Rectangle((int)pos.X, (int)pos.Y, 400, 300);
            Sprite = Content.Load<Texture2D>(@"imgs\gui\whitelevel");
        }
        /// <summary>
        /// Without On_Collision the result is always true. With it, true comes back only on the
        /// first call whose position lies inside Area; that call sets Activated, and later calls
        /// return false while it stays set.
        /// </summary>
        public bool Check(Vector2 Pos)
        {
            if (On_Collision)
            {
                if (Area.Contains(new Point((int)Pos.X, (int)Pos.Y)))
                {
                    if (!Activated)
                    {
                        Activated = true;
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }


            }
            else
            {
                return true;
            }

        }
        public void Draw(ref SpriteBatch sb, ref CameraClass cam, ref SpriteFont font)
        {
            if (Selected)
            {
                sb.Draw(Sprite, new Rectangle(Area.X - (int)cam.pos.X, Area.Y - (int)cam.pos.Y, Area.Width, Area.Height), Color.Red);

                sb.DrawString(font, "Effect: " + Effects[Partical_Id].Name, new Vector2(Area.X, Area.Y - 50) - cam.pos, Color.White);
                sb.DrawString(font, "On Colide: " + On_Collision.ToString(), new Vector2(Area.X, Area.Y - 100) - cam.pos, Color.White);
            }
            else
            {
                sb.Draw(Sprite, new Rectangle(Area.X - (int)cam.pos.X, Area.Y - (int)cam.pos.Y, Area.Width, Area.Height), Color.White);
                sb.DrawString(font, "Effect: " + Effects[Partical_Id].Name, new Vector2(Area.X, Area.Y - 50) - cam.pos, Color.White);
                
            }

        }
    }
}
