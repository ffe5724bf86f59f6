/*
 * Simulates the player's motorbike and ragdoll rider in Parent.physicsSimulator, turning control
 * calls into torques and impulses and tracking crashes, score and respawn. BuildBike creates the
 * frame, two shock bodies, two wheels and the joints tying them and the rider together; Reset
 * removes these from the simulator, reloads the selected bike's stats and builds again.
 * Accelerate, ReverseBreak, Break, Boost and the Flip methods raise per-frame flags, so they must
 * run before update each frame, which reads those flags and clears them at its end. Collision
 * callbacks feed grounded state and throw the rider, and Draw renders every part from its body.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Content;
#endregion

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// Most state sits in public fields that callers read or set directly; the tuning fields are
    /// overwritten from Parent._BikeSet by Reset.
    /// </summary>
    public class PlayerClass
    {
        /// <summary>
        /// Defaults only until Reset copies the chosen bike's stats; _Max_Accelaration then becomes
        /// the bike's _Acceleration times 0.625.
        /// </summary>
        public float _Max_Accelaration = 1000000;
        public float _Top_Speed = 100;
        public float _Handleing = 20000;
        public float _Breaking = 1;
        public float _Grip = 10;

        /// <summary>
        /// Run statistics: _Crashes grows on a hard seated impact, _Engine_Blowups when boost heat
        /// overruns, _Time_Spent by seconds in each update, _BonesBroken from impacts while thrown
        /// and on blowups.
        /// </summary>
        public int _Crashes = 0;
        public int _Engine_Blowups = 0;
        public float _Time_Spent = 0;
        public int _Number_Of_Attemps = 0;
        public int _RankingPoints = 0;
        public int _BonesBroken = 0;
        Vector2 startLoc = Vector2.Zero;
        public bool ShowenEndGame = false;
        public bool ShowenPlanetoid = false;

        public bool ShowLongJump = false;
        public bool ShowenFlip = false;
        public bool ShowenBall = false;
        public bool ShowenRotator = false;
        public bool ShowenCoinDash = false;





        /// <summary>
        /// In update it climbs by 0.5 per call while accelerating until it reaches 12, otherwise it
        /// is set to Wheel1's angular velocity; landing a wheel from the air also cuts it by 20%.
        /// </summary>
        public float EngineSpeed = 0;

        public AnimatedTexture2D FlamesAniamtion;

        /// <summary>
        /// Frame position and rotation from the last update in which both wheels had a real contact
        /// since the previous update.
        /// </summary>
        Vector2 LastGroundPos;
        float LastRot;

        /// <summary>
        /// Set by Boost and cleared at the end of every update, so boosting lasts only while Boost
        /// keeps being called. _Is_Boosting_Timer is the heat in milliseconds: it rises while
        /// boosting under Accelerate and drains otherwise, and passing _Max_Boosting_Time blows the
        /// engine.
        /// </summary>
        bool _Is_Boosting = false;
        public float _Is_Boosting_Timer = 0;
        public float _Max_Boosting_Time = 0;
        public float Max_Boost_Power = 1;

        /// <summary>
        /// _Flip_Is_Boosting selects the boost engine sound and rumble in update;
        /// _Flip_Boosting_Timer is raised to 0 if negative when a flip lands.
        /// </summary>
        public bool _Flip_Is_Boosting = false;
        public float _Flip_Boosting_Timer = 0;

        /// <summary>
        /// Cleared by the off-bike timeout in update or by Give_Damage; the next update then
        /// respawns at the checkpoint or reloads the level.
        /// </summary>
        public bool Alive = true;

        Game1 Parent;

        /// <summary>
        /// Folder names indexed by the bike's _TextureId to find its wheel, frame and shock
        /// textures.
        /// </summary>
        public string[] BikesLoc = new string[5] { "Bike1", "Bike2", "Bike3", "Bike4", "Bike5" };

        /// <summary>
        /// Furthest frame X reached while riding with a moving frame; starting at int.MinValue lets
        /// the first tracked position replace it.
        /// </summary>
        public int LastPosX = int.MinValue;

        /// <summary>
        /// Polygon body built by CreateFrame from stored outline data; steering impulses, pushes,
        /// flip tracking and most drawing offsets act on it.
        /// </summary>
        public Body Frame_body;
        public Geom Frame_Collision_Detector;
        LinearSpring sp1;
        LinearSpring sp2;
        Vector2 Frame_Size;
        Vector2 Frame_Center;

        /// <summary>
        /// Ragdoll rider; BuildBike removes and rebuilds it, then pins its torso to the frame.
        /// </summary>
        public PlayerBody Rider;

        /// <summary>
        /// Shock bodies are circles with collisions turned off; revolute joints link the frame to
        /// each shock and each shock to a wheel.
        /// </summary>
        public Body RearShock_body;
        Geom RearShock_Collision_Detector;
        Vector2 RearShock_Size;
        Vector2 RearShock_Center;
        public Body FrontShock_body;
        Geom FrontShock_Collision_Detector;
        Vector2 FrontShock_Size;
        Vector2 FrontShock_Center;

        public Body Wheel1_body;
        public Geom Wheel1_Collision_Detector;
        Vector2 Wheel1_Size;
        Vector2 Wheel1_Center;
        public Body Wheel2_body;
        public Geom Wheel2_Collision_Detector;
        Vector2 Wheel2_Size;
        Vector2 Wheel2_Center;

        /// <summary>
        /// Circle created by CreateDeathCheck; its collisions go to OnDeathCheck.
        /// </summary>
        Body Death_Body;
        Geom Death_Col;
        Vector2 Death_Center;

        System.Random Rd = new System.Random();

        /// <summary>
        /// Each Draw pushes both wheels' Y positions, and wheel1tot and wheel2tot hold running sums
        /// of the queued values; BuildBike empties both.
        /// </summary>
        Queue<float> wheel1queue = new Queue<float>();
        Queue<float> wheel2queue = new Queue<float>();

        /// <summary>
        /// Angle limit joints created with infinite limits between Wheel1 and each shock; Reset
        /// removes them before rebuilding.
        /// </summary>
        AngleLimitJoint DiskBreak1;
        AngleLimitJoint DiskBreak2;

        /// <summary>
        /// After a checkpoint respawn FlashingTimer counts down from 1000 ms while Flasher counts
        /// up and wraps at 250; Draw shows the bike only while Flasher is under 125, so it blinks
        /// 125 ms on and 125 ms off for one second.
        /// </summary>
        float FlashingTimer;
        public float Flasher;

        /// <summary>
        /// Sum of landed flips; update adds distance/2π + 0.35 per qualifying landing and Reset
        /// sets it back to 0.
        /// </summary>
        public float Flip_Counter = 0;

        public Texture2D TextureFrame;
        public Texture2D TextureWheels;
        public Texture2D TextureShock;

        /// <summary>
        /// HaveRest stays false until the first Reset, so until then the front wheel's contact
        /// angle is not turned by π. The rider must exist before BuildBike, which removes, rebuilds
        /// and pins it.
        /// </summary>
        public PlayerClass(Game1 theparent, Vector2 pos)
        {
            HaveRest = false;
            Parent = theparent;
            Rider = new PlayerBody(ref Parent.physicsSimulator, Parent);
            BuildBike(pos);
            FlamesAniamtion = new AnimatedTexture2D(Parent.Content.Load<Texture2D>("imgs\\Bikes\\flames"), 4, 30);
            Score = 0;
        }

        /// <summary>
        /// Rebuilds the bike at pos with the current selection's stats. While the frame is not
        /// static, Wheely mode takes 50 points off the score and other modes zero it; a static
        /// frame leaves the score as it is. Old bodies, geoms and stored joints are taken out of
        /// the simulator before BuildBike so the previous bike is not simulated alongside the new
        /// one.
        /// </summary>
        public void Reset(Vector2 pos)
        {
            TurningLightOn = false;
            if (!Frame_body.IsStatic)
            {
                if (Parent.GameMode_Wheely)
                {
                    Score -= 50;
                }
                else
                {
                    Score = 0;
                }
            }
            numberofsoundeffect = 0;
            EngineSpeed = 0;
            Last_Ground_Angle = 0;
            Got_Last_Angle = false;
            Flip_Counter = 0;
            // Stats are copied here rather than read live, and _Max_Accelaration uses the same
            // 0.625 factor as every part offset in BuildBike.
            _Max_Accelaration = Parent._BikeSet[Parent.Menus.CurrentBike]._Acceleration * 0.625f;
            _Max_Boosting_Time = Parent._BikeSet[Parent.Menus.CurrentBike]._Boost_Length;
            Max_Boost_Power = Parent._BikeSet[Parent.Menus.CurrentBike]._Boost_Power;
            _Top_Speed = Parent._BikeSet[Parent.Menus.CurrentBike]._Top_Speed;
            _Handleing = Parent._BikeSet[Parent.Menus.CurrentBike]._Handling;
            _Breaking = Parent._BikeSet[Parent.Menus.CurrentBike]._Breaking;
            _Grip = Parent._BikeSet[Parent.Menus.CurrentBike]._Grip;

            // From now on OnWheelCollison turns the front wheel's contact angle by π.
            HaveRest = true;
            Alive = true;
            Parent.physicsSimulator.Remove(Wheel1_body);
            Parent.physicsSimulator.Remove(Wheel2_body);
            Parent.physicsSimulator.Remove(Wheel1_Collision_Detector);
            Parent.physicsSimulator.Remove(Wheel2_Collision_Detector);


            Parent.physicsSimulator.Remove(Frame_body);
            Parent.physicsSimulator.Remove(Frame_Collision_Detector);
            Parent.physicsSimulator.Remove(RearShock_body);
            Parent.physicsSimulator.Remove(RearShock_Collision_Detector);
            Parent.physicsSimulator.Remove(FrontShock_body);
            Parent.physicsSimulator.Remove(FrontShock_Collision_Detector);
            if (rj1 != null)
                Parent.physicsSimulator.Remove(rj1);
            if (rj2 != null)
                Parent.physicsSimulator.Remove(rj2);
            if (rj4 != null)
                Parent.physicsSimulator.Remove(rj4);
            if (sp1 != null)
                Parent.physicsSimulator.Remove(sp1);
            if (sp2 != null)
                Parent.physicsSimulator.Remove(sp2);
            if (alj1 != null)
                Parent.physicsSimulator.Remove(alj1);
            if (alj2 != null)
                Parent.physicsSimulator.Remove(alj2);
            if (alj3 != null)
                Parent.physicsSimulator.Remove(alj3);
            if (aj2 != null)
                Parent.physicsSimulator.Remove(aj2);
            if (aj3 != null)
                Parent.physicsSimulator.Remove(aj3);
            if (aj4 != null)
                Parent.physicsSimulator.Remove(aj4);
            if (aj5 != null)
                Parent.physicsSimulator.Remove(aj5);
            if (aj6 != null)
                Parent.physicsSimulator.Remove(aj6);
            if (aj7 != null)
                Parent.physicsSimulator.Remove(aj7);
            if (aj8 != null)
                Parent.physicsSimulator.Remove(aj8);
            if (aj9 != null)
                Parent.physicsSimulator.Remove(aj9);
            if (aj10 != null)
                Parent.physicsSimulator.Remove(aj10);
            if (DiskBreak1 != null)
                Parent.physicsSimulator.Remove(DiskBreak1);
            if (DiskBreak2 != null)
                Parent.physicsSimulator.Remove(DiskBreak2);

            // Boost heat is cleared after rebuilding, so a respawn starts with a cool engine.
            BuildBike(pos);


            _Is_Boosting = false;
            _Is_Boosting_Timer = 0;
        }

        /// <summary>
        /// Clears heat only; _Is_Boosting is left alone and update clears it anyway.
        /// </summary>
        public void ResetBoost()
        {
            _Is_Boosting_Timer = 0;
        }

        /// <summary>
        /// Adds a free circle whose radius is half the sprite width, with friction 0.2 and
        /// rotational drag 0.1. Like the bike parts it sits in Cat10 and collides with all but Cat1
        /// and Cat10, so it ignores the bike itself; its contacts go to OnDeathCheck, which may
        /// throw the rider.
        /// </summary>
        public void CreateDeathCheck(Vector2 Pos, int mass, float inRotation, Texture2D sprite)
        {
            Vector2 Size = new Vector2(sprite.Width, sprite.Height);
            Death_Center = Size / 2;
            Death_Body = BodyFactory.Instance.CreateCircleBody(Parent.physicsSimulator, sprite.Width / 2, mass);
            Death_Col = GeomFactory.Instance.CreateCircleGeom(Parent.physicsSimulator, Death_Body, sprite.Width / 2, 16);
            Death_Body.Position = Pos;
            Death_Body.Rotation = inRotation;
            Death_Col.FrictionCoefficient = 0.2f;
            Parent.physicsSimulator.Add(Death_Body);
            Parent.physicsSimulator.Add(Death_Col);
            Death_Body.RotationalDragCoefficient = 0.1f;
            Death_Col.CollidesWith = CollisionCategory.All & ~(CollisionCategory.Cat1 | CollisionCategory.Cat10);
            Death_Col.CollisionCategories = CollisionCategory.Cat10;
            Death_Col.OnCollision += new CollisionEventHandler(OnDeathCheck);
        }

        /// <summary>
        /// Builds rider, shocks, wheels and frame around pos before any joint, because the joints
        /// need all bodies in place. Offsets are sprite pixels times 0.625: the rider goes to pos -
        /// (40,130)*0.625 = pos - (25, 81.25). The frame is left static.
        /// </summary>
        public void BuildBike(Vector2 pos)
        {
            LastPosX = int.MinValue;
            Rider.Remove();
            Rider.Build(pos - new Vector2(40, 130) * 0.625f);

            wheel1tot = 0;
            wheel2tot = 0;
            wheel1queue.Clear();
            wheel2queue.Clear();
            // With an empty bike slot the Bike1 textures and default wheel layout are used;
            // otherwise the folder comes from BikesLoc[_TextureId].
            if (Parent._BikeSet[Parent.Menus.CurrentBike] != null)
            {
                TextureWheels = Parent.Content.Load<Texture2D>("imgs\\Bikes\\" + BikesLoc[Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId] + "\\Wheel small");
                TextureFrame = Parent.Content.Load<Texture2D>("imgs\\Bikes\\" + BikesLoc[Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId] + "\\Bike small");
                TextureShock = Parent.Content.Load<Texture2D>("imgs\\Bikes\\" + BikesLoc[Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId] + "\\shock");
                // The rear shock gets the frame texture only for its size, which sets its radius.
                CreateRearShock(new Vector2(90, 53) * 0.625f + pos, 250, TextureFrame);
                CreateFrontShock(new Vector2(110, 40) * 0.625f + pos, 250, TextureShock);
                // Bikes 2, 3 and 4 place the wheels to match their art, the rest share one layout;
                // bike 3 puts Wheel1 at (22,44)*0.625 = (13.75, 27.5) from pos.
                if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 2)
                    CreateWheels(new Vector2(27, 35) * 0.625f + pos, new Vector2(122, 28) * 0.625f + pos, 100, TextureWheels);
                else if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 3)
                    CreateWheels(new Vector2(22, 44) * 0.625f + pos, new Vector2(127, 31) * 0.625f + pos, 100, TextureWheels);
                else if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 4)
                    CreateWheels(new Vector2(22, 32) * 0.625f + pos, new Vector2(127, 31) * 0.625f + pos, 100, TextureWheels);
                else
                    CreateWheels(new Vector2(22, 30) * 0.625f + pos, new Vector2(127, 31) * 0.625f + pos, 100, TextureWheels);
            }
            else
            {
                TextureWheels = Parent.Content.Load<Texture2D>("imgs\\Bikes\\Bike1\\Wheel small");
                TextureFrame = Parent.Content.Load<Texture2D>("imgs\\Bikes\\Bike1\\Bike small");
                TextureShock = Parent.Content.Load<Texture2D>("imgs\\Bikes\\Bike1\\shock");
                CreateRearShock(new Vector2(90, 53) * 0.625f + pos, 250, TextureFrame);
                CreateFrontShock(new Vector2(110, 40) * 0.625f + pos, 250, TextureShock);
                CreateWheels(new Vector2(22, 30) * 0.625f + pos, new Vector2(127, 31) * 0.625f + pos, 100, TextureWheels);
            }

            if (Parent._BikeSet[Parent.Menus.CurrentBike] != null)
            {
                // Bike 1 gets a frame mass of 520, every other case 500.
                if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 1)
                    CreateFrame(new Vector2(75, 00) * 0.625f + pos, 520, TextureFrame);
                else
                    CreateFrame(new Vector2(75, 00) * 0.625f + pos, 500, TextureFrame);
            }
            else
            {
                CreateFrame(new Vector2(75, 00) * 0.625f + pos, 500, TextureFrame);
            }
            // While the frame stays static, update reports no ground contact and skips LastPosX,
            // and Reset leaves the score untouched.
            Frame_body.IsStatic = true;

            // Each shock is pinned to the frame at a pivot; alj1 keeps the rear shock's angle
            // relative to the frame within 0.1 to 0.6 rad and alj2 the front within -0.4 to 0, and
            // the opposite impulses in update press the shocks against these limits as suspension.
            rj1 = JointFactory.Instance.CreateRevoluteJoint(Parent.physicsSimulator, Frame_body, RearShock_body, new Vector2(51, 30) * 0.625f + pos);
            rj2 = JointFactory.Instance.CreateRevoluteJoint(Parent.physicsSimulator, Frame_body, FrontShock_body, new Vector2(100, 25) * 0.625f + pos);

            alj1 = JointFactory.Instance.CreateAngleLimitJoint(Parent.physicsSimulator, Frame_body, RearShock_body, 0.1f, 0.6f);
            alj2 = JointFactory.Instance.CreateAngleLimitJoint(Parent.physicsSimulator, Frame_body, FrontShock_body, -0.4f, 0.0f);


            DiskBreak1 = JointFactory.Instance.CreateAngleLimitJoint(Parent.physicsSimulator, Wheel1_body, RearShock_body, float.NegativeInfinity, float.PositiveInfinity);
            DiskBreak2 = JointFactory.Instance.CreateAngleLimitJoint(Parent.physicsSimulator, Wheel1_body, FrontShock_body, float.NegativeInfinity, float.PositiveInfinity);


            // Each wheel is pinned to its shock at its own centre, so it spins freely about its
            // axle.
            rj4 = JointFactory.Instance.CreateRevoluteJoint(Parent.physicsSimulator, RearShock_body, Wheel1_body, Wheel1_body.Position);
            rj5 = JointFactory.Instance.CreateRevoluteJoint(Parent.physicsSimulator, FrontShock_body, Wheel2_body, Wheel2_body.Position);
            // Texture set 3 halves wheel friction, so grip 10 gives 5; zero restitution keeps the
            // wheels from bouncing.
            if (Parent.Level_Editor_Texture_Set == 3)
            {
                Wheel1_Collision_Detector.FrictionCoefficient = _Grip / 2;
                Wheel1_Collision_Detector.RestitutionCoefficient = 0.0f;
                Wheel2_Collision_Detector.FrictionCoefficient = _Grip / 2;
                Wheel2_Collision_Detector.RestitutionCoefficient = 0.0f;
            }
            else
            {
                Wheel1_Collision_Detector.FrictionCoefficient = _Grip;
                Wheel1_Collision_Detector.RestitutionCoefficient = 0.0f;
                Wheel2_Collision_Detector.FrictionCoefficient = _Grip;
                Wheel2_Collision_Detector.RestitutionCoefficient = 0.0f;
            }

            // OnWheelCollison reads the "wheel1" and "wheel2" tags to tell which wheel touched.
            Wheel1_Collision_Detector.Tag = "wheel1";
            Wheel2_Collision_Detector.Tag = "wheel2";
            Frame_Collision_Detector.Tag = "bike";
            RearShock_Collision_Detector.Tag = "shock";
            FrontShock_Collision_Detector.Tag = "shock";
            Wheel1_Collision_Detector.OnCollision += new CollisionEventHandler(OnWheelCollison);
            Wheel2_Collision_Detector.OnCollision += new CollisionEventHandler(OnWheelCollison);

            // The torso is pinned to the frame at its own position and alj3 holds their relative
            // angle at -0.4; aj2 to aj10 pose the limbs at fixed target angles. Throwing the rider
            // removes these joints so the ragdoll falls free.
            Rider_To_Bike_J1 = JointFactory.Instance.CreateRevoluteJoint(Parent.physicsSimulator, Rider._Torso_Body, Frame_body, Rider._Torso_Body.Position - new Vector2(0, 0));
            Rider_To_Bike_J1.Softness = 0;
            alj3 = JointFactory.Instance.CreateAngleLimitJoint(Parent.physicsSimulator, Rider._Torso_Body, Frame_body, -0.4f, -0.4f);
            alj3.Softness = 0;
            alj3.BiasFactor = 0.3f;
            aj2 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Left_Leg_Top);
            aj2.TargetAngle = -2;
            aj3 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Left_Leg_Top, Rider._Left_Leg_Bottom);
            aj3.TargetAngle = 1;
            aj4 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Right_Leg_Top);
            aj4.TargetAngle = -2;
            aj5 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Left_Leg_Top, Rider._Right_Leg_Bottom);
            aj5.TargetAngle = 1;

            aj6 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Head);
            aj6.TargetAngle = 0;
            aj7 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Left_Arm_Top);
            aj7.TargetAngle = 0;
            aj8 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Left_Arm_Bottom);
            aj8.TargetAngle = 2.5f;
            aj9 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Right_Arm_Top);
            aj9.TargetAngle = 0;
            aj10 = JointFactory.Instance.CreateAngleJoint(Parent.physicsSimulator, Rider._Torso_Body, Rider._Right_Arm_Bottom);
            aj10.TargetAngle = 2.5f;



            // Leg geometries stay off while seated and are turned back on when the rider is
            // thrown. Head contacts go to OnDeathCheck.
            Rider._Left_Leg_Bottom_Col.CollisionEnabled = false;
            Rider._Left_Leg_Top_Col.CollisionEnabled = false;
            Rider._Right_Leg_Bottom_Col.CollisionEnabled = false;
            Rider._Right_Leg_Top_Col.CollisionEnabled = false;
            Rider._Head_Col.OnCollision += new CollisionEventHandler(OnDeathCheck);
            _Off_Bike = false;
            _Off_Bike_Timer = 0;
        }

        #region Collisionstuff

        /// <summary>
        /// Wheel collision handler. Contacts with separation above 5 or above 3 give a short
        /// rumble. A "hurt" tagged geom throws the rider. Ground state is set from the contact, and
        /// true is returned so the contact is kept.
        /// </summary>
        private bool OnWheelCollison(Geom geom1, Geom geom2, ContactList list)
        {
            if (Math.Abs(list[0].Separation) > 5)
                Parent.ProfileOne.SetSRumble(0.3f, 200);
            else if (Math.Abs(list[0].Separation) > 3)
                Parent.ProfileOne.SetSRumble(0.2f, 200);
            // _Off_Bike_Timer restarts only if the rider was still seated, so repeated hurt
            // contacts don't stretch the 30 s timeout.
            if (geom2.Tag != null && geom2.Tag == "hurt")
            {
                if (Rider_To_Bike_J1 != null)
                    Parent.physicsSimulator.Remove(Rider_To_Bike_J1);

                if (alj3 != null)
                    Parent.physicsSimulator.Remove(alj3);
                if (aj2 != null)
                    Parent.physicsSimulator.Remove(aj2);
                if (aj3 != null)
                    Parent.physicsSimulator.Remove(aj3);
                if (aj4 != null)
                    Parent.physicsSimulator.Remove(aj4);
                if (aj5 != null)
                    Parent.physicsSimulator.Remove(aj5);

                if (aj6 != null)
                    Parent.physicsSimulator.Remove(aj6);
                if (aj7 != null)
                    Parent.physicsSimulator.Remove(aj7);
                if (aj8 != null)
                    Parent.physicsSimulator.Remove(aj8);
                if (aj9 != null)
                    Parent.physicsSimulator.Remove(aj9);
                if (aj10 != null)
                    Parent.physicsSimulator.Remove(aj10);
                Rider._Left_Leg_Bottom_Col.CollisionEnabled = true;
                Rider._Left_Leg_Top_Col.CollisionEnabled = true;
                Rider._Right_Leg_Bottom_Col.CollisionEnabled = true;
                Rider._Right_Leg_Top_Col.CollisionEnabled = true;

                if (_Off_Bike == false)
                    _Off_Bike_Timer = 0;
                _Off_Bike = true;

            }

            // Counts updates since the last wheel contact; update adds 1 per call.
            timer = 0;

            //wheel1 in ground
            if ((geom1.Tag == "wheel1" && geom2.Tag == null) || geom2.Tag == "platform")
            {
                if (!Wheel1_Grounded)
                    EngineSpeed *= 0.8f;

                _Acutual_Wheel1_Ground = true;

                Wheel1_Grounded = true;
                Vector2 normal = list[0].Normal;
                Wheel1_Normal_Contact = (float)Math.Atan2(normal.Y, normal.X);
                Wheel1_Grounded_Time = 0;

                if (Wheel1_Normal_Contact < 0)
                    Wheel1_Normal_Contact += MathHelper.TwoPi;
                // Records whether the body under Wheel1 is static.
                staticbody = geom2.Body.IsStatic;
            }
            // Every Wheel2 contact counts as ground, with no tag check. After a Reset the angle is
            // turned by π before wrapping: -π/2 becomes π/2.
            if (geom1.Tag == "wheel2")
            {
                _Acutual_Wheel2_Ground = true;
                Wheel2_Grounded_Time = 0;
                Wheel2_Grounded = true;
                Vector2 normal = list[0].Normal;
                Wheel2_Normal_Contact = (float)Math.Atan2(normal.Y, normal.X);
                if (HaveRest) Wheel2_Normal_Contact += MathHelper.Pi;
                if (Wheel2_Normal_Contact < 0)
                    Wheel2_Normal_Contact += MathHelper.TwoPi;
            }

            return true;
        }

        /// <summary>
        /// Keeps every frame contact.
        /// </summary>
        private bool OnFrameCol(Geom geom1, Geom geom2, ContactList list)
        {
            return true;
        }

        /// <summary>
        /// Radius is half the sprite width. Collisions are off and it collides with nothing, so it
        /// only carries mass and joint pivots.
        /// </summary>
        private void CreateRearShock(Vector2 Pos1, int mass, Texture2D sprite)
        {
            RearShock_Size = new Vector2(sprite.Width, sprite.Height);
            RearShock_Center = RearShock_Size / 2;


            RearShock_body = BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            RearShock_Collision_Detector = GeomFactory.Instance.CreateCircleGeom(RearShock_body, sprite.Width / 2, 64);
            RearShock_body.Position = Pos1;

            RearShock_body.IsStatic = false;
            Parent.physicsSimulator.Add(RearShock_body);
            Parent.physicsSimulator.Add(RearShock_Collision_Detector);
            RearShock_Collision_Detector.CollisionCategories =CollisionCategory.Cat10;
            RearShock_Collision_Detector.CollidesWith = CollisionCategory.None;
            RearShock_Collision_Detector.CollisionEnabled = false;
        }

        /// <summary>
        /// Same as the rear shock but starts rotated -0.3 rad, inside alj2's -0.4 to 0 range.
        /// </summary>
        private void CreateFrontShock(Vector2 Pos1, int mass,Texture2D sprite)
        {
            FrontShock_Size = new Vector2(sprite.Width, sprite.Height);
            FrontShock_Center = FrontShock_Size / 2;
            FrontShock_body = BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            FrontShock_Collision_Detector = GeomFactory.Instance.CreateCircleGeom(FrontShock_body, sprite.Width / 2, 64);
            FrontShock_body.Position = Pos1;
            FrontShock_body.IsStatic = false;
            FrontShock_body.Rotation = -0.3f;
            Parent.physicsSimulator.Add(FrontShock_body);
            Parent.physicsSimulator.Add(FrontShock_Collision_Detector);
            FrontShock_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;
            FrontShock_Collision_Detector.CollidesWith = CollisionCategory.None;
            FrontShock_Collision_Detector.CollisionEnabled = false;
        }

        /// <summary>
        /// Both wheels share sprite, radius and mass: Wheel1 at Pos1, Wheel2 at Pos2. Cat10 with a
        /// mask excluding Cat1 and Cat10 lets them hit the ground but not each other, the frame or
        /// the death check.
        /// </summary>
        private void CreateWheels(Vector2 Pos1, Vector2 Pos2, int mass,Texture2D sprite)
        {
            // Create a circle
            Wheel1_Size = new Vector2(sprite.Width, sprite.Height);
            Wheel1_Center = Wheel1_Size / 2;
            Wheel1_body = BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            Wheel1_Collision_Detector = GeomFactory.Instance.CreateCircleGeom(Wheel1_body, sprite.Width / 2, 64);
            Wheel1_body.Position = Pos1;
            Wheel1_body.IsStatic = false;
            Wheel2_Size = new Vector2(sprite.Width, sprite.Height);
            Wheel2_Center = Wheel2_Size / 2;
            Wheel2_body = BodyFactory.Instance.CreateCircleBody(sprite.Width / 2, mass);
            Wheel2_Collision_Detector = GeomFactory.Instance.CreateCircleGeom(Wheel2_body, sprite.Width / 2, 64);
            Wheel2_body.Position = Pos2;
            Wheel2_body.IsStatic = false;
            Parent.physicsSimulator.Add(Wheel1_body);
            Parent.physicsSimulator.Add(Wheel1_Collision_Detector);
            Parent.physicsSimulator.Add(Wheel2_body);
            Parent.physicsSimulator.Add(Wheel2_Collision_Detector);
            Wheel1_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;
            Wheel1_Collision_Detector.CollidesWith = CollisionCategory.All & ~(CollisionCategory.Cat1 | CollisionCategory.Cat10);
            Wheel2_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;
            Wheel2_Collision_Detector.CollidesWith = CollisionCategory.All & ~(CollisionCategory.Cat1 | CollisionCategory.Cat10);
        }

        /// <summary>
        /// Reads an XML-serialised uint[] from vertsdata\bikes\bike&lt;id&gt; under the content
        /// root (bike0 when the slot is empty) and builds the frame polygon from it with the
        /// sprite's width and height. The polygon's centroid becomes the draw origin.
        /// </summary>
        private void CreateFrame(Vector2 Pos, int mass,Texture2D sprite)
        {
            Frame_Size = new Vector2(sprite.Width, sprite.Height);
            
            uint[] data = new uint[sprite.Width * sprite.Height];
            System.IO.Stream stream;
            if(Parent._BikeSet[Parent.Menus.CurrentBike]!=null)
                stream = TitleContainer.OpenStream(Parent.Content.RootDirectory + "\\vertsdata\\bikes\\bike" + Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId.ToString());
            else
                stream = TitleContainer.OpenStream(Parent.Content.RootDirectory + "\\vertsdata\\bikes\\bike" + 0);
            XmlSerializer sw = new XmlSerializer(typeof(uint[]));
            data = (uint[])sw.Deserialize(stream);
            stream.Close();
            Vertices te = Vertices.CreatePolygon(data, sprite.Width, sprite.Height);
            Frame_Center = te.GetCentroid();
            Frame_body = BodyFactory.Instance.CreatePolygonBody(te, mass);
            Frame_Collision_Detector = GeomFactory.Instance.CreatePolygonGeom(Frame_body,te,0);
            Frame_body.Position = Pos;
            Parent.physicsSimulator.Add(Frame_body);
            Parent.physicsSimulator.Add(Frame_Collision_Detector);
            //Creating the collision for the frame
            Frame_Collision_Detector.CollisionCategories = CollisionCategory.Cat10;
            Frame_Collision_Detector.CollidesWith = CollisionCategory.All & ~(CollisionCategory.Cat1 | CollisionCategory.Cat10);
            // Inertia is set straight from mass, and rotational drag ends at 0.1 × mass × 10, so a
            // 500 mass frame gets drag 500.
            Frame_body.MomentOfInertia = Frame_body.Mass * 29044 / 6;
            Frame_body.RotationalDragCoefficient = 0.1f * Frame_body.Mass;
            Frame_body.RotationalDragCoefficient*=10;
            Frame_Collision_Detector.OnCollision += new CollisionEventHandler(OnFrameCol);
        }

        /// <summary>
        /// Head and death-check handler. While thrown and numberofsoundeffect is under 60, each
        /// contact adds |separation|/2 truncated to bones: separation -5 adds 2. A live, seated
        /// rider touching a geom with collision response and separation beyond 1.5 counts a crash
        /// and is thrown. Returns true in all cases.
        /// </summary>
        private bool OnDeathCheck(Geom geom1, Geom geom2, ContactList list)
        {
            if (_Off_Bike && numberofsoundeffect < 60)
            {
                _BonesBroken += (int)(Math.Abs(list[0].Separation / 2));
            }
            if (geom2.CollisionResponseEnabled && Alive && !_Off_Bike && Math.Abs(list[0].Separation) > 1.5f)
            {
                _Crashes++;
                if (Rider_To_Bike_J1 != null)
                    Parent.physicsSimulator.Remove(Rider_To_Bike_J1);
                if (alj3 != null)
                    Parent.physicsSimulator.Remove(alj3);
                if (aj2 != null)
                    Parent.physicsSimulator.Remove(aj2);
                if (aj3 != null)
                    Parent.physicsSimulator.Remove(aj3);
                if (aj4 != null)
                    Parent.physicsSimulator.Remove(aj4);
                if (aj5 != null)
                    Parent.physicsSimulator.Remove(aj5);

                if (aj6 != null)
                    Parent.physicsSimulator.Remove(aj6);
                if (aj7 != null)
                    Parent.physicsSimulator.Remove(aj7);
                if (aj8 != null)
                    Parent.physicsSimulator.Remove(aj8);
                if (aj9 != null)
                    Parent.physicsSimulator.Remove(aj9);
                if (aj10 != null)
                    Parent.physicsSimulator.Remove(aj10);
                Rider._Left_Leg_Bottom_Col.CollisionEnabled = true;
                Rider._Left_Leg_Top_Col.CollisionEnabled = true;
                Rider._Right_Leg_Bottom_Col.CollisionEnabled = true;
                Rider._Right_Leg_Top_Col.CollisionEnabled = true;

                _Off_Bike = true;
                _Off_Bike_Timer = 0;
            }
            return true;
        }
        #endregion

        #region bike code
        /// <summary>
        /// Drives Wheel1 toward a target spin. amount shrinks as the wheel speeds up: ω/top above
        /// 0.15 gives ×0.4, above 0.05 gives ×0.7. Nothing happens if Break already ran this frame.
        /// Boosting multiplies amount and target by Max_Boost_Power, caps the target at 1.2 × top,
        /// and adds frame milliseconds to heat.
        /// </summary>
        public void Accelerate(float amount)
        {
            Wheel1_body.MomentOfInertia = 31250;
            Wheel2_body.MomentOfInertia = 31250;
            if (Wheel1_body.AngularVelocity / _Top_Speed > 0.15f)
                amount *= 0.4f;
            else if (Wheel1_body.AngularVelocity / _Top_Speed > 0.05f)
                amount *= 0.7f;
            if (!Breaking)
            {
                float AmunttoApply = amount;
                if (_Is_Boosting == true)
                {
                    FlamesAniamtion.animate = true;
                    AmunttoApply *= Max_Boost_Power;
                    _Is_Boosting_Timer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                }

                float CurrentTopSpeed = _Top_Speed;

                if (_Is_Boosting == true)
                {
                    CurrentTopSpeed *= Max_Boost_Power;
                    if (CurrentTopSpeed > _Top_Speed * 1.2f) CurrentTopSpeed = _Top_Speed * 1.2f;
                }

                // Spin is ω × 10. On the ground torque falls linearly to zero at the target: top
                // 100, ω 4 gives spin 40 and torque max × amount × 0.6. In the air the target is
                // 30% with an extra ×0.1: spin 10 gives max × amount × (20/100) × 0.1 = 0.02 of
                // it.
                float Current_WheelSpin = Wheel1_body.AngularVelocity;
                Current_WheelSpin *= 10;
                if (Wheel1_Grounded == true)
                {
                    if (Current_WheelSpin < CurrentTopSpeed)
                        Wheel1_body.ApplyTorque(_Max_Accelaration * AmunttoApply * ((CurrentTopSpeed - Current_WheelSpin) / CurrentTopSpeed));

                }
                else
                {
                    if (Current_WheelSpin < CurrentTopSpeed * 0.3f)
                        Wheel1_body.ApplyTorque(_Max_Accelaration * AmunttoApply * ((CurrentTopSpeed * 0.3f - Current_WheelSpin) / CurrentTopSpeed * 0.1f));
                }
                _Is_Acclelerating = true;
            }

        }
        /// <summary>
        /// Same as Accelerate(amount) but the target is scaled by multiplyer before boost; the cap
        /// stays 1.2 × unscaled top, so multiplyer 0.5 with boost 3 gives 150, cut to 120.
        /// </summary>
        public void Accelerate(float amount,float multiplyer)
        {
            Wheel1_body.MomentOfInertia = 31250;
            Wheel2_body.MomentOfInertia = 31250;
            if (Wheel1_body.AngularVelocity / _Top_Speed > 0.15f)
                amount *= 0.4f;
            else if (Wheel1_body.AngularVelocity / _Top_Speed > 0.05f)
                amount *= 0.7f;
            if (!Breaking)
            {
                float AmunttoApply = amount;
                if (_Is_Boosting == true)
                {
                    FlamesAniamtion.animate = true;
                    AmunttoApply *= Max_Boost_Power;
                    _Is_Boosting_Timer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                }

                float CurrentTopSpeed = _Top_Speed*multiplyer;

                if (_Is_Boosting == true)
                {
                    CurrentTopSpeed *= Max_Boost_Power;
                    if (CurrentTopSpeed > _Top_Speed * 1.2f) CurrentTopSpeed = _Top_Speed * 1.2f;
                }

                float Current_WheelSpin = Wheel1_body.AngularVelocity;
                Current_WheelSpin*= 10;
                if (Wheel1_Grounded == true)
                {
                    if (Current_WheelSpin < CurrentTopSpeed)
                        Wheel1_body.ApplyTorque(_Max_Accelaration * AmunttoApply * ((CurrentTopSpeed - Current_WheelSpin) / CurrentTopSpeed));

                }
                else
                {
                    if (Current_WheelSpin < CurrentTopSpeed * 0.3f)
                        Wheel1_body.ApplyTorque(_Max_Accelaration * AmunttoApply * ((CurrentTopSpeed * 0.3f - Current_WheelSpin) / CurrentTopSpeed * 0.1f));
                }
                _Is_Acclelerating = true;
            }

        }

        /// <summary>
        /// Reverse torque of 0.55 × max is applied only while ω is above -top/10; top 100 stops
        /// pushing at -10.
        /// </summary>
        public void Reverse()
        {
            if (Wheel1_body.AngularVelocity > -(_Top_Speed / 10))
            {
                Wheel1_body.ApplyTorque(-_Max_Accelaration * 0.55f);
            }
            Wheel1_body.MomentOfInertia = 31250;
            Wheel2_body.MomentOfInertia = 31250;
            _Is_Reversing = true;
        }

        /// <summary>
        /// Reverses once already reversing, or when Wheel1 is grounded and |ω| is under 0.02;
        /// otherwise brakes. Holding it therefore stops the bike, then backs it up.
        /// </summary>
        public void ReverseBreak(float amount)
        {
            if (_Is_Reversing==true || (Wheel1_Grounded == true && Math.Abs(Wheel1_body.AngularVelocity) < 0.02f))
            {
                if (Wheel1_body.AngularVelocity > -(_Top_Speed / 10))
                {
                    Wheel1_body.ApplyTorque(-_Max_Accelaration * 0.55f * amount);
                }
                _Is_Reversing = true;
                Wheel1_body.MomentOfInertia = 31250;
                Wheel2_body.MomentOfInertia = 31250;
                return;
            }

            Break(amount);
        }

        /// <summary>
        /// Clears wheel torques and scales angular velocities directly. With amount 1 and _Breaking
        /// 1 the factors are 0.75 for Wheel1 and 0.55 for Wheel2; when both |ω| are under 1 they
        /// become 0.4 and 0.6, and under 0.1 both 0.9. Breaking then blocks Accelerate and lets
        /// update lock slow wheels.
        /// </summary>
        public void Break(float amount)
        {
            amount *= _Breaking;
            float Break1 = 1 - 0.25f * amount;
            float Break2 = 1 - 0.45f * amount;
            Wheel1_body.ClearTorque();
            Wheel2_body.ClearTorque();

            if (Math.Abs(Wheel1_body.AngularVelocity) < 1f * amount && Math.Abs(Wheel2_body.AngularVelocity) < 1f * amount)
            {
                Break1 = 1 - 0.6f * amount;
                Break2 = 1 - 0.4f * amount;
            }
            if (Math.Abs(Wheel1_body.AngularVelocity) < 0.1 * amount && Math.Abs(Wheel2_body.AngularVelocity) < 0.1 * amount)
            {
                Break1 = 1 - 0.1f * amount;
                Break2 = 1 - 0.1f * amount;
            }
            Wheel1_body.AngularVelocity *= Break1;
            Wheel2_body.AngularVelocity *= Break2;
            Breaking = true;
        }

        /// <summary>
        /// Requests boost for this frame only; off the bike or with no boost time it does nothing.
        /// </summary>
        public void Boost()
        {
            if (!_Off_Bike && _Max_Boosting_Time>0)
                _Is_Boosting = true;
        }

        
        /// <summary>
        /// Per-frame step, to be called after the input methods; it reads their flags and clears
        /// them at its end.
        /// </summary>
        public void update(ref GameTime time)
        {
            // Heat ratio; above 0.6 while seated it shakes the camera by 11 × ratio, so 0.8 gives
            // 8.8.
            float Remaoinging = _Is_Boosting_Timer / _Max_Boosting_Time;
            if (Remaoinging > 0.6f &&  _Off_Bike == false )
            {
                Parent.camera.ShakeCam(10, 11 * Remaoinging);
            }
            _Time_Spent += (float)time.ElapsedGameTime.TotalSeconds;
            if (timesincelastplayeffet > 0) timesincelastplayeffet -= (float)time.ElapsedGameTime.TotalMilliseconds;
            //Traking flips
            
            if (!Grounded)
            {
                if (!Got_Last_Angle)
                {
                    Got_Last_Angle = true;
                    Last_Ground_Angle = Frame_body.TotalRotation;
                }
            }
            else
            {
                if (Got_Last_Angle)
                {
                    Got_Last_Angle = false;
                    float L = MathHelper.Distance(Last_Ground_Angle, Frame_body.TotalRotation);
                    if ((L / MathHelper.TwoPi + 0.35f) > 1)
                    {
                        Flip_Counter += MathHelper.Distance(Last_Ground_Angle, Frame_body.TotalRotation) / MathHelper.TwoPi + 0.35f;
                        if (_Flip_Boosting_Timer < 0)
                            _Flip_Boosting_Timer = 0;
                    }
                }
            }

            // Limb masses are reset every update: 10 while thrown, 3 while seated.
            if (_Off_Bike)
            {

                Rider._Head.Mass = 10;
                Rider._Torso_Body.Mass = 10;
                Rider._Right_Arm_Top.Mass = 10;
                Rider._Right_Arm_Bottom.Mass = 10;
                Rider._Left_Arm_Top.Mass = 10;
                Rider._Left_Arm_Bottom.Mass = 10;
                Rider._Right_Leg_Top.Mass = 10;
                Rider._Right_Leg_Bottom.Mass = 10;
                Rider._Left_Arm_Bottom.Mass = 10;
                Rider._Left_Arm_Top.Mass = 10;
            }
            else
            {
                Rider._Head.Mass = 3;
                Rider._Torso_Body.Mass = 3;
                Rider._Right_Arm_Top.Mass = 3;
                Rider._Right_Arm_Bottom.Mass = 3;
                Rider._Left_Arm_Top.Mass = 3;
                Rider._Left_Arm_Bottom.Mass = 3;
                Rider._Right_Leg_Top.Mass = 3;
                Rider._Right_Leg_Bottom.Mass = 3;
                Rider._Left_Arm_Bottom.Mass = 3;
                Rider._Left_Arm_Top.Mass = 3;
            }



            // A static frame is never grounded.
            if (Frame_body.IsStatic)
            {
                Grounded = false;
                Wheel1_Grounded = false;
                Wheel2_Grounded = false;
            }
            // Without flipping, curframe steps toward 6 by one every 25 ms.
            if (!_Is_Flipping_Left && !_Is_Flipping_Right && frameTimer > 25)
            {
                if (curframe < 6)
                {
                    curframe++;
                    frameTimer = 0;
                }
                else if (curframe > 6)
                {
                    curframe--;
                    frameTimer = 0;
                }

            }
            frameTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
            // Engine audio gets ω/(top/20) - 1: top 100 and ω 10 give 1.
            BikeEngineAudio.Update(Wheel1_body.AngularVelocity / (_Top_Speed / 20) - 1, _Is_Acclelerating);
            // Thrown for more than 30000 ms ends the life.
            if (_Off_Bike)
            {
                BikeEngineAudio.Kill();
                _Off_Bike_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (_Off_Bike_Timer > 30000)
                {
                    _Off_Bike = false;
                    Alive = false;
                }
            }

            // A non-zero checkpoint respawns there upright and static with one second of blinking;
            // otherwise the level reloads and the time trial timer is zeroed.
            if (!Alive)
            {
                if (Parent.CheckPointStartLoc != Vector2.Zero)
                {
                    Reset(Parent.CheckPointStartLoc);
                    FlashingTimer = 1000;
                    Flasher = 0;
                    Frame_body.Rotation = 0;
                    Frame_body.IsStatic = true;
                }
                else
                {
                    Parent.LoadLevelStart(true);
                    Parent.Game_Time_Trial_Mode_Timer = TimeSpan.Zero;
                }
            }
            else
            {
                if (!_Off_Bike)
                {
                    if (_Is_Boosting || _Flip_Is_Boosting)
                    {

                        // Boost pitch is heat ratio × 20 + 8, from 8 when cool to 28 at full heat.
                        // Rumble scales with |ω| and is halved in the air, set only once the
                        // previous large rumble has run out.
                        Parent.Soundsystem.EffectSystem.PlayBikeEnign(((_Is_Boosting_Timer / _Max_Boosting_Time) * 20) + 8) ;
                        if (Parent.ProfileOne.Rumble_Large_Time <= 0)
                        {
                            if (Grounded)
                                Parent.ProfileOne.SetLRumble(Math.Abs(Wheel1_body.AngularVelocity * 3f) / 40, 33f);
                            else
                                Parent.ProfileOne.SetLRumble(Math.Abs(Wheel1_body.AngularVelocity * 3f) / 80, 33f);
                        }
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.PlayBikeEnign(EngineSpeed);
                        if (Parent.ProfileOne.Rumble_Large_Time <= 0)
                        {
                            if (Grounded)
                                Parent.ProfileOne.SetLRumble(Math.Abs(Wheel1_body.AngularVelocity / 20), 33f);
                            else
                                Parent.ProfileOne.SetLRumble(Math.Abs(Wheel1_body.AngularVelocity / 40), 33f);
                        }
                    }
                    
                }
                // LastPosX only grows, and only while seated with a moving frame.
                if (!_Off_Bike && !Frame_body.IsStatic && LastPosX < Frame_body.Position.X)
                    LastPosX = (int)Frame_body.Position.X;
            }

            // The real-contact flags are cleared after this, so they only show contacts since the
            // last update.
            if (_Acutual_Wheel1_Ground && _Acutual_Wheel2_Ground)
            {
                LastGroundPos = Frame_body.Position;
                LastRot = Frame_body.Rotation;
            }

            _Acutual_Wheel2_Ground = false;
            _Acutual_Wheel1_Ground = false;
            // Heat passing the maximum while boosting blows the engine: Next(1, 9) adds 1 to 8
            // bones, the rider is thrown, the frame-to-shock joints and the Wheel2 pivot are also
            // removed so the bike comes apart, and frame and torso get a kick scaled by mass.
            if (_Is_Boosting == true && _Max_Boosting_Time>0 && _Is_Boosting_Timer > _Max_Boosting_Time)
            {
                _Engine_Blowups++;
                _BonesBroken+=new System.Random().Next(1, 9);
                _Off_Bike = true;
                _Off_Bike_Timer = 0;
                Parent.Soundsystem.EffectSystem.PlayExplotion(3);
                Parent.camera.ShakeCam(20);
                if (Rider_To_Bike_J1 != null)
                    Parent.physicsSimulator.Remove(Rider_To_Bike_J1);

                if (alj3 != null)
                    Parent.physicsSimulator.Remove(alj3);
                if (aj2 != null)
                    Parent.physicsSimulator.Remove(aj2);
                if (aj3 != null)
                    Parent.physicsSimulator.Remove(aj3);
                if (aj4 != null)
                    Parent.physicsSimulator.Remove(aj4);
                if (aj5 != null)
                    Parent.physicsSimulator.Remove(aj5);

                if (aj6 != null)
                    Parent.physicsSimulator.Remove(aj6);
                if (aj7 != null)
                    Parent.physicsSimulator.Remove(aj7);
                if (aj8 != null)
                    Parent.physicsSimulator.Remove(aj8);
                if (aj9 != null)
                    Parent.physicsSimulator.Remove(aj9);
                if (aj10 != null)
                    Parent.physicsSimulator.Remove(aj10);
                if (rj1 != null)
                    Parent.physicsSimulator.Remove(rj1);
                if (rj2 != null)
                    Parent.physicsSimulator.Remove(rj2);
                if (rj5 != null)
                    Parent.physicsSimulator.Remove(rj5);
                if (sp1 != null)
                    Parent.physicsSimulator.Remove(sp1);
                if (sp2 != null)
                    Parent.physicsSimulator.Remove(sp2);
                Rider._Left_Leg_Bottom_Col.CollisionEnabled = true;
                Rider._Left_Leg_Top_Col.CollisionEnabled = true;
                Rider._Right_Leg_Bottom_Col.CollisionEnabled = true;
                Rider._Right_Leg_Top_Col.CollisionEnabled = true;
                Frame_body.ApplyForceAtLocalPoint(new Vector2(100, -300) * Frame_body.Mass, new Vector2(-150, 0));
                Rider._Torso_Body.ApplyForce(new Vector2(1150, -3600) * Rider._Torso_Body.Mass);
                Parent.LastPad1 = Parent.Pad1;
            }
            // Heat drains at _Max_Boosting_Time/3000 per ms, so a full bar empties in 3 s; with
            // neither throttle nor boost both blocks run and it empties in 1.5 s. With max 2000, a
            // 16 ms frame drains about 10.7 per block.
            if (!_Is_Acclelerating && _Max_Boosting_Time > 0)
            {
                _Is_Boosting_Timer -= (float)((float)time.ElapsedGameTime.TotalMilliseconds*(_Max_Boosting_Time / 3000));
                if (_Is_Boosting_Timer < 0) _Is_Boosting_Timer = 0;
            }

            if (!_Is_Boosting && _Max_Boosting_Time > 0)
            { 
                _Is_Boosting_Timer -= (float)((float)time.ElapsedGameTime.TotalMilliseconds*(_Max_Boosting_Time / 3000));
                if (_Is_Boosting_Timer < 0) _Is_Boosting_Timer = 0;
            }
            _Is_Boosting = false;
            // Hight_Score keeps the largest rise above Last_Ground_Loc once it passes 100 units,
            // smaller Y being higher; any grounded wheel sets it back to 0.
            if (MathHelper.Distance(Last_Ground_Loc, Frame_body.Position.Y) > 100 && Last_Ground_Loc > Frame_body.Position.Y && MathHelper.Distance(Last_Ground_Loc, Frame_body.Position.Y) > Hight_Score)
            {
                Hight_Score = MathHelper.Distance(Last_Ground_Loc, Frame_body.Position.Y);
            }
            // On one wheel while seated, score grows by ms × |vx| / 1000: 16 ms at vx 200 adds
            // 3.2.
            if ((Wheel1_Grounded && !Wheel2_Grounded) && !_Off_Bike)
            {
                Rear_Wheely_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;
                Score += (float)time.ElapsedGameTime.TotalMilliseconds * Math.Abs(Frame_body.LinearVelocity.X) / 1000;
            }
            // In the air, without throttle, Wheel1 loses 5% of its spin per update.
            if(!Wheel1_Grounded&&!_Off_Bike&&!_Is_Acclelerating)
            {
                Wheel1_body.AngularVelocity *= 0.95f;
            }
            if (Frame_body.IsStatic || Alive == false || _Off_Bike == true)
            {
                EngineSpeed = 0;
            }
            if (_Is_Acclelerating)
            {
                if (EngineSpeed < 12)
                {
                    EngineSpeed += 0.5f;
                }
            }
            else EngineSpeed = Wheel1_body.AngularVelocity;
            if ((!Wheel1_Grounded && Wheel2_Grounded) && !_Off_Bike)
            {
                Score += (float)time.ElapsedGameTime.TotalMilliseconds * Math.Abs(Frame_body.LinearVelocity.X) / 1000;
                Front_Wheely_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;
            }
            if (Wheel1_Grounded && Wheel2_Grounded)
            {
                Rear_Wheely_Timer = 0;
                Front_Wheely_Timer = 0;
                Hight_Score = 0;
            }
            // Equal and opposite impulses each update press the shocks against alj1 and alj2 like
            // springs; frame spin is damped by 5%.
            FrontShock_body.ApplyAngularImpulse(36000);
            RearShock_body.ApplyAngularImpulse(-36000);
            Frame_body.AngularVelocity *= 0.95f;
            // Grounded flags expire 350 ms (Wheel1) and 400 ms (Wheel2) after the last contact
            // callback. Last_Ground_Loc takes the higher of the two wheels, that is the smaller Y.
            if (Wheel1_Grounded)
            {
                Wheel1_Grounded_Time += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (Wheel1_Grounded_Time > 350) Wheel1_Grounded = false;

                Last_Ground_Loc = Wheel1_body.Position.Y;
                Hight_Score = 0;
            }
            if (Wheel2_Grounded)
            {
                Wheel2_Grounded_Time += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (Wheel2_Grounded_Time > 400) Wheel2_Grounded = false;
                if (Last_Ground_Loc > Wheel2_body.Position.Y)
                    Last_Ground_Loc = Wheel2_body.Position.Y;
                Hight_Score = 0;
            }
            // Holding the Right key on the ground pushes the frame along its own +Y axis with
            // force mass × 29, 35 or 25 by bike id, so the push is the same for any frame mass.
            if (!Frame_body.IsStatic && Grounded && Parent.kb.IsKeyDown(Keys.Right))
            {

                if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 0)
                {
                    Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, 29 * Frame_body.Mass), Matrix.CreateRotationZ(Frame_body.Rotation)));
                }
                else if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 2)
                {
                    Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, 35 * Frame_body.Mass), Matrix.CreateRotationZ(Frame_body.Rotation)));
                }
                else
                {
                    Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, 25 * Frame_body.Mass), Matrix.CreateRotationZ(Frame_body.Rotation)));
                }
            }

            // A Flip amount above 0.1 on the ground gives the same push as the Right key, and both
            // can add in one update.
            if (!Frame_body.IsStatic && Grounded && FlipAmount > 0.1f)
            {

                if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 0)
                {
                    Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, 29 * Frame_body.Mass), Matrix.CreateRotationZ(Frame_body.Rotation)));
                }
                else if (Parent._BikeSet[Parent.Menus.CurrentBike]._TextureId == 2)
                {
                    Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, 35 * Frame_body.Mass),Matrix.CreateRotationZ(Frame_body.Rotation)));
                }
                else
                {
                    Frame_body.ApplyForce(Vector2.Transform(new Vector2(0, 25 * Frame_body.Mass), Matrix.CreateRotationZ(Frame_body.Rotation)));
                }
            }
            // While braking, a grounded wheel slower than 0.3 gets inertia 999999 so it barely
            // turns; otherwise normal values are restored.
            if (Breaking && !_Off_Bike)
            {
                if (Wheel1_body.AngularVelocity < 0.3f && Wheel1_Grounded)
                {
                    Wheel1_body.MomentOfInertia = 999999;
                }
                else Wheel1_body.MomentOfInertia = 31250;
                if (Wheel2_body.AngularVelocity < 0.3f && Wheel2_Grounded)
                {

                    Wheel2_body.MomentOfInertia = 999999;
                }
                else Wheel2_body.MomentOfInertia = 32250;
            }
            else
            {
                Wheel1_body.MomentOfInertia = 31250;
                Wheel2_body.MomentOfInertia = 32250;
            }
            timer++;
            // Grounded needs both wheel flags and is read next frame by the flips and the flip
            // tracking.
            if (Wheel1_Grounded && Wheel2_Grounded)
            {
                Grounded = true;
            }
            else
            {
                Grounded = false;
            }
            _Is_Acclelerating = false;
            Breaking = false;
            _Is_Flipping_Left = false;
            _Is_Flipping_Right = false;
            FlipAmount = 0;
        }

        /// <summary>
        /// Raises curframe toward 11. With Wheel1 grounded it gives -2.5 × handling. In the air,
        /// negative spin gets more only while above -2, as handling × 3.5 × (ω - 1), so ω -1 gives
        /// -7 × handling; zero or positive spin gets -2.5 × handling.
        /// </summary>
        public void FlipLeft()
        {
            _Is_Flipping_Left = true;
            if (frameTimer > 25 && curframe<11)
            {
                curframe++;
                frameTimer = 0;
            }
            if (Wheel1_Grounded == true)
            {
                Frame_body.ApplyAngularImpulse(-_Handleing * 2.5f);
            }
            else
            {
                if (Frame_body.AngularVelocity < 0)
                {
                    if (Frame_body.AngularVelocity > -2)
                    {
                        Frame_body.ApplyAngularImpulse(_Handleing * 3.5f * (Frame_body.AngularVelocity - 1));
                    }
                }
                else Frame_body.ApplyAngularImpulse(-_Handleing * 2.5f);
            }
        }
        /// <summary>
        /// Lowers curframe toward 0. Positive spin under 2 gets handling × (ω + 1) with Wheel2
        /// grounded, or 2.5 times that otherwise; zero or negative spin gets a flat handling, or
        /// 2.5 × handling with Wheel2 in the air.
        /// </summary>
        public void FlipRight()
        {
            _Is_Flipping_Right = true;
            if (frameTimer > 25 && curframe>0)
            {
                curframe--;
                frameTimer = 0;
            }
            if (Frame_body.AngularVelocity > 0)
            {
                if(Frame_body.AngularVelocity < 2)
                {
                    if (Wheel2_Grounded)
                    {
                        Frame_body.ApplyAngularImpulse(_Handleing * (Frame_body.AngularVelocity + 1));
                    }
                    else
                    {

                        Frame_body.ApplyAngularImpulse(_Handleing * 2.5f * (Frame_body.AngularVelocity + 1));
                    }
                }
            }
            else
            {
                if (Wheel2_Grounded)
                {
                    Frame_body.ApplyAngularImpulse(_Handleing * +1);
                }
                else
                {

                    Frame_body.ApplyAngularImpulse(_Handleing * 2.5f);
                }                
            }

        }
        /// <summary>
        /// Analog flip; the sign picks direction. FlipAmount feeds the push in update and
        /// CurrentFlipAmout the rider lean in Draw. A positive amount is halved if only Wheel2
        /// really touched and quartered if Wheel2 is flagged grounded: 0.8 can drop to 0.1.
        /// </summary>
        public void Flip(float amount)
        {
            if (!_Off_Bike)
            {
                FlipAmount = amount;
                CurrentFlipAmout = amount;
                if (amount > 0)
                {
                    _Is_Flipping_Left = true;
                    if (_Acutual_Wheel2_Ground && !_Acutual_Wheel1_Ground)
                        amount /= 2;
                    if (Wheel2_Grounded)
                        amount /= 4;
                    if (frameTimer > 50)
                    {
                        if (curframe > 0)
                            curframe--;
                        frameTimer = 0;
                    }
                    if (Grounded || Wheel2_Grounded)
                    {
                        if (Frame_body.AngularVelocity < 1)
                        {
                            Frame_body.ApplyAngularImpulse(_Handleing * (Frame_body.AngularVelocity + 1) * amount);
                        }
                    }
                    else if (Frame_body.AngularVelocity > 0)
                    {
                        if (Frame_body.AngularVelocity < 2)
                        {
                            Frame_body.ApplyAngularImpulse(_Handleing * 2.5f * (Frame_body.AngularVelocity + 1) * amount);
                        }
                    }
                    else
                    {
                        Frame_body.ApplyAngularImpulse(_Handleing * 2.5f * amount);
                    }
                }
                else
                {
                    _Is_Flipping_Right = true;
                    if (frameTimer > 25 && curframe < 11)
                    {
                        curframe++;
                        frameTimer = 0;
                    }
                    // The amount is made positive; with Wheel1 grounded it gives -2.5 × handling ×
                    // amount, plus -handling × amount more when both wheels are grounded, -3.5 in
                    // all.
                    amount *= -1;
                    if (Wheel1_Grounded)
                    {
                        Frame_body.ApplyAngularImpulse(-_Handleing * 2.5f * amount);
                        if (Grounded)
                        {
                            Frame_body.ApplyAngularImpulse(-_Handleing * amount);
                        }
                    }
                    else if (Frame_body.AngularVelocity < 0)
                    {
                        if (Frame_body.AngularVelocity > -2)
                        {
                            Frame_body.ApplyAngularImpulse(_Handleing * 2.5f * (Frame_body.AngularVelocity - 1) * amount);
                        }
                    }
                    else
                    {
                        Frame_body.ApplyAngularImpulse(-_Handleing * 2.5f * amount);
                    }
                }
            }
        }
        /// <summary>
        /// Per-frame flags set by the input methods and cleared at the end of update.
        /// </summary>
        bool _Is_Flipping_Left = false;
        bool _Is_Flipping_Right = false;
        public bool Wheel1_Grounded = false;
        public bool Wheel2_Grounded = false;
        float FlipAmount = 0;
        public float CurrentFlipAmout = 0;
        /// <summary>
        /// Wheel1_Normal_Contact holds the contact normal's angle in radians in [0, 2π).
        /// </summary>
        public float Wheel1_Normal_Contact = 0;
        float Wheel2_Normal_Contact = 0;
        bool _Is_Acclelerating = false;
        public bool _Is_Reversing = false;
        bool Breaking = false;

        int timer = 0;
    
        /// <summary>
        /// Milliseconds since each wheel's last contact callback, compared with the 350 and 400 ms
        /// timeouts.
        /// </summary>
        float Wheel1_Grounded_Time = 0;
        float Wheel2_Grounded_Time = 0;
        float Rear_Wheely_Timer = 0;
        float Front_Wheely_Timer = 0;
        /// <summary>
        /// Hight_Score is the current air height and Last_Ground_Loc the Y of the highest grounded
        /// wheel.
        /// </summary>
        float Hight_Score = 0;
        float Last_Ground_Loc = 0;
        /// <summary>
        /// Wheelie points; Reset takes off 50 in Wheely mode or zeroes it.
        /// </summary>
        public float Score = 0;
        /// <summary>
        /// Real contacts since the last update, unlike the grounded flags, which linger until their
        /// timeouts.
        /// </summary>
        public bool _Acutual_Wheel1_Ground = false;
        bool _Acutual_Wheel2_Ground = false;
        float Last_Ground_Angle=0;
        bool Got_Last_Angle = false;
        public bool Grounded = false;
        bool HaveRest = false;
        bool staticbody = false;
        /// <summary>
        /// timesincelastplayeffet counts down in ms in update; numberofsoundeffect, zeroed by
        /// Reset, lets bone counting run only while under 60.
        /// </summary>
        public float timesincelastplayeffet = 0;
        public byte numberofsoundeffect = 0;
        public bool _Off_Bike = false;
        public float _Off_Bike_Timer = 0;


        #endregion





        /// <summary>
        /// Running sums of the wheel Y queues.
        /// </summary>
        float wheel1tot;
        float wheel2tot;
        float avg;

        /// <summary>
        /// curframe is the lean animation frame kept in 0..11; frameTimer is ms since it last
        /// changed.
        /// </summary>
        int curframe = 0;
        float frameTimer = 0;
        public bool TurningLightOn = false;
        public float LightTimer = 0;
        /// <summary>
        /// Draws wheels, rear shock, flames and frame, then the rider on top, each offset by the
        /// camera position. During the blink phase nothing is drawn.
        /// </summary>
        public void Draw(ref SpriteBatch sb)
        {

            wheel1queue.Enqueue(Wheel1_body.Position.Y);
            wheel2queue.Enqueue(Wheel2_body.Position.Y);
            wheel1tot += Wheel1_body.Position.Y;
            wheel2tot += Wheel2_body.Position.Y;

            if (FlashingTimer > 0)
            {

                FlashingTimer -= (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                Flasher += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                FlashingTimer = 0;
                Flasher = 0;
            }
            if (Flasher > 250)
                Flasher = 0;
            if (Flasher < 125)
            {
                avg = wheel1tot / wheel1queue.Count;
                sb.Draw(TextureWheels, new Vector2(Wheel1_body.Position.X, Wheel1_body.Position.Y) - Parent.camera.pos, null, Color.White, Wheel1_body.Rotation, Wheel1_Center, 1, SpriteEffects.None, 0);
                avg = wheel2tot / wheel2queue.Count;
                sb.Draw(TextureWheels, new Vector2(Wheel2_body.Position.X, Wheel2_body.Position.Y) - Parent.camera.pos, null, Color.White, Wheel2_body.Rotation, Wheel2_Center, 1, SpriteEffects.None, 0);
                sb.Draw(TextureShock, RearShock_body.Position - Parent.camera.pos, null, Color.White, RearShock_body.Rotation, RearShock_Center, 1, SpriteEffects.None, 0);
                if (FlamesAniamtion.animate)
                {
                    // Flames sit at (70,14) behind the frame origin, turned with the frame.
                    FlamesAniamtion.Draw(Parent.GloableTimeSpan, sb, Frame_body.Position - Parent.camera.pos - Vector2.Transform(new Vector2(70, 14), Matrix.CreateRotationZ(Frame_body.Rotation)), Color.White, Vector2.One, Frame_body.Rotation + 0.2f, SpriteEffects.None);
                }
                sb.Draw(TextureFrame, Frame_body.Position - Parent.camera.pos, null, Color.White, Frame_body.Rotation, Frame_Center, 1, SpriteEffects.None, 0);
                if (_Off_Bike)
                {
                    Rider.Draw(ref sb, ref Parent.camera.pos);

                }
                else
                {
                    if (curframe >= 0 && curframe < 12)
                    {
                        // The lean frame is 5 - 5 × CurrentFlipAmout: 0 gives frame 5, 1 gives 0,
                        // -1 gives 10.
                        Parent.TexturePack.Player_Lean_Back_Animation.DrawFrame((byte)(5f + CurrentFlipAmout * -5f), ref sb, Frame_body.Position - Parent.camera.pos - Vector2.Transform(new Vector2(10, 30) * 0.625f - new Vector2(-28, 22), Matrix.CreateRotationZ(Frame_body.Rotation)), Color.White, new Vector2(Parent.TexturePack.Texture_Rider.Width / 2, Parent.TexturePack.Texture_Rider.Height / 2), Frame_body.Rotation);
                    }
                }

                // Once more than two values are queued, the oldest is dropped and taken off each
                // sum.
                if (wheel1queue.Count > 2)
                {
                    wheel1tot -= wheel1queue.Dequeue();
                    wheel2tot -= wheel2queue.Dequeue();
                }
            }
        }

        /// <summary>
        /// Any call kills the rider whatever the arguments; the next update respawns.
        /// </summary>
        public void Give_Damage(float amount, bool slowdonw)
        {
            Alive = false;
        }


        #region joints
        /// <summary>
        /// Joints are kept in fields so Reset and the throw paths can take them out of the
        /// simulator.
        /// </summary>
        RevoluteJoint rj1;
        RevoluteJoint rj2;
        RevoluteJoint rj4;
        RevoluteJoint rj5;
        AngleLimitJoint alj1;
        AngleLimitJoint alj2;
        AngleLimitJoint alj3;
        AngleJoint aj2;
        AngleJoint aj3;
        AngleJoint aj4;
        AngleJoint aj5;
        AngleJoint aj6;
        AngleJoint aj7;
        AngleJoint aj8;
        AngleJoint aj9;
        AngleJoint aj10;
        RevoluteJoint Rider_To_Bike_J1;
        #endregion
    }
}
