/*
 * Builds and drives level geometry on the Farseer physics simulator held by Game1.
 * EnginPlatformPresetClass keeps a polygon outline and a size-coded tile grid flattened into byte
 * arrays. GameObjectsClass turns an outline or a sprite rectangle into a body and geom, rebuilds
 * them through ChangeVerts while keeping position, mass and flags, and answers collisions in
 * ObjectColEvent with one-way, slowing and bouncing rules that read the player's bodies from
 * parent.Player1. Its Update spins rotating objects and moves platforms back and forth between two
 * points.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;




namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// Platform preset: imgid picks the tile grid size, and both tile arrays hold the grid one
    /// column after another.
    /// </summary>
    public class EnginPlatformPresetClass
    {
        public int imgid;
        public bool IsOneWay;
        public bool Hurt;
        public byte _Tiles_X;
        public byte _Tiles_Y;
        /// <summary>
        /// 80 bytes fit the largest grid, 10 by 8.
        /// </summary>
        public byte[] Tiles = new byte[80];
        public byte[] Tiles_Layer = new byte[80];
        public Vector2[] Points;

        public int Number_Of_Points;

        public EnginPlatformPresetClass(Vector2[] points, int numberofpoints, byte idnumer, byte[,] T,byte[,]L)
        {
            imgid = idnumer;
            Points = points;
            Number_Of_Points = numberofpoints;
            // Ids 0 to 3 map to 4x3, 6x5, 8x6 and 10x8 tiles; any other id leaves both counts at
            // 0, so no tiles are copied.
            if (imgid == 0)
            {
               
                _Tiles_X = 4;
                _Tiles_Y = 3;
            }
            else if (imgid == 1)
            {
                
                _Tiles_X = 6;
                _Tiles_Y = 5;
            }
            else if (imgid == 2)
            {

                _Tiles_X = 8;
                _Tiles_Y = 6;

            }
            else if (imgid == 3)
            {
                _Tiles_X = 10;
                _Tiles_Y = 8;
            }
            // Column-major flattening: index = x * _Tiles_Y + y, so for id 0 the cell (1, 2) lands
            // at 1 * 3 + 2 = 5. T and L must be at least _Tiles_X by _Tiles_Y.
            int c = 0;
            for (int x = 0; x < _Tiles_X; x++)
            {
                for (int y = 0; y < _Tiles_Y; y++)
                {
                    Tiles[c] = T[x,y];
                    Tiles_Layer[c] = L[x, y];
                    c++;
                }
            }
        }
        public EnginPlatformPresetClass(Vector2[] points, int numberofpoints, byte idnumer, byte[] T, byte[] L)
        {
            imgid = idnumer;
            Points = points;
            Number_Of_Points = numberofpoints;
            if (imgid == 0)
            {

                _Tiles_X = 4;
                _Tiles_Y = 3;
            }
            else if (imgid == 1)
            {

                _Tiles_X = 6;
                _Tiles_Y = 5;
            }
            else if (imgid == 2)
            {

                _Tiles_X = 8;
                _Tiles_Y = 6;

            }
            else if (imgid == 3)
            {
                _Tiles_X = 10;
                _Tiles_Y = 8;
            }
            // Keeps references to the caller's arrays, so later changes to either array are
            // shared; the 80-byte arrays from the initializers are dropped.
            Tiles = T;
            Tiles_Layer = L;
         
        }

       
    }

    /// <summary>
    /// Physics-backed level object; its tile grids are indexed [x, y] up to 10 by 8.
    /// </summary>
    public class GameObjectsClass
    {
        public string type;
        public Vector2 size;
        public Vector2 center;
        public Body body;
        public Geom Col;
        public int imgid;
        public bool Selected = false;
        Game1 parent;
        public bool IsOneWay;
        public bool IsBouncy;
        public bool IsSlow;
        public bool IsRotating;
        public float RotatingSpeed;
        public bool Hurt;
        public bool _Is_Moving_Platform = false;
        public Vector2 _Moving_Pos_One;
        public Vector2 _Moving_Pos_Two;
        public byte _Tiles_X;
        public byte _Tiles_Y;
        public float speed = 15;
        /// <summary>
        /// WaitTimer and _Moving_Wait_Timer are milliseconds; by default a moving platform pauses
        /// 2000 ms at each end.
        /// </summary>
        public float WaitTimer = 2000;
        public float _Moving_Wait_Timer = 0;
        public byte[,] Tiles = new byte[10, 8];
        public byte[,] Tiles_Layer = new byte[10, 8];
        public byte[,] Tiles_Set = new byte[10, 8];
        public bool _Is_Moving_To_End = true;
        /// <summary>
        /// Builds a polygon object; size is 40 pixels per tile for every id, e.g. id 2 is 8 by 6
        /// tiles and 320 by 240. The collision filter and ObjectColEvent handler come from LinkCol,
        /// not from here.
        /// </summary>
        public GameObjectsClass(Vector2[] points, int numberofpoints, float mass,byte idnumer, Game1 theparent)
        {
            _Moving_Pos_One = Vector2.Zero;
            _Moving_Pos_Two = Vector2.Zero;
            parent = theparent;
            imgid = idnumer;
            if (imgid == 0)
            {
                size.X = 160;
                size.Y = 120;
                _Tiles_X = 4;
                _Tiles_Y = 3;
            }
            else if (imgid == 1)
            {
                size.X = 240;
                size.Y = 200;
                _Tiles_X = 6;
                _Tiles_Y = 5;
            }
            else if (imgid == 2)
            {

                size.X = 320;
                size.Y = 240;
                _Tiles_X = 8;
                _Tiles_Y = 6;

            }
            else if (imgid == 3)
            {
                size.X = 400;
                size.Y = 320;
                _Tiles_X = 10;
                _Tiles_Y = 8;
            }

            Vertices verts = new Vertices();
            for (int i = 0; i < numberofpoints; i++)
            {
                // Outline points are scaled by 0.625, so (256, 0) becomes (160, 0).
                verts.Add(points[i] * 0.625f);

            }
            verts.SubDivideEdges(60);

            center = verts.GetCentroid();
            body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, mass);
            Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, verts, 0f);

            
            body.Rotation = 0;
            body.RotationalDragCoefficient = 1f;

        }

        /// <summary>
        /// Sprite-based constructor; gtype must be "rectangle" in any letter case, since only that
        /// path creates Col, which the Tag assignment below needs.
        /// </summary>
        public GameObjectsClass(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on, int inimgid,String gtype, Game1 theparent)
        {
            _Moving_Pos_One = Vector2.Zero;
            _Moving_Pos_Two = Vector2.Zero;
            parent = theparent;
            type = gtype;
            // Clears the 8 by 6 corner of Tiles and Tiles_Set; the remaining cells keep their
            // default zero.
            for (byte x = 0; x < 8; x++)
            {
                
                    for (byte y = 0; y < 6; y++)
                    {
                        Tiles[x, y] = 0;
                        Tiles_Set[x, y] = 0;
                    }
               
            }
           
            if (gtype.ToLower() == "rectangle")
            {
                CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on);

            }
            imgid = inimgid;
            if (IsStatic)
            {
                // Tags let collision handlers tell static platforms from loose objects.
                Col.Tag = "platform";
            }
            else
            {
                Col.Tag = "object";
            }
            if (imgid == 0)
            {
            
                _Tiles_X = 4;
                _Tiles_Y = 3;
            }
            else if (imgid == 1)
            {
              
                _Tiles_X = 6;
                _Tiles_Y = 5;
            }
            else if (imgid == 2)
            {

                _Tiles_X = 8;
                _Tiles_Y = 6;

            }
            else if (imgid == 3)
            {
                _Tiles_X = 10;
                _Tiles_Y = 8;
            }

        }
        /// <summary>
        /// The body takes the sprite's pixel size and center is half of it, so a 64 by 32 sprite
        /// gives (32, 16). Cat11 objects collide with every category except Cat12.
        /// </summary>
        public void CreateRectangleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;
            body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, sprite.Width, sprite.Height, mass);
            Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, sprite.Width, sprite.Height, 0f);
            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 1f;
            Col.CollisionCategories = FarseerGames.FarseerPhysics.CollisionCategory.Cat11;
            Col.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.All & ~FarseerGames.FarseerPhysics.CollisionCategory.Cat12;
            Col.OnCollision += ObjectColEvent;
        }

      
      
        /// <summary>
        /// Each call adds another ObjectColEvent subscription, so calling it twice on one geom runs
        /// the handler twice per contact.
        /// </summary>
        public void LinkCol()
        {
            Col.CollisionCategories = FarseerGames.FarseerPhysics.CollisionCategory.Cat11;
            Col.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.All & ~FarseerGames.FarseerPhysics.CollisionCategory.Cat12;
            Col.OnCollision += ObjectColEvent;
        }
        /// <summary>
        /// Rebuilds body and geom from a new outline, unscaled unlike the polygon constructor.
        /// Position, mass, enabled, static and collision-response state are captured first because
        /// the old body and geom leave the simulator before the new ones exist.
        /// </summary>
        public void ChangeVerts(Vector2[] points, int numberofpoints)
        {
            Vector2 Pos = body.Position;
            Vector2 lastcenter = center;
            float lastmass = body.Mass;
            bool isenabled = body.Enabled;
            bool isOn = Col.CollisionResponseEnabled;
            bool isstatic = body.IsStatic;
            Vertices verts = new Vertices();
            for (int i = 0; i < numberofpoints; i++)
            {
                verts.Add(points[i]);

            }
            verts.SubDivideEdges(60);
            parent.physicsSimulator.Remove(body);
            parent.physicsSimulator.Remove(Col);
            center = verts.GetCentroid();
            // Static bodies round their centroid to whole numbers; Convert.ToInt32 rounds halves
            // to even, so 2.5 gives 2 and 3.5 gives 4.
            if (body.IsStatic)
            {
                center.X = System.Convert.ToInt32(center.X);
                center.Y = System.Convert.ToInt32(center.Y);
            }

            
            body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, lastmass);
            Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, verts, 0f);
            // Shifts the body by how far the centroid moved: Pos (500, 300), old center (80, 60)
            // and new center (100, 60) give (520, 300).
            body.Position = Pos + (center - lastcenter);
            body.Enabled = isenabled;
            Col.CollisionResponseEnabled = isOn;
            body.IsStatic = isstatic;
            // Rotation resets to 0 and friction becomes 0.4, against 0.2 for rectangles.
            body.Rotation = 0f;
            body.RotationalDragCoefficient = 1f;
            Col.CollisionCategories = FarseerGames.FarseerPhysics.CollisionCategory.Cat11;
            Col.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.All & ~FarseerGames.FarseerPhysics.CollisionCategory.Cat12;
            Col.OnCollision += ObjectColEvent;
            Col.FrictionCoefficient = 0.4f;



        }
        /// <summary>
        /// Same rebuild as the overload above, but each input point is shifted by lastcenter minus
        /// (640, 360), and the edges are not subdivided. The caller's Vertices object is cleared
        /// and refilled with the shifted points.
        /// </summary>
        public void ChangeVerts(Vertices verts)
        {
            Vector2 Pos = body.Position;
            Vector2 lastcenter = center;
            float lastmass = body.Mass;
            bool isenabled = body.Enabled;
            bool isOn = Col.CollisionResponseEnabled;
            bool isstatic = body.IsStatic;
            Vector2[] newversts = new Vector2[verts.Count];
            

            for (int p = 0; p < verts.Count; p++)
            {
                // With lastcenter (80, 60), input (700, 400) becomes (140, 100).
                newversts[p] = new Vector2(verts[p].X - 640f + lastcenter.X, verts[p].Y - 360f + lastcenter.Y);
            }
            verts.Clear();
            foreach (Vector2 vec in newversts)
            {
                verts.Add(vec);
            }

          
            
            parent.physicsSimulator.Remove(body);
            parent.physicsSimulator.Remove(Col);
            center = verts.GetCentroid();
            if (body.IsStatic)
            {
                center.X = System.Convert.ToInt32(center.X);
                center.Y = System.Convert.ToInt32(center.Y);
            }

            

            body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, lastmass);
            Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, verts, 0f);
            body.Position = Pos + (center - lastcenter);
            body.Enabled = isenabled;
            Col.CollisionResponseEnabled = isOn;
            body.IsStatic = isstatic;
            body.Rotation = 0f;
            body.RotationalDragCoefficient = 1f;
            Col.CollisionCategories = FarseerGames.FarseerPhysics.CollisionCategory.Cat11;
            Col.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.All & ~FarseerGames.FarseerPhysics.CollisionCategory.Cat12;
            Col.OnCollision += ObjectColEvent;
            Col.FrictionCoefficient = 0.4f;



        }
        /// <summary>
        /// Truncates the position toward zero and uses the sprite's pixel size.
        /// </summary>
        Rectangle GetRect(Vector2 inpos, Texture2D sprite)
        {
            return new Rectangle((int)inpos.X, (int)inpos.Y, sprite.Width, sprite.Height);
        }
        /// <summary>
        /// Farseer collision callback for Col: returning false drops the contact, true keeps it. In
        /// game mode, list must hold at least one contact, since list[0] is read.
        /// </summary>
        public bool ObjectColEvent(Geom geom1, Geom geom2, ContactList list)
        {
            // Moving platforms pass through static bodies, and static objects ignore bodies of
            // infinite mass.
            if (_Is_Moving_Platform && geom2.Body.IsStatic)
            {
                return false;

            }
            if (body.IsStatic && geom2.Body.Mass == float.PositiveInfinity)
            {
                return false;
            }
            if (geom2.Tag != null)
            {
                // Slow surfaces stop a player wheel's spin on contact.
                if (IsSlow)
                {
                    if (geom2.Tag.ToString() == "wheel1")
                    {
                        parent.Player1.Wheel1_body.AngularVelocity = 0f;
                    }
                    if (geom2.Tag.ToString() == "wheel2")
                    {
                        parent.Player1.Wheel2_body.AngularVelocity *= 0f;
                    }
                }
                if (IsBouncy)
                {
                    // A frame Y velocity above 10 triggers a push opposite to it of velocity *
                    // mass * 30: Y velocity 20 and mass 2 give force (0, -1200).
                    if (parent.Player1.Frame_body.LinearVelocity.Y > 10)
                    {
                        if (geom2.Tag.ToString() == "wheel1" || geom2.Tag.ToString() == "wheel2")
                        {
                            parent.Player1.Frame_body.ApplyForce(new Vector2(0, parent.Player1.Frame_body.LinearVelocity.Y * -1 * parent.Player1.Frame_body.Mass * 30));
                        }

                    }
                }
            }
            //one way platforms
            if (IsOneWay)
            {

                //Riders bottom hit
                if (geom2.Body.LinearVelocity.Y < 0)
                {
                    // Response stays off on this geom until a later contact passes one of the
                    // tests below.
                    geom1.CollisionResponseEnabled = false;
                    return false;
                }
                else
                {
                   
                    if (geom2.Tag == null || (geom2.Tag.ToString() != "rider" && geom2.Tag.ToString() != "wheel1" && geom2.Tag.ToString() !="wheel2"&& geom2.Tag.ToString() != "frame"))
                    {
                        // Response returns once the other geom's HighVertices plus its Y position
                        // is below this geom's LowVertices plus Y position, plus the other's Y
                        // velocity and a margin of 10.
                        if ((geom2.HighVertices + geom2.Body.Position.Y) < (geom1.LowVertices + geom1.Body.Position.Y + geom2.Body.LinearVelocity.Y + 10))
                        {
                            geom1.CollisionResponseEnabled = true;
                        }
                    }
                    else
                    {
                        // Player parts are tested as a group: frame, both wheels and the rider's
                        // head must all pass the same check. If any fails, the contact is still
                        // accepted and response keeps its last setting.
                        if ((parent.Player1.Frame_Collision_Detector.HighVertices + parent.Player1.Frame_Collision_Detector.Body.Position.Y) < (geom1.LowVertices + geom1.Body.Position.Y + parent.Player1.Frame_Collision_Detector.Body.LinearVelocity.Y + 10)
                            && (parent.Player1.Wheel1_Collision_Detector.HighVertices + parent.Player1.Wheel1_Collision_Detector.Body.Position.Y) < (geom1.LowVertices + geom1.Body.Position.Y + parent.Player1.Wheel1_Collision_Detector.Body.LinearVelocity.Y + 10)
                            && (parent.Player1.Wheel2_Collision_Detector.HighVertices + parent.Player1.Wheel2_Collision_Detector.Body.Position.Y) < (geom1.LowVertices + geom1.Body.Position.Y + parent.Player1.Wheel2_Collision_Detector.Body.LinearVelocity.Y + 10)
                            && (parent.Player1.Rider._Head_Col.HighVertices + parent.Player1.Rider._Head_Col.Body.Position.Y) < (geom1.LowVertices + geom1.Body.Position.Y + parent.Player1.Rider._Head_Col.Body.LinearVelocity.Y + 10)
                            )
                        {
                            geom1.CollisionResponseEnabled = true;
                        }
                    }
                }

            }
            else
            {
                geom1.CollisionResponseEnabled = true;
            }

            // Impact sound parameters are worked out only for movable objects in game mode.
            if (parent.GameMode)
            {
                if (!geom1.Body.IsStatic)
                {


                    Vector2 Dir = list[0].Normal;
                    float Angle = (float)Math.Atan2(Dir.Y, Dir.X);
                    if (geom1 > geom2)
                    {
                        if (Angle == MathHelper.TwoPi)
                        {
                            Angle = 0;
                        }
                        else
                        {

                            Angle *= -1;
                        }
                    }


                    Vector2 DirVel = Vector2.Zero;
                    DirVel = new Vector2((float)(Math.Cos(Angle) * geom1.Body.LinearVelocity.X), (float)Math.Sin(Angle) * geom1.Body.LinearVelocity.Y);
                    // Components under 0.1, negatives included, become 0.
                    if (DirVel.X < 0.1f)
                    {
                        DirVel.X = 0;
                    }
                    if (DirVel.Y < 0.1f)
                    {
                        DirVel.Y = 0;
                    }


                    // The -0.15 test implies the -0.05 one, so penetration deeper than 0.15 plus a
                    // directional speed above 15 are needed.
                    if (list[0].Separation < -0.05f && DirVel.Length() > 15 && list[0].Separation < -0.15f)
                    {
                        float Volume = 0f;
                        Volume = ((geom1.Body.LinearVelocity.Length()) / 100);
              
                        // Pitch and pan are clamped to [-1, 1] and distance falloff to [0, 1]:
                        // mass 50 gives pitch 0.4, a distance of 250 from the player frame gives
                        // 0.75, and an object 300 left of the player gives pan -0.3.
                        float Pitch = geom1.Body.Mass / 100 - 0.1f; 
                        if (Pitch < -1.0f) 
                            Pitch = -1.0f;
                        if (Pitch > 1.0f) 
                             Pitch = 1.0f;
                   

                        float DistToCenter = 1 - ((parent.Player1.Frame_body.Position - geom1.Body.Position).Length() / 1000);
                        
                        if (DistToCenter < 0f)
                            DistToCenter = 0f;
                        if (DistToCenter > 1f)
                            DistToCenter = 1f;
                       
                        float Pan = (geom1.Body.Position.X - parent.Player1.Frame_body.Position.X) / 1000;
                    
                        if (Pan < -1f) 
                            Pan = -1f; 
                        if (Pan > 1f)
                            Pan = 1f;
                        // If the combined volume would exceed 1, both factors become 1.
                        if (Volume * DistToCenter > 1f)
                        {
                            Volume = 1;
                            DistToCenter = 1;
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Rotating objects get RotatingSpeed as angular velocity every call, overriding what the
        /// simulator left.
        /// </summary>
        public void Update(ref GameTime time)
        {
            if (IsRotating)
            {
                body.AngularVelocity = RotatingSpeed;
            }
            // Movement runs only when both end points are set; an end point at exactly (0, 0)
            // counts as unset and turns movement off.
            if (_Moving_Pos_One != Vector2.Zero && _Moving_Pos_Two != Vector2.Zero)
            {
                // Velocity is the unit direction from point one to point two times speed, 15 by
                // default.
                Vector2 dir = _Moving_Pos_Two - _Moving_Pos_One;
                dir.Normalize();
                dir *= speed;
                if (_Is_Moving_To_End)
                {
                    // Arrival is when Col contains the target point; the platform then holds
                    // still, adding elapsed milliseconds until WaitTimer is passed, then turns
                    // back with the timer reset.
                    if (Col.Collide(_Moving_Pos_Two))
                    {
                        body.LinearVelocity = Vector2.Zero;
                        _Moving_Wait_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;
                        if (_Moving_Wait_Timer > WaitTimer)
                        {
                            _Is_Moving_To_End = false;
                            _Moving_Wait_Timer = 0;
                        }
                    }
                    else
                    {
                        body.LinearVelocity = dir;
                    }
                }
                else
                {
                    if (Col.Collide(_Moving_Pos_One))
                    {
                        body.LinearVelocity = Vector2.Zero;
                        _Moving_Wait_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;
                        if (_Moving_Wait_Timer > WaitTimer)
                        {
                            _Is_Moving_To_End = true;
                            _Moving_Wait_Timer = 0;
                        }
                    }
                    else
                    {
                        // The return leg uses the same speed in the opposite direction.
                        body.LinearVelocity = -dir;
                    }

                }
            }
        }
    }
}
