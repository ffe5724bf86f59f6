/*
 * Runs a pool of short-lived sprite particles capped at 1000. Trigger adds one particle at a
 * random point inside the given area with a tenth of the given velocity. Update moves and ages
 * them and drops those older than one unit of time, and Render draws each relative to the camera,
 * faded by its age. Particles move by their full velocity on each Update call, while only their
 * age is scaled by dt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace ParticalEffects
{
    public class GravityParticalClass
    {
        private const int buget = 1000;
        List<GravityPartical> Particals;
        Texture2D Sprite;
        Color StartColor;
        Color EndColor;
        Random RandomNumber = new Random();

        Vector2 Center = new Vector2(20,28);



        public GravityParticalClass(Texture2D Tex)
        {
            Sprite = Tex;
            Particals = new List<GravityPartical>();
            StartColor = Color.Blue;
            EndColor = Color.Red;
        }
        public void Trigger(ref Rectangle Area, Vector2 Vel)
        {

            if (Particals.Count < buget)
            {
                // Random.Next(n) returns 0 to n-1, so the spawn point stays inside Area, left and
                // top edges included.
                Vector2 NewPos = new Vector2(RandomNumber.Next(Area.Width) + Area.X, RandomNumber.Next(Area.Height) + Area.Y);
                Particals.Add(new GravityPartical(NewPos, Vel / 10));
            }
          


        }
        public void Update(float dt)
        {
            for (int i = 0; i < Particals.Count; i++)
            {

                if (Particals[i].LifeTime > 1)
                {
                    Particals.RemoveAt(i);
                }
                else {
                    Particals[i].Pos += Particals[i].Vel;
                    Particals[i].LifeTime += dt;
                    // Fade rises and falls over one unit of lifetime: 0 at birth, 1 at 0.5, back
                    // to 0 at 1; Render then halves it for alpha.
                    Particals[i].fade = (float)Math.Sin(MathHelper.Pi* Particals[i].LifeTime);
                }

            }
        }
        public void Render(ref SpriteBatch sb,ref Vector2 Cam)
        {
            for (int i = 0; i < Particals.Count; i++)
            {
                sb.Draw(Sprite, Particals[i].Pos - Cam, null, Color.White * Particals[i].fade*0.5f,Particals[i].Angle, Center, 1, SpriteEffects.None, 0);
            
            }
        }

        public class GravityPartical
        {
            public Vector2 Pos;
            public Vector2 Vel;

            public float LifeTime;
            public float Angle;
            public float fade;
            public GravityPartical(Vector2 StartPos, Vector2 StartVel)
            {
                LifeTime = 0;
                Pos = StartPos;
                Vel = StartVel;
                // Angle is measured from straight up: velocity (0, -5) gives 0 and (5, 0) gives
                // pi/2.
                Angle = (float)Math.Atan2(Vel.X, -Vel.Y);
            }
        }
    }



}
