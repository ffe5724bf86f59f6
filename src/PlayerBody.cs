/*
 * Builds, draws and tears down a rider made of ten polygon bodies in a Farseer physics simulation:
 * head, torso, and upper and lower parts of each arm and leg. The constructor loads textures and
 * stores the simulator and game. Build must run before Draw, which reads every body. BuildPart
 * reads a numbered XML vertex file per part, so parts are tied to the fixed order Build uses. Nine
 * revolute joints connect the parts, seven of them paired with angle limits. Remove takes out what
 * Build added, and OnCol turns fast rider contacts into controller rumble.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using System.IO;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;


namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class PlayerBody
    {
        //_ = head
        private Texture2D _Head_Texture;
        public Body _Head;
        public Geom _Head_Col;
        /// <summary>
        /// Limits the relative angle between torso and head to 0..1 radian once Build creates it.
        /// </summary>
        public AngleLimitJoint alj1;

        //_l.a..=left arm_

        private Vector2 _Head_Center;
        private Texture2D _Arm_Top_Texture;
        public Body _Left_Arm_Top;
        public Geom _Left_Arm_Top_Col; // the colod geom
        public AngleLimitJoint alj2;
        //_Left_Arm_Top_Center
        private Vector2 _Left_Arm_Top_Center;
        private Texture2D _Arm_Bottom_Texture;
        public Body _Left_Arm_Bottom;
        public Geom _Left_Arm_Bottom_Col; // the colod geom
        private Vector2 _Left_Arm_Bottom_Center;

        public Body _Right_Arm_Top;
        public Geom _Right_Arm_Top_Col;
        private Vector2 _Right_Arm_Top_Center;
        public Body _Right_Arm_Bottom;
        public Geom _Right_Arm_Bottom_Col; // the colod geom
        private Vector2 _Right_Arm_Bottom_Center;



        public Body _Left_Leg_Top;
        public Geom _Left_Leg_Top_Col; // the colod geom
        private Vector2 _Left_leg_Top_Center;
        //_l.l.b._ left leg bottom
        private Texture2D _Leg_Bottom_Texture;
        public Body _Left_Leg_Bottom;
        public Geom _Left_Leg_Bottom_Col; // the colod geom

        private Vector2 _Left_Leg_Bottom_Center;
        //_r.l._ right leg 
        private Texture2D _Leg_Top_Texture;
        public Body _Right_Leg_Top;
        public Geom _Right_Leg_Top_Col; // the colod geom
        private Vector2 _Right_Leg_Top_Center;
        public Body _Right_Leg_Bottom;
        public Geom _Right_Leg_Bottom_Col; // the colod geom
        private Vector2 _Right_Leg_Bottom_Center;

        //_t._ torso
        private Texture2D _Torso_Body_Texture;
        public Body _Torso_Body;
        public Geom _Torso_Body_Geom; // the colod geom
        private Vector2 _Torso_Body_Center;

        //_J_ joint
        private RevoluteJoint rj1;
        private RevoluteJoint rj2;
        private RevoluteJoint rj3;
        private RevoluteJoint rj4;
        private RevoluteJoint rj5;
        private RevoluteJoint rj6;
        private RevoluteJoint rj7;
        private RevoluteJoint rj8;
        private RevoluteJoint rj9;
        //angle limit joints

        public AngleLimitJoint alj3;

        public AngleLimitJoint alj4;

        public AngleLimitJoint alj5;

        public AngleLimitJoint alj6;

        public AngleLimitJoint alj7;

        public AngleLimitJoint alj8;

        public AngleLimitJoint alj9;

        private Random Rd = new Random();
        /// <summary>
        /// Counts BuildPart calls and selects the vertex file; Build resets it to 0, so the ten
        /// parts read player1 through player10 in build order.
        /// </summary>
        int filenumber = 0;
        PhysicsSimulator sim;

        /// <summary>
        /// Copies of the (min, max) angle ranges, in radians, given to the upper-leg, lower-leg and
        /// lower-arm limit joints.
        /// </summary>
        public Vector2 _Top_Leg_Angle;
        public Vector2 _Botom_Leg_Angle;
        public Vector2 _Botom_Arm_Angle;
        uint[] uhead;
        uint[] uarmt;
        uint[] uarmb;
        uint[] utorso;
        uint[] ulegt;
        uint[] ulegb;
        Game1 Parent;
        Texture2D Leg_Primary_Color;
        Texture2D Leg_Secondry_Color;
        Texture2D Head_Primary_Color;
        Texture2D Head_Secondry_Color;
        /// <summary>
        /// Reads the next vertex file and traces a polygon from its uint data, read as a
        /// sprite.Width by sprite.Height grid. It stores the polygon centroid in Center for Draw
        /// and creates a body of mass 3 with a matching geom. It then positions the body and adds
        /// both to the simulator. The body and geom come back through the ref arguments; the
        /// returned vertices are not used by Build.
        /// </summary>
        private Vertices BuildPart (Texture2D sprite, ref Vector2 Center, ref Body body, ref Geom col,Vector2 pos)
        {
            // Incremented before the file is opened, so the first call after a reset reads
            // player1.
            filenumber+=1;
            uint[] number =new uint[sprite.Width*sprite.Height];
            Stream str =  TitleContainer.OpenStream(Parent.Content.RootDirectory + "\\vertsdata\\player" + "\\player" + filenumber);
            XmlSerializer ser = new XmlSerializer(typeof(uint[]));
            number = (uint[])ser.Deserialize(str);
            str.Close(); 
            
            Vertices v = Vertices.CreatePolygon(number, sprite.Width, sprite.Height);
            Center = v.GetCentroid();
            body = BodyFactory.Instance.CreatePolygonBody(v, 3);
            col = GeomFactory.Instance.CreatePolygonGeom(body, v, 0);
            body.Position = pos;
            // Rider geoms are category 10 and collide only with category 11, so the rider's own
            // parts pass through each other.
            col.CollisionCategories = CollisionCategory.Cat10;
            col.CollidesWith = CollisionCategory.Cat11;
            sim.Add(body);
            sim.Add(col);
            col.FrictionCoefficient = 0.1f;
            col.OnCollision += new CollisionEventHandler(OnCol);
            // OnCol recognises rider geoms by this tag.
            col.Tag = "rider";
            return v;
        }
        /// <summary>
        /// Each part is placed at pos plus an offset in units of 62.5 (100 * 0.625): the torso at
        /// pos + (62.5, 62.5), the head at pos + (62.5, 37.5). Each joint is created only after
        /// both of its bodies exist.
        /// </summary>
        public void Build(Vector2 pos)
        {
             uhead = new uint[10];
             filenumber = 0;

             // The torso goes first because every other chain starts from it, and because it must
             // take player1.
             BuildPart(_Torso_Body_Texture, ref _Torso_Body_Center, ref _Torso_Body, ref _Torso_Body_Geom, pos + 100 * 0.625f * new Vector2(1, 1));
             BuildPart(_Head_Texture, ref _Head_Center, ref _Head, ref _Head_Col, pos + 100 * 0.625f * new Vector2(1, .6f));
             // The neck anchor sits at y 0.78, between the torso (y 1) and the head (y 0.6).
             rj1 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Head, pos + 100 * 0.625f * new Vector2(1, .78f));
             alj1 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Torso_Body, _Head, 0, 1f);
             BuildPart(_Arm_Top_Texture, ref _Left_Arm_Top_Center, ref _Left_Arm_Top, ref _Left_Arm_Top_Col, pos + 100 * 0.625f * new Vector2(1.09f, .82f));
             rj2 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Left_Arm_Top, pos + 100 * 0.625f * new Vector2(1, .82f));

             BuildPart(_Arm_Bottom_Texture, ref _Left_Arm_Bottom_Center, ref _Left_Arm_Bottom, ref _Left_Arm_Bottom_Col, pos + 100 * 0.625f * new Vector2(1.09f, .82f));
             rj3 = JointFactory.Instance.CreateRevoluteJoint(sim, _Left_Arm_Top, _Left_Arm_Bottom, pos + 100 * 0.625f * new Vector2(1.2f, .82f));
             // The lower arm may turn from π-2 (about 1.14) to π radians relative to the upper
             // arm.
             alj3 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Left_Arm_Top, _Left_Arm_Bottom,  (float)Math.PI - 2, (float)Math.PI);
            _Botom_Arm_Angle = new Vector2((float)Math.PI - 2, (float)Math.PI);
             BuildPart(_Leg_Top_Texture, ref _Left_leg_Top_Center, ref _Left_Leg_Top, ref _Left_Leg_Top_Col, pos + 100 * 0.625f * new Vector2(1, 1.32f));
             rj4 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Left_Leg_Top,pos + 100 * 0.625f * new Vector2(1,1.18f));
             // The upper leg is held to -2..1 radians relative to the torso.
             alj4 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Torso_Body, _Left_Leg_Top, -2, 1);
            _Top_Leg_Angle = new Vector2(-2, 1);
             BuildPart(_Leg_Bottom_Texture, ref _Left_Leg_Bottom_Center, ref _Left_Leg_Bottom, ref _Left_Leg_Bottom_Col, pos + 100 * 0.625f * new Vector2(1, 1.72f));
             rj5 = JointFactory.Instance.CreateRevoluteJoint(sim, _Left_Leg_Top, _Left_Leg_Bottom, pos + 100 * 0.625f * new Vector2(1, 1.54f));
             // The lower leg bends 0..2.4 radians relative to the upper leg.
             alj5 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Left_Leg_Top, _Left_Leg_Bottom, 0, 2.4f);
             _Botom_Leg_Angle = new Vector2(0, 2.4f);
             // The right limbs repeat the left ones with the same textures, offsets and limits,
             // except that the right upper leg starts at y 1.36 instead of 1.32.
             BuildPart(_Arm_Top_Texture, ref _Right_Arm_Top_Center, ref _Right_Arm_Top, ref _Right_Arm_Top_Col, pos + 100 * 0.625f * new Vector2(1.09f, .82f));
             rj6 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Right_Arm_Top,pos + 100 * 0.625f * new Vector2(1,.82f));

             BuildPart(_Arm_Bottom_Texture, ref _Right_Arm_Bottom_Center, ref _Right_Arm_Bottom, ref _Right_Arm_Bottom_Col, pos + 100 * 0.625f * new Vector2(1.09f, .82f));
             rj7 = JointFactory.Instance.CreateRevoluteJoint(sim, _Right_Arm_Top, _Right_Arm_Bottom, pos + 100 * 0.625f * new Vector2(1.20f, .82f));
             alj7 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Right_Arm_Top, _Right_Arm_Bottom, (float)Math.PI - 2, (float)Math.PI);

             BuildPart(_Leg_Top_Texture, ref _Right_Leg_Top_Center, ref _Right_Leg_Top, ref _Right_Leg_Top_Col, pos + 100 * 0.625f * new Vector2(1, 1.36f));
             rj8 = JointFactory.Instance.CreateRevoluteJoint(sim, _Torso_Body, _Right_Leg_Top, pos + 100 * 0.625f * new Vector2(1, 1.18f));
             alj8 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Torso_Body, _Right_Leg_Top, -2, 1);

             BuildPart(_Leg_Bottom_Texture, ref _Right_Leg_Bottom_Center, ref _Right_Leg_Bottom, ref _Right_Leg_Bottom_Col, pos + 100 * 0.625f * new Vector2(1, 1.72f));
             rj9 = JointFactory.Instance.CreateRevoluteJoint(sim, _Right_Leg_Top, _Right_Leg_Bottom, pos + 100 * 0.625f * new Vector2(1, 1.54f));
             alj9 = JointFactory.Instance.CreateAngleLimitJoint(sim, _Right_Leg_Top, _Right_Leg_Bottom, 0, 2.4f);
             
            
        
        }
        /// <summary>
        /// Removes each built part with its geom, plus the joints that attach it to its parent, and
        /// skips parts that are still null, so a call before Build does nothing. The fields keep
        /// their references after removal.
        /// </summary>
        public void Remove()
        {
            // The torso has no joints of its own to remove; its joints are removed with the head
            // and the limbs.
            if (_Torso_Body != null)
            {
                sim.Remove(_Torso_Body);
                sim.Remove(_Torso_Body_Geom);
            }
            if (_Head != null)
            {
                sim.Remove(_Head);
                sim.Remove(_Head_Col);
                sim.Remove(rj1);
                sim.Remove(alj1);
            }
            if (_Left_Arm_Top != null)
            {
                sim.Remove(_Left_Arm_Top);

                sim.Remove(_Left_Arm_Top_Col);
                sim.Remove(rj2);
            }
            if (_Left_Arm_Bottom != null)
            {
                sim.Remove(_Left_Arm_Bottom);
                sim.Remove(_Left_Arm_Bottom_Col);
                sim.Remove(rj3);
                sim.Remove(alj3);
            }
            if (_Left_Leg_Top != null)
            {
                sim.Remove(_Left_Leg_Top);
                sim.Remove(_Left_Leg_Top_Col);
                sim.Remove(rj4);
                sim.Remove(alj4);
            }
            if (_Left_Leg_Bottom != null)
            {
                sim.Remove(_Left_Leg_Bottom);
                sim.Remove(_Left_Leg_Bottom_Col);
                sim.Remove(rj5);
                sim.Remove(alj5);
            }
            if (_Right_Arm_Top != null)
            {
                sim.Remove(_Right_Arm_Top);
                sim.Remove(_Right_Arm_Top_Col);
                sim.Remove(rj6);
            }
            if (_Right_Arm_Bottom != null)
            {
                sim.Remove(_Right_Arm_Bottom);
                sim.Remove(_Right_Arm_Bottom_Col);
                sim.Remove(rj7);
                sim.Remove(alj7);
            }
            if (_Right_Leg_Top != null)
            {
                sim.Remove(_Right_Leg_Top);
                sim.Remove(_Right_Leg_Top_Col);
                sim.Remove(rj8);
                sim.Remove(alj8);
            }
            if (_Right_Leg_Bottom != null)
            {
                sim.Remove(_Right_Leg_Bottom);
                sim.Remove(_Right_Leg_Bottom_Col);
                sim.Remove(rj9);
                sim.Remove(alj9);
            }
        }
            /// <summary>
            /// Only loads textures and stores references; no physics objects exist until Build. The
            /// simulator arrives by ref, but only its reference is kept.
            /// </summary>
            public PlayerBody(ref PhysicsSimulator thesim, Game1 parent)
        {
            #region LoadPlayers
            Leg_Primary_Color = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\LegTopPrimary");
            Leg_Secondry_Color = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\LegTopSecondry");
            Head_Primary_Color = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\HeadTexturePrimary");
            Head_Secondry_Color = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\HeadTextureSecondry");
            _Torso_Body_Texture = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\TorsoTexture");
            _Head_Texture = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\HeadTexture");
            _Arm_Top_Texture = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\ArmTop");
            _Arm_Bottom_Texture = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\ArmBottem");
            _Leg_Bottom_Texture = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\LegBottem");
            _Leg_Top_Texture = parent.Content.Load<Texture2D>("imgs\\Bikes\\Person\\LegTop");
            #endregion

            sim = thesim;
            Parent = parent;
        }
        /// <summary>
        /// Draws each part at its body position minus offset, rotated by the body's rotation about
        /// the centroid saved by BuildPart. The order is head, left limbs, torso, then right limbs,
        /// all at layer depth 0. Every body is read, so Build must have run.
        /// </summary>
        public void Draw(ref SpriteBatch sb, ref Vector2 offset)
        {
            sb.Draw(_Head_Texture, _Head.Position - offset, null, Color.White, _Head.Rotation, _Head_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Arm_Top_Texture, _Left_Arm_Top.Position - offset, null, Color.White, _Left_Arm_Top.Rotation,
                        _Left_Arm_Top_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Arm_Bottom_Texture, _Left_Arm_Bottom.Position - offset, null, Color.White, _Left_Arm_Bottom.Rotation,
                _Left_Arm_Bottom_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Leg_Top_Texture, _Left_Leg_Top.Position - offset, null, Color.White, _Left_Leg_Top.Rotation,
                _Left_leg_Top_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Leg_Bottom_Texture, _Left_Leg_Bottom.Position - offset, null, Color.White, _Left_Leg_Bottom.Rotation,
               _Left_Leg_Bottom_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Torso_Body_Texture, _Torso_Body.Position - offset, null, Color.White, _Torso_Body.Rotation,
                _Torso_Body_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Arm_Top_Texture, _Right_Arm_Top.Position - offset, null, Color.White, _Right_Arm_Top.Rotation,
                        _Right_Arm_Top_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Arm_Bottom_Texture, _Right_Arm_Bottom.Position - offset, null, Color.White, _Right_Arm_Bottom.Rotation,
                _Right_Arm_Bottom_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Leg_Top_Texture, _Right_Leg_Top.Position - offset, null, Color.White, _Right_Leg_Top.Rotation,
                _Right_Leg_Top_Center, 1f, SpriteEffects.None, 0f);
            sb.Draw(_Leg_Bottom_Texture, _Right_Leg_Bottom.Position - offset, null, Color.White, _Right_Leg_Bottom.Rotation,
               _Right_Leg_Bottom_Center, 1f, SpriteEffects.None, 0f);

        }
        
        
        /// <summary>
        /// Runs for every contact of a rider geom and returns true, so Farseer always keeps the
        /// contact. If the rider part moves faster than 25, it asks for a 0.4 rumble for 200
        /// through SetSRumble. Between 15 and 25 it asks for a 0.2 rumble through SetLRumble
        /// instead; a speed of 20, for example, takes this branch. Slower contacts cause no rumble.
        /// </summary>
        private bool OnCol(Geom geom1, Geom geom2, ContactList list)
        {
            // Acts only when the first geom is tagged and the second is not, so contacts between
            // two tagged geoms are ignored, and so are contacts where the rider geom comes second.
            if (geom1.Tag != null && geom2.Tag == null)
            {
                if(geom1.Tag.ToString() == "rider")
                {
                    // Speed is the length of the rider part's linear velocity, in the simulator's
                    // own units.
                    if (geom1.Body.LinearVelocity.Length() > 25)
                    {
                        Parent.ProfileOne.SetSRumble(0.4f, 200);
                    }
                    else if (geom1.Body.LinearVelocity.Length() > 15)
                    {
                        Parent.ProfileOne.SetLRumble(0.2f, 200);
                    }
                }
            }
            return true;
        }
    }
}
