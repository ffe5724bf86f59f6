/*
 * A static rectangular physics body acts as a switch. Three probe points just beyond its top edge
 * are tested against every geometry in the simulator. Any hit while the player's frame body is
 * enabled activates the switch. Activation is held by StayOn, or for timer milliseconds after the
 * last hit with a tick sound. Each change of the activated state flips the linked gravity field's
 * on flag, and the first activation can pan the camera to that field.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class SwitchesClass
    {
        public bool FirstTime;
        public bool Pan;

        public float timer;
        private TimeSpan StartTime = TimeSpan.Zero;

        private TimeSpan timeoflasttick;

        public Vector2 point1;
        public Vector2 point2;
        public Vector2 point3;

        public Body body;
        public Geom Col;
        /// <summary>
        /// Index into the gravity field array. -1 means no field is linked.
        /// </summary>
        public int gravityfieldid = -1;

        public Vector2 center;
        public bool Selected;
        public bool LastState;

        private Game1 parent;

        public bool Activated;
        public bool StayOn;

        /// <summary>
        /// Only re-arms the one-time camera pan. Activation state is left as it is.
        /// </summary>
        public void Reset()
        {
            FirstTime = false;
        }

        public SwitchesClass(Game1 theparent, Vector2 pos, float rot)
        {
            parent = theparent;
            FirstTime = false;
            center = new Vector2(20, 10);
            // The body is 40 by 20 with mass 1, because center holds the half extents.
            body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, center.X * 2, center.Y * 2, 1);
            Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, center.X * 2, center.Y * 2, 0);
            body.IsStatic = true;
            // The given position is scaled by 0.625, so (640,320) becomes (400,200).
            body.Position = pos * 0.625f;
            body.Rotation = rot;
            point1 = body.Position;
            point2 = body.Position;
            point3 = body.Position;
            // The local offsets (-17,-20), (0,-20) and (17,-20) are rotated by rot. They sit 10
            // units beyond the top edge, at local y -10, and 3 units in from each side. With rot 0
            // at (400,200) they are (383,180), (400,180) and (417,180). They are computed once and
            // do not follow later body moves.
            point1 += Vector2.Transform(new Vector2((-center.X + 3), (-center.Y - 10)), Matrix.CreateRotationZ(rot));
            point2 += Vector2.Transform(new Vector2(0, (-center.Y - 10)), Matrix.CreateRotationZ(rot));
            point3 += Vector2.Transform(new Vector2((center.X - 3), (-center.Y - 10)), Matrix.CreateRotationZ(rot));
        }

        public void Update(ref GameTime t, ref GameObjectsClass[] Objects, ref GravityFieldClass[] GravityFields)
        {
            // Without StayOn, Activated is rebuilt on every update. With StayOn, once it is set
            // the probe scan is skipped from then on.
            if (!StayOn)
                Activated = false;
            
            if (!Activated)
            {
                foreach (Geom geom in parent.physicsSimulator.GeomList)
                {
                    // Any geometry on a probe counts, not only the player's. Each hit resets
                    // StartTime and timeoflasttick to now, so the hold countdown restarts from the
                    // last touch.
                    if ((geom.Collide(point1)) || (geom.Collide(point2)) || (geom.Collide(point3)))
                    {
                        if (parent.Player1.Frame_body.Enabled)
                        {
                            Activated = true;
                            StartTime = t.TotalGameTime;
                            timeoflasttick = t.TotalGameTime;
                        }
                    }
                }
            }

            // With timer 3000 and a last hit at 10000 ms, Activated is forced true until 13000 ms.
            // A hit also resets timeoflasttick, so ticks every 300 ms only start once the probes
            // are clear.
            if ((StartTime.TotalMilliseconds + timer) > t.TotalGameTime.TotalMilliseconds)
            {
                Activated = true;
                if ((t.TotalGameTime.TotalMilliseconds - timeoflasttick.TotalMilliseconds) > 300)
                {
                    parent.Soundsystem.EffectSystem.TickSound.Play((parent.Soundsystem.EffectSystem.EffectVolume / 10), 0, 0);
                    timeoflasttick = t.TotalGameTime;
                }
            }

            // Fires on both rising and falling edges. The field is toggled rather than set, so its
            // state depends on its starting value. The field index must be set, below
            // parent.gravityfieldpointer, and point to a non-null entry.
            if (LastState != Activated)
            {
                if ((gravityfieldid != -1) && (gravityfieldid < parent.gravityfieldpointer) && (GravityFields[gravityfieldid] != null))
                {
                    GravityFields[gravityfieldid].on = !GravityFields[gravityfieldid].on;
                    // Pans only on an activation edge, only when Pan is set, and only once until
                    // Reset clears FirstTime.
                    if (Activated && !FirstTime && Pan)
                    {
                        parent.camera.PanTo(new Vector2(GravityFields[gravityfieldid].rect.X - 640, GravityFields[gravityfieldid].rect.Y - 380), false);
                        FirstTime = true;
                    }
                }
                // Updated even when the field checks fail, so a missed edge is not retried on a
                // later update.
                LastState = Activated;
            }
        }
    }
}
