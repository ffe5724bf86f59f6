/*
 * Takes a snapshot of the level held by a Game1 instance and stores it as plain values and
 * parallel arrays, with positions and sizes scaled back to editor units. The constructor reads
 * each entity count from the parent's pointer fields, allocates arrays of that length, and then
 * walks every slot. A null slot is not skipped; it is marked with a sentinel value that differs
 * per entity kind. Distances and rectangles are multiplied by ToEditor, while angles, velocities,
 * timers, strengths and ids are copied unchanged. FileVersion is set to 1.1, and the particle
 * trigger arrays at the end are the fields that version adds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Level_Saving_And_Loading
{
    /// <summary>
    /// Each entity kind is kept as parallel arrays that share one index, so slot i of switchpos,
    /// gravlinkto and switchtimer all describe the same switch, which sits at index i in the
    /// parent's matching collection.
    /// </summary>
    public struct Datuma
    {

        //Options
        public bool Level_Editor_Planet;
        public float Level_Editor_Planet_Angle;

        public byte Level_Editor_Set;

        /// <summary>
        /// Stored in editor units, because the constructor scales it by ToEditor.
        /// </summary>
        public Vector2 StartLocPlayerOne;

        /// <summary>
        /// Camera_Min holds the left and up camera boundaries and Camera_Max holds the right and
        /// down ones, all scaled to editor units.
        /// </summary>
        public Point Camera_Min;
        public Point Camera_Max;

        //Day
        public byte Day_System;



        //Logic
        public int NumberOfObjects;
        /// <summary>
        /// These counts come from the parent's pointers and set every array length, so they count
        /// slots, empty ones included, and not live entities.
        /// </summary>
        public int NumberOfGravityFields;
        public int NumberOfSwtichs;
        public int NumberOfTeleporters;
        public int NumberOfRegions;
        public int NumberOfBackdrops;
        public int NumberOfLights;
        public int NumberOfParticals;

        //Coin
        public List<Vector2> TheCoinPos;

        //Lighting
        public bool[] light_IsPointLight;
        public Vector2[] light_Pos;
        /// <summary>
        /// A value of -1 marks an empty light slot; that slot's position stays at its default of
        /// zero.
        /// </summary>
        public float[] lightBrightness;


        // Backdrop
        public float[] layer;
        public Vector2[] backdroppos;
        public int[] backdropimgid;
        public float[] backdroprotation;
        public bool[] LockTheXAxis;
        public bool[] LockTheYAxis;


        //Teleporter
        public Rectangle[] teleporterspos;
        /// <summary>
        /// Holds each teleporter's LinkToTeliporter value, with -3 marking an empty slot.
        /// </summary>
        public int[] linkto;


        //switch
        public Vector2[] switchpos;
        /// <summary>
        /// Holds the switch's gravityfieldid, with -2 marking an empty slot.
        /// </summary>
        public int[] gravlinkto;
        public float[] switchrotation;
        public bool[] switchstayon;
        public bool[] pan;
        public float[] switchtimer;
        public bool[] Activated;
        public bool[] LastState;


        //Gravity field
        public Rectangle[] gravpos;
        public Vector2[] gravity;
        public bool[] recttype;
        public bool[] on;
        /// <summary>
        /// A strength of -1 marks an empty gravity field slot.
        /// </summary>
        public float[] strenth;
        public bool[] rotatecam;
        public bool[] grav_Visible;



        //Body
        public Vector2[] objectpos;
        public float[] rotation;
        public Vector2[] vel;
        public bool[] Static;
        /// <summary>
        /// Infinite body mass is never stored here; the constructor writes the finite value
        /// 9.999999e+006 in its place.
        /// </summary>
        public float[] mass;
        public int[] imgid;
        public string[] type;
        public float[] friction;


        //Points
        public pointd[] obj_Points;
        /// <summary>
        /// The number of vertices saved for each object, which is also the length of the vertex
        /// array passed into that object's pointd.
        /// </summary>
        public int[] obj_Points_Pointer;
        public bool[] obj_Enabled;
        public bool[] obj_OneWay;
        public bool[] obj_Hurt;

        //Pathing
        public Vector2[] obj_startpoint;
        public Vector2[] obj_endpoint;

        //Roating
        public bool[] obj_IsRotating;
        public float[] obj_RotatingSpeed;

        //Special
        public bool[] obj_bounce;
        public bool[] obj_slow;

        public float[] obj_plat_speed;
        public float[] obj_plat_wait;

        //Regions
        public Rectangle[] regionpos;
        public byte[] thetype;
        public byte[] idnumber;
        public int[] region_width;
        public int[] region_height;
        public float[] region_timer;

        //Joint
        public jointdata[] Joints;
        /// <summary>
        /// The number of joint slots. An empty slot is still written, with body ids of -1.
        /// </summary>
        public int JointPointer;


        //New for file version 1.1
        //handles particals
        public byte[] Partical_Type;
        public bool[] Partical_On_Col;
        /// <summary>
        /// Trigger areas are stored in editor units through EditorRect.
        /// </summary>
        public Rectangle[] Partical_Pos;
       









        
        
        
        
        /// <summary>
        /// Always set to 1.1 by the constructor, a version that includes the particle trigger
        /// arrays.
        /// </summary>
        public float FileVersion;

        // The game shows a level at 0.625 of the editor's units (LevelData.LoadLevel); a saved level is in the editor's.
        const float ToEditor = 1 / 0.625f;

        /// <summary>
        /// Scales every component by ToEditor and rounds it to the nearest integer, so X=100
        /// becomes 160 and Width=25 becomes 40.
        /// </summary>
        static Rectangle EditorRect(Rectangle r)
        {
            return new Rectangle((int)Math.Round(r.X * ToEditor), (int)Math.Round(r.Y * ToEditor), (int)Math.Round(r.Width * ToEditor), (int)Math.Round(r.Height * ToEditor));
        }


        /// <summary>
        /// Requires each parent collection to hold at least as many entries as its matching
        /// pointer. Otherwise indexing slot i throws.
        /// </summary>
        public Datuma(The_Gravity_Effect_2_The_Rise_Of_The.Game1 parent)
        {
            // With ToEditor equal to 1.6, a game start of (250,125) is saved as (400,200).
            StartLocPlayerOne = parent.Player1StartLoc * ToEditor;

            Level_Editor_Set = parent.Level_Editor_Texture_Set;

            Level_Editor_Planet = parent.Level_Editor_Planet;
            Level_Editor_Planet_Angle = parent.Level_Editor_PlanetAngle;

         

            //Camera 
            Camera_Min = new Point();
            // The int cast truncates instead of rounding as EditorRect does, so a boundary of 101
            // gives 161.6, which is saved as 161 and not 162.
            Camera_Min.X = (int)(parent.camera.CamaraBoundryLeft * ToEditor);
            Camera_Min.Y = (int)(parent.camera.CamaraBoundryUp * ToEditor);

            Camera_Max = new Point();
            Camera_Max.X = (int)(parent.camera.CamaraBoundryRight * ToEditor);
            Camera_Max.Y = (int)(parent.camera.CamaraBoundryDown * ToEditor);

           Day_System = parent.Day_System;

            FileVersion = 1.1f;

            #region Numbering
            NumberOfObjects = parent.ObjectPointer;
            NumberOfGravityFields = parent.gravityfieldpointer;
            NumberOfSwtichs = parent.SwitchPointer;

            NumberOfRegions = parent.RegionPointer;
            NumberOfTeleporters = parent.TeleporterPointer;
            NumberOfBackdrops = parent.BackdropPointer;
            NumberOfLights = parent.LightPointer;
            NumberOfParticals = parent.ParticalTriggerPointer;

            #endregion
           
            #region Coin

            // Coins have no count field or sentinel. The list holds one scaled position for each
            // entry in CoinPos, and its length is the coin count.
            TheCoinPos = new List<Vector2>();
            foreach (The_Gravity_Effect_2_The_Rise_Of_The.CoinClass c in parent.CoinPos)
            {
                TheCoinPos.Add(c.Pos * ToEditor);
            }
            #endregion



            #region Regions
            regionpos = new Rectangle[NumberOfRegions];
            thetype = new byte[NumberOfRegions];
            idnumber = new byte[NumberOfRegions];
            region_width = new int[NumberOfRegions];
            region_height = new int[NumberOfRegions];
            region_timer = new float[NumberOfRegions];
            for (int i = 0; i < NumberOfRegions; i++)
            {
                // An empty region slot gets Rectangle.Empty, and its type, id, size and timer keep
                // their default of zero.
                if (parent.GameRegions[i] != null)
                {
                    regionpos[i] = EditorRect(parent.GameRegions[i].Rect);
                    thetype[i] = parent.GameRegions[i].Type;
                    idnumber[i] = parent.GameRegions[i].idnumber;

                    // Rounded the same way as EditorRect, so these values match the width and
                    // height stored in regionpos[i].
                    region_width[i] = (int)Math.Round(parent.GameRegions[i].Rect.Width * ToEditor);
                    region_height[i] = (int)Math.Round(parent.GameRegions[i].Rect.Height * ToEditor);

                    // The activation length is a duration, so it is not scaled.
                    region_timer[i] = parent.GameRegions[i].LenghtOfActivation;
                }
                else
                {
                    regionpos[i] = Rectangle.Empty;
                }
            }
            #endregion

            #region Lighting
            light_IsPointLight = new bool[NumberOfLights];
            light_Pos = new Vector2[NumberOfLights];
            lightBrightness = new float[NumberOfLights];
            for (int i = 0; i < NumberOfLights; i++)
            {
                if (parent.GameLights[i] != null)
                {
                    light_IsPointLight[i] = parent.GameLights[i].IsPointLight;
                    light_Pos[i] = parent.GameLights[i].Pos * ToEditor;
                    lightBrightness[i] = parent.GameLights[i].Brightness;
                }
                else
                {
                    lightBrightness[i] = -1;
                }

            }
            #endregion

            #region Objects
            objectpos = new Vector2[NumberOfObjects];
            rotation = new float[NumberOfObjects];
            vel = new Vector2[NumberOfObjects];
            Static = new bool[NumberOfObjects];
            imgid = new int[NumberOfObjects];
            mass = new float[NumberOfObjects];
            type = new string[NumberOfObjects];
            friction = new float[NumberOfObjects];

            //Only the points that make up the object
            obj_Points_Pointer = new int[NumberOfObjects];
            obj_Points = new pointd[NumberOfObjects];


            obj_Enabled = new bool[NumberOfObjects];
            obj_OneWay = new bool[NumberOfObjects];
            obj_Hurt = new bool[NumberOfObjects];

            //Pathing
            obj_startpoint = new Vector2[NumberOfObjects];
            obj_endpoint = new Vector2[NumberOfObjects];

            //Rotating
            obj_IsRotating = new bool[NumberOfObjects];
            obj_RotatingSpeed = new float[NumberOfObjects];

            //Special
            obj_bounce = new bool[NumberOfObjects];
            obj_slow = new bool[NumberOfObjects];

            obj_plat_speed = new float[NumberOfObjects];
            obj_plat_wait = new float[NumberOfObjects];

            for (int i = 0; i < NumberOfObjects; i++)
            {
                // An empty object slot keeps zeros and false in every array except objectpos,
                // which receives the off-map sentinel.
                if (parent.GameObjects[i] != null)
                {

                    obj_IsRotating[i] = parent.GameObjects[i].IsRotating;
                    obj_RotatingSpeed[i] = parent.GameObjects[i].RotatingSpeed;

                    obj_Hurt[i] = parent.GameObjects[i].Hurt;

                    obj_OneWay[i] = parent.GameObjects[i].IsOneWay;

                    obj_Enabled[i] = parent.GameObjects[i].body.Enabled;
                    
                    // Only the position is scaled. Rotation and linear velocity are copied in the
                    // body's own units.
                    objectpos[i] = parent.GameObjects[i].body.Position * ToEditor;
                    rotation[i] = parent.GameObjects[i].body.Rotation;
                    vel[i] = parent.GameObjects[i].body.LinearVelocity;
                    Static[i] = parent.GameObjects[i].body.IsStatic;
                    // Infinite mass is replaced with a large finite value, so the stored mass is
                    // never infinity.
                    if (parent.GameObjects[i].body.Mass == float.PositiveInfinity)
                    {
                        mass[i] = 9.999999e+006f;
                    }
                    else
                    {
                        mass[i] = parent.GameObjects[i].body.Mass;
                    }
                    imgid[i] = parent.GameObjects[i].imgid;
                    type[i] = parent.GameObjects[i].type;
                    friction[i] = parent.GameObjects[i].Col.FrictionCoefficient;

                    // The count comes from WorldVertices while the coordinates come from
                    // LocalVertices, so both lists must be at least this long. Each point is the
                    // local vertex offset by the object's center and then scaled: local (-10,0)
                    // with center (50,20) gives (40,20), which is saved as (64,32).
                    obj_Points_Pointer[i] = parent.GameObjects[i].Col.WorldVertices.Count;

                    Vector2[] v = new Vector2[obj_Points_Pointer[i]];
                    for (int t = 0; t < parent.GameObjects[i].Col.WorldVertices.Count; t++)
                    {
                        v[t].X = (parent.GameObjects[i].Col.LocalVertices[t].X + parent.GameObjects[i].center.X) * ToEditor;
                        v[t].Y = (parent.GameObjects[i].Col.LocalVertices[t].Y + parent.GameObjects[i].center.Y) * ToEditor;
                    }
                    // pointd bundles the scaled vertices, their count and the object's tile data,
                    // layer and set.
                    obj_Points[i] = new pointd(v, obj_Points_Pointer[i], parent.GameObjects[i].Tiles, parent.GameObjects[i].Tiles_Layer,parent.GameObjects[i].Tiles_Set);

                    // Both ends of the moving path are scaled like positions. Platform speed and
                    // wait time below are copied unscaled.
                    obj_startpoint[i] = parent.GameObjects[i]._Moving_Pos_One * ToEditor;
                    obj_endpoint[i] = parent.GameObjects[i]._Moving_Pos_Two * ToEditor;

                    obj_bounce[i] = parent.GameObjects[i].IsBouncy;
                    obj_slow[i] = parent.GameObjects[i].IsSlow;

                    obj_plat_speed[i] = parent.GameObjects[i].speed;
                    obj_plat_wait[i] = parent.GameObjects[i].WaitTimer;
                }
                else
                {
                    // An empty object slot is marked by this far-off position; its other fields
                    // stay at their defaults.
                    objectpos[i] = new Vector2(-999999f,-999999f);
                }


            }
            #endregion

            #region Gravity field


            gravpos = new Rectangle[NumberOfGravityFields];
            gravity = new Vector2[NumberOfGravityFields];
            recttype = new bool[NumberOfGravityFields];
            on = new bool[NumberOfGravityFields];
            strenth = new float[NumberOfGravityFields];
            rotatecam = new bool[NumberOfGravityFields];
            grav_Visible = new bool[NumberOfGravityFields];

            for (int i = 0; i < NumberOfGravityFields; i++)
            {
                if (parent.GameGravityFields[i] != null)
                {
                    // Field rectangles are rounded to editor units. The gravity vector and
                    // strength are copied without scaling.
                    gravpos[i] = EditorRect(parent.GameGravityFields[i].rect);
                    gravity[i] = parent.GameGravityFields[i].gravity;
                    recttype[i] = parent.GameGravityFields[i].RectField;
                    on[i] = parent.GameGravityFields[i].on;
                    strenth[i] = parent.GameGravityFields[i].Strength;
                    rotatecam[i] = parent.GameGravityFields[i].RotateCam;
                    grav_Visible[i] = parent.GameGravityFields[i].Visible;
                }
                else
                {
                    // An empty field slot keeps Rectangle.Empty and false flags, and is marked
                    // only by this strength of -1.
                    strenth[i] = -1;
                }

            }

            #endregion

            #region Switch
            switchpos = new Vector2[NumberOfSwtichs];
            gravlinkto = new int[NumberOfSwtichs];
            switchrotation = new float[NumberOfSwtichs];
            switchstayon = new bool[NumberOfSwtichs];
            pan = new bool[NumberOfSwtichs];
            switchtimer = new float[NumberOfSwtichs];
            Activated = new bool[NumberOfSwtichs];
            LastState = new bool[NumberOfSwtichs];

            for (int i = 0; i < NumberOfSwtichs; i++)
            {
                if (parent.GameSwitchs[i] != null)
                {
                    // The switch position comes from its physics body and is scaled. The rotation,
                    // timer and state flags are copied as they are.
                    switchpos[i] = parent.GameSwitchs[i].body.Position * ToEditor;
                    gravlinkto[i] = parent.GameSwitchs[i].gravityfieldid;
                    switchrotation[i] = parent.GameSwitchs[i].body.Rotation;
                    switchstayon[i] = parent.GameSwitchs[i].StayOn;
                    pan[i] = parent.GameSwitchs[i].Pan;
                    switchtimer[i] = parent.GameSwitchs[i].timer;

                    Activated[i] = parent.GameSwitchs[i].Activated;
                    LastState[i] = parent.GameSwitchs[i].LastState;

                }
                else
                {
                    // Only gravlinkto marks an empty switch slot; every other switch array keeps
                    // its default there.
                    gravlinkto[i] = -2;
                }

            }

            #endregion

            #region Teleporter


            teleporterspos = new Rectangle[NumberOfTeleporters];
            linkto = new int[NumberOfTeleporters];


            for (int i = 0; i < NumberOfTeleporters; i++)
            {
                if (parent.GameTeleporters[i] != null)
                {
                    teleporterspos[i] = EditorRect(parent.GameTeleporters[i].Rect);
                    linkto[i] = parent.GameTeleporters[i].LinkToTeliporter;
                }
                else
                {
                    // An empty teleporter slot keeps a zero rectangle and is marked by this -3.
                    linkto[i] = -3;
                }

            }

            #endregion

            #region BackDrop
            // The backdrop layer also serves as the empty-slot marker, set to -1 in the else
            // branch below.
            layer = new float[NumberOfBackdrops];
            backdroppos = new Vector2[NumberOfBackdrops];
            backdropimgid = new int[NumberOfBackdrops];
            backdroprotation = new float[NumberOfBackdrops];
            LockTheXAxis = new bool[NumberOfBackdrops];
            LockTheYAxis = new bool[NumberOfBackdrops];

            for (int i = 0; i < NumberOfBackdrops; i++)
            {
                if (parent.GameBackDrops[i] != null)
                {
                    layer[i] = parent.GameBackDrops[i].Layer;
                    backdroppos[i] = parent.GameBackDrops[i].Pos * ToEditor;
                    backdropimgid[i] = parent.GameBackDrops[i].imgid;
                    // Rotation is always written as 0, whatever the backdrop's state.
                    backdroprotation[i] = 0;
                    LockTheXAxis[i] = parent.GameBackDrops[i].LockXAxis;
                    LockTheYAxis[i] = parent.GameBackDrops[i].LockYAxis;

                }
                else
                {
                    layer[i] = -1;
                }

            }
            #endregion

            // Joints are sized by the parent's JointPointer, and each slot is stored as one
            // jointdata value and not as parallel arrays.
            JointPointer = parent.JointPointer;
            Joints = new jointdata[JointPointer];
            for (int i = 0; i < JointPointer; i++)
            {
                if (parent.GameJoints[i] == null)
                {
                    // An empty joint slot stores body ids of -1 and a zero anchor.
                    Joints[i] = new jointdata(-1, -1, Vector2.Zero);

                }
                else
                {
                    // The body ids are copied unchanged and only the anchor point is scaled to
                    // editor units.
                    Joints[i] = new jointdata(parent.GameJoints[i].body1, parent.GameJoints[i].body2, parent.GameJoints[i].Joint.Anchor * ToEditor);
                }
            }


            //New For version 1.1
            Partical_Type = new byte[NumberOfParticals];
            Partical_On_Col = new bool[NumberOfParticals];
            Partical_Pos = new Rectangle[NumberOfParticals];
            for (int i = 0; i < NumberOfParticals; i++)
            {
                if (parent.GameParticalTrigger[i] != null)
                {
                    Partical_Type[i] = parent.GameParticalTrigger[i].Partical_Id;
                    Partical_On_Col[i] = parent.GameParticalTrigger[i].On_Collision;
                    Partical_Pos[i] = EditorRect(parent.GameParticalTrigger[i].Area);
                }
                else
                {
                    // A type of byte.MaxValue marks an empty trigger slot; its area stays a zero
                    // rectangle and its collision flag stays false.
                    Partical_Type[i] = byte.MaxValue;
                }
            }







        }


    }
}
