/*
 * A 2D camera follows a moving point, smooths its motion, keeps it inside optional world bounds,
 * adds random shake and eases its rotation toward a goal angle. It can also glide to a point, hold
 * there, and then either release or glide back. Callers call Update once per frame with the point
 * to follow; PanTo, ShakeCam and RotateTo only set state that Update later consumes. While a pan
 * runs, following, clamping, shaking and rotation easing are all suspended. A small data class
 * carries one backdrop image's layer, position, rotation and axis-lock flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class CameraClass
    {
        /// <summary>
        /// Top-left corner of the view in world space, not its centre: Update subtracts half the
        /// viewport from the followed point.
        /// </summary>
        public Vector2 pos;
        public float Rotation;
        public float NewRotation;
        /// <summary>
        /// Each pan step moves 1/PanningSpeed of the remaining distance, so 20 means one twentieth
        /// per call. The rotation speed starts at 0, so rotation does not move until RotateTo is
        /// called.
        /// </summary>
        float PanningSpeed = 20, _Rotation_Speed = 0;
        public Rectangle ViewPort;
        /// <summary>
        /// Number of Update calls to stay at the pan target; it only counts down once the camera is
        /// within 2 pixels of it.
        /// </summary>
        private int PanHold = 150;
        bool IsPaning;
        Vector2 Originalpos = Vector2.Zero, PanLoc;
        /// <summary>
        /// The extreme defaults mean no clamping happens on a side until a real boundary is
        /// assigned.
        /// </summary>
        public int CamaraBoundryLeft = int.MinValue, CamaraBoundryUp = int.MinValue, CamaraBoundryRight = int.MaxValue, CamaraBoundryDown = int.MaxValue;

        public bool Panning { get { return IsPaning; } }
        public float TheNewAngle = 0;

        public CameraClass(Vector2 inpos, Rectangle View)
        {
            pos = inpos;
            ViewPort = View;
        }

        public void SetPos(Vector2 inpos)
        {
            pos = inpos;
        }

        public void MoveCamera(Vector2 movepos)
        {
            pos += movepos;
        }

        /// <summary>
        /// A speed of 1 reaches the angle in a single Update, 0.1 closes a tenth of the gap per
        /// call; values above 1 are capped, and lower values are not checked.
        /// </summary>
        public void RotateTo(float speed, float newangle)
        {
            if (speed > 1f)
                speed = 1f;
            _Rotation_Speed = speed;
            TheNewAngle = newangle;
        }

        /// <summary>
        /// Ignored while a pan is already running; holds for 150 updates, then hands control
        /// straight back to following.
        /// </summary>
        public void PanTo(Vector2 ThePanLoc)
        {
            if (!IsPaning)
            {
                IsPaning = true;
                PanHold = 150;
                PanLoc = ThePanLoc;
                SnapBack = true;
            }
        }

        /// <summary>
        /// Holds for only 30 updates. The return point is recorded only when gliding back is
        /// requested.
        /// </summary>
        public void PanTo(Vector2 ThePanLoc, bool DoSnapBack)
        {
            if (!IsPaning)
            {
                IsPaning = true;
                PanHold = 30;
                PanLoc = ThePanLoc;
                SnapBack = DoSnapBack;
                if (!SnapBack)
                    Originalpos = pos;
            }
        }

        /// <summary>
        /// Ends the pan at once and leaves the position where it is.
        /// </summary>
        public void BreakPan()
        {
            IsPaning = false;
        }

        /// <summary>
        /// Assumes an 800 by 480 view whatever ViewPort holds: with a right boundary of 2000, a
        /// pos.X of 1300 becomes 1200.
        /// </summary>
        private void ForceBoundry()
        {
            if (pos.X < CamaraBoundryLeft)
            {
                pos.X = CamaraBoundryLeft;
            }
            if (pos.X + 800 > CamaraBoundryRight)
            {
                pos.X = CamaraBoundryRight - 800;
            }
            if (pos.Y < CamaraBoundryUp)
            {
                pos.Y = CamaraBoundryUp;
            }
            if (pos.Y + 480 > CamaraBoundryDown)
            {
                pos.Y = CamaraBoundryDown - 480;
            }
        }

        int shakecamframes = 0;
        float shakeamout = 0;

        Random rand = new Random();

        /// <summary>
        /// Ignored during a pan. The default spread of 200 gives offsets from -100 to 99 on each
        /// axis.
        /// </summary>
        public void ShakeCam(int numberofframes)
        {
            if (!IsPaning)
            {
                shakecamframes = numberofframes;
                shakeamout = 200;
            }
        }

        public void ShakeCam(int numberofframes, float amount)
        {
            if (!IsPaning)
            {
                shakecamframes = numberofframes;
                shakeamout = amount;
            }
        }


        /// <summary>
        /// Holds up to five recent unsmoothed positions; their average becomes the camera position.
        /// </summary>
        Queue<Vector2> SmothStep = new Queue<Vector2>();

        /// <summary>
        /// With the queue empty, the next Update lands exactly on the target with no lag.
        /// </summary>
        public void Clear()
        {
            SmothStep.Clear();
        }

        public void Update(Vector2 newpos)
        {
            if (!IsPaning)
            {
                pos = newpos - new Vector2(ViewPort.Width / 2, ViewPort.Height / 2);
                SmothStep.Enqueue(pos);
                if (SmothStep.Count > 5)
                    SmothStep.Dequeue();
                // Averages the queue: if the queued positions are 0, 10, 20, 30 and 40, the camera
                // sits at 20 and trails the newest one.
                pos = Vector2.Zero;
                foreach (Vector2 I in SmothStep)
                {
                    pos += I;
                }
                pos /= SmothStep.Count;
                pos.Y = (float)Math.Round(pos.Y);

                // Clamping happens before the shake, so a shake can push the view past a boundary.
                ForceBoundry();

                if (shakecamframes > 0)
                {
                    pos.X += rand.Next((int)shakeamout) - (shakeamout / 2);
                    pos.Y += rand.Next((int)shakeamout) - (shakeamout / 2);
                    shakecamframes--;
                }

                // Keeps Rotation within one turn either way before the shortest-path check below.
                if (Rotation > MathHelper.TwoPi)
                    Rotation -= MathHelper.TwoPi;
                if (Rotation < -MathHelper.TwoPi)
                    Rotation += MathHelper.TwoPi;

                // Takes the short way round: with Rotation 0.1 and a goal of 6.0, the gap of 5.9
                // exceeds pi, so Rotation becomes about 6.38 and then eases down toward 6.0.
                if (MathHelper.Distance(Rotation, TheNewAngle) > MathHelper.Pi)
                {
                    if (Rotation < TheNewAngle)
                        Rotation += MathHelper.TwoPi;
                    else
                        TheNewAngle += MathHelper.TwoPi;
                }

                Rotation += (-Rotation + TheNewAngle) * _Rotation_Speed;
            }
            else
            {
                Vector2 Dis = pos - PanLoc;
                // The PanHold <= 0 test keeps this branch running after the camera has started
                // gliding away from PanLoc on its way back.
                if (PanHold <= 0 || ((Math.Abs(Dis.X) <= 2f) && (Math.Abs(Dis.Y) <= 2f)))
                {
                    PanHold--;
                    if (PanHold <= 0)
                    {
                        // Ending the pan lets the next Update follow again, averaged with the
                        // positions queued before the pan.
                        if (SnapBack)
                            IsPaning = false;
                        else
                        {
                            // A constant step of one twentieth of the whole pan distance, so the
                            // return takes about 20 calls and stops within 5 pixels of the start.
                            pos -= (PanLoc - Originalpos) / PanningSpeed;
                            Dis = pos - Originalpos;
                            if ((Math.Abs(Dis.X) < 5f) && (Math.Abs(Dis.Y) < 5f))
                                IsPaning = false;
                        }
                    }
                }
                else
                {
                    pos += ((PanLoc - pos) / PanningSpeed);
                }
            }
        }

        private bool SnapBack;
    }

    public class backdropclass
    {
        /// <summary>
        /// Draw layer of the backdrop; imgid selects its image.
        /// </summary>
        public float Layer;
        public Vector2 Pos = Vector2.Zero;
        public int imgid;
        public float Rotation;

        public bool Selected = false;
        public bool LockXAxis, LockYAxis;

        public backdropclass(float layer, Vector2 possison, int img)
        {
            Layer = layer;
            Pos = possison;
            imgid = img;
        }
    }
}
