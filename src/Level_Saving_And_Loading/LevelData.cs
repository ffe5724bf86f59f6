/*
 * Loads and saves game data as XML through the Datuma type, and tracks load progress for display.
 * Load and Save do not do the work themselves. Load resets the game modes, and each of them sets a
 * request flag on the parent and stores the path in _Thread_Physics_SavePath; LoadLevel and
 * SaveLevel clear that flag when they run. LoadLevel opens the file through TitleContainer, clears
 * the physics simulator and deserializes a Datuma. It then rebuilds lights, regions, objects,
 * gravity fields, switches, teleporters, backdrops, joints, particle triggers and coins in the
 * parent's arrays, raising PercentCompleate from 0 to 100 in stages. SaveLevel snapshots the
 * parent into a new Datuma and serializes it over the target file.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using The_Gravity_Effect_2_The_Rise_Of_The;

namespace Level_Saving_And_Loading
{
    public class LevelData
    {
        /// <summary>
        /// Load progress from 0 to 100, updated as each section of LoadLevel runs: lights up to 10,
        /// regions to 30, objects to 40, gravity fields to 50, switches to 60, teleporters to 70,
        /// backdrops to 80, then 90 and 100.
        /// </summary>
        public float PercentCompleate;
        /// <summary>
        /// Holds the last deserialized or saved Datuma. LoadLevel reads all level content from it
        /// and rewrites some of its mass values while building objects.
        /// </summary>
        public Datuma Level;
        public string Default_File_Loc = "";
        /// <summary>
        /// Game whose arrays and settings LoadLevel fills and SaveLevel reads from.
        /// </summary>
        public Game1 parent;

        public LevelData(Game1 TheParent,string DefaultFileLoc)
        {
            parent = TheParent;
            Default_File_Loc = DefaultFileLoc;
        }

        bool LoadFromStorageDevice;
        /// <summary>
        /// Last path passed to LoadLevel.
        /// </summary>
        string filen;
        
        /// <summary>
        /// Only queues the load. It clears all five game-mode flags, raises the parent's load
        /// request and stores the path in the same _Thread_Physics_SavePath field that Save uses,
        /// so a load and a save queued together share one path.
        /// </summary>
        public void Load(string file,bool loadfromstoragedevice)
        {
            parent.GameMode_Ball = false;
            parent.GameMode_Flip = false;
            parent.GameMode_LongJump = false;
            parent.GameMode_Spinner = false;
            parent.GameMode_Wheely = false;
            parent._Thread_Physics_LoadMapRequest = true;
            LoadFromStorageDevice = loadfromstoragedevice;
            parent._Thread_Physics_SavePath = file;
     
        }

        /// <summary>
        /// Clears the load request first, then records the path on the parent and in filen. Each
        /// indexed array in the deserialized data is read up to its matching count, so every such
        /// array must be at least that long.
        /// </summary>
        public void LoadLevel(string file)
        {
            parent._Thread_Physics_LoadMapRequest = false;
            PercentCompleate = 0;
            parent._currentfilepath = file;
            filen = file;
            using (Stream stream = TitleContainer.OpenStream(file))
            {
                // The simulator is cleared before any new objects are built, so bodies from the
                // previous level are not mixed with the new ones.
                parent.physicsSimulator.Clear();
                XmlSerializer deserializer = new XmlSerializer(typeof(Datuma));
                // Deserialize (convert) the XML data into an actual object.
                Level = (Datuma)deserializer.Deserialize(stream);

                parent.Level_Editor_Texture_Set = Level.Level_Editor_Set;
                parent.Level_Editor_Planet = Level.Level_Editor_Planet;
                parent.Level_Editor_PlanetAngle = Level.Level_Editor_Planet_Angle;


                // Positions from the file are scaled by 0.625 throughout this method; for example,
                // a start at (800, 320) becomes (500, 200).
                parent.Player1StartLoc = Level.StartLocPlayerOne * 0.625f;

                // While the bike selection menu is open the player is not reset; only the start
                // location is stored.
                if (parent.Menus.SelectingBike == false)
                {
                    parent.Player1.Reset(Level.StartLocPlayerOne * 0.625f);
                }
                
                // This only ever sets the flag to true; a start position of zero leaves it as it
                // was.
                if (Level.StartLocPlayerOne != Vector2.Zero)
                    parent.HaveStartLocPlayer1 = true;


                // Bounds are scaled and then truncated by the int cast; for example, Camera_Max.X
                // of 1001 gives 625.625 and is stored as 625.
                parent.camera.CamaraBoundryLeft = (int)(Level.Camera_Min.X*0.625f);
                parent.camera.CamaraBoundryUp = (int)(Level.Camera_Min.Y*0.625f);
                parent.camera.CamaraBoundryRight = (int)(Level.Camera_Max.X * 0.625f);
                parent.camera.CamaraBoundryDown = (int)(Level.Camera_Max.Y * 0.625f);
                parent.Day_System = Level.Day_System;

                // SET POINTERS
                parent.BackdropPointer = Level.NumberOfBackdrops;
                // The counts from the file become the parent's active sizes, and the loops below
                // run up to these values.
                parent.TeleporterPointer = Level.NumberOfTeleporters;
                parent.SwitchPointer = Level.NumberOfSwtichs;
                parent.RegionPointer = Level.NumberOfRegions;
                parent.gravityfieldpointer = Level.NumberOfGravityFields;
                parent.LightPointer = Level.NumberOfLights;
                // END POINTERS


                #region LOAD LIGHTS
                for (int i = 0; i < Level.NumberOfLights; i++)
                {
                    // Lights with a brightness of zero or less are skipped, and their GameLights
                    // slot is not rebuilt.
                    if (Level.lightBrightness[i] > 0)
                    {
                        parent.GameLights[i] = new LightClass(parent,Level.light_Pos[i] * 0.625f, Level.lightBrightness[i]);
                        parent.GameLights[i].IsPointLight = Level.light_IsPointLight[i];
                    }
                }
                #endregion

                // Lights account for the first 10 percent.
                PercentCompleate = 10;

                #region Load Regions
                for (int i = 0; i < parent.RegionPointer; i++)
                {
                    // A region is built only when its stored rectangle is not empty. Its position
                    // is the rectangle's corner offset by 50 on both axes, and empty rectangles
                    // set the slot to null.
                    if (Level.regionpos[i] != Rectangle.Empty & Level.regionpos[i] != Rectangle.Empty & i < parent.RegionPointer)
                    {
                        parent.GameRegions[i] = new RegionClass(Level.thetype[i],
                        new Vector2((Level.regionpos[i].X + 50), (Level.regionpos[i].Y + 50)),
                        parent);
                        parent.GameRegions[i].idnumber = Level.idnumber[i];

                        // Arrays missing from the XML deserialize as null, so files without region
                        // timers give every region an activation length of zero.
                        if (Level.region_timer != null)
                        {
                            parent.GameRegions[i].LenghtOfActivation = Level.region_timer[i];
                        }
                        else
                        {
                            parent.GameRegions[i].LenghtOfActivation = 0;
                        }

                        if (Level.region_height != null)
                        {
                            // Size is scaled like the positions; for example, a stored height of
                            // 160 becomes 100. Without size data every region is 100 by 100.
                            parent.GameRegions[i].Rect.Height = (int)(Level.region_height[i]*0.625f);
                            parent.GameRegions[i].Rect.Width = (int)(Level.region_width[i] * 0.625f);
                        }
                        else
                        {
                            parent.GameRegions[i].Rect.Height = 100;
                            parent.GameRegions[i].Rect.Width = 100;
                        }




                        // Regions cover 0 to 30 percent; with 10 regions, i = 5 gives 15.
                        PercentCompleate = (((float)i / (float)parent.RegionPointer))* 30;
                    }
                    else
                    {
                        parent.GameRegions[i] = null;
                    }

                }
                PercentCompleate = 30;
                #endregion
                PercentCompleate = 30;

                #region Load all the Objects
                // Old objects are cleared up to the previous level's count before ObjectPointer is
                // replaced, so slots beyond the new count do not keep objects from the last level.
                for (int i = 0; i < parent.ObjectPointer; i++)
                {
                    parent.GameObjects[i] = null;
                }

                // From here on, ObjectPointer is the new level's object count.
                parent.ObjectPointer = Level.NumberOfObjects;

                for (int i = 0; i < Level.NumberOfObjects; i++)
                {
                    // Entries without point data are skipped, and their slot is not filled here.
                    if (Level.obj_Points[i].pointdata != null)
                    {
                      

                        // This exact stored mass becomes infinity, and an infinite mass is what
                        // marks a moving platform further down.
                        if (Level.mass[i] == 9.999999e+006f)
                        {
                            Level.mass[i] = float.PositiveInfinity;
                        }

                        parent.GameObjects[i] = new GameObjectsClass(
                               Level.obj_Points[i].pointdata, Level.obj_Points_Pointer[i],
                               Level.mass[i], (byte)Level.imgid[i],parent);



                        #region Set Textures
                        // Lock the platforms
                        if (Level.mass[i] == float.PositiveInfinity)
                        {
                            parent.GameObjects[i]._Is_Moving_Platform = true;
                        }


                        // v walks the flat tile arrays row by row; with 8 columns, row 2 column 3
                        // reads index 19.
                        int v = 0;
                        // Files whose FileVersion equals 1.1 store 10 by 8 grids (80 entries) for
                        // tiles, layer and tile set, plus platform speed and wait. Other versions
                        // store 8 by 6 grids (48 entries) and no tile set.
                        if (Level.FileVersion == 1.1f)
                        {
                            for (int y = 0; y < 10; y++)
                            {
                                for (int x = 0; x < 8; x++)
                                {
                                    parent.GameObjects[i].Tiles[y, x] = Level.obj_Points[i].ImgTiles[v];


                                    v += 1;
                                }

                            }

                            // When the layer or tile set data is absent, that grid is filled with
                            // zeros.
                            if (Level.obj_Points[i].ImgLayer != null)
                            {
                                v = 0;
                                for (int y = 0; y < 10; y++)
                                {
                                    for (int x = 0; x < 8; x++)
                                    {
                                        parent.GameObjects[i].Tiles_Layer[y, x] = Level.obj_Points[i].ImgLayer[v];
                                        v += 1;
                                    }

                                }
                            }
                            else
                            {
                                for (int y = 0; y < 10; y++)
                                {
                                    for (int x = 0; x < 8; x++)
                                    {
                                        parent.GameObjects[i].Tiles_Layer[y, x] = 0;

                                    }

                                }
                            }

                            if (Level.obj_Points[i].ImgType != null)
                            {
                                v = 0;
                                for (int y = 0; y < 10; y++)
                                {
                                    for (int x = 0; x < 8; x++)
                                    {
                                        parent.GameObjects[i].Tiles_Set[y, x] = Level.obj_Points[i].ImgType[v];
                                        v += 1;
                                    }

                                }
                            }
                            else
                            {
                                for (int y = 0; y < 10; y++)
                                {
                                    for (int x = 0; x < 8; x++)
                                    {
                                        parent.GameObjects[i].Tiles_Set[y, x] = 0;


                                    }

                                }
                            }
                            // When speed data is present, obj_plat_wait is indexed as well, so the
                            // two arrays must come together.
                            if (Level.obj_plat_speed != null)
                            {
                                parent.GameObjects[i].speed = Level.obj_plat_speed[i];
                                parent.GameObjects[i].WaitTimer = Level.obj_plat_wait[i];
                            }
                        }
                        else
                        {
                            // Older layout of 8 rows of 6, so ImgTiles needs at least 48 entries
                            // per object; v starts at 0 from its declaration.
                            for (int y = 0; y < 8; y++)
                            {
                                for (int x = 0; x < 6; x++)
                                {

                                    parent.GameObjects[i].Tiles[y, x] = Level.obj_Points[i].ImgTiles[v];


                                    v += 1;
                                }

                            }

                            if (Level.obj_Points[i].ImgLayer != null)
                            {
                                v = 0;
                                for (int y = 0; y < 8; y++)
                                {
                                    for (int x = 0; x < 6; x++)
                                    {
                                        parent.GameObjects[i].Tiles_Layer[y, x] = Level.obj_Points[i].ImgLayer[v];
                                        v += 1;
                                    }

                                }
                            }
                            else
                            {
                                for (int y = 0; y < 8; y++)
                                {
                                    for (int x = 0; x < 6; x++)
                                    {
                                        parent.GameObjects[i].Tiles_Layer[y, x] = 0;

                                    }

                                }
                            }

                        }
                        #endregion


                        // Body settings from the file. IsStatic may be overridden further down for
                        // infinite-mass objects.
                        parent.GameObjects[i].body.Rotation = Level.rotation[i];
                        parent.GameObjects[i].body.LinearVelocity = Level.vel[i];
                        parent.GameObjects[i].body.Position = Level.objectpos[i] * 0.625f;
                        parent.GameObjects[i].body.IsStatic = Level.Static[i];

                        if (Level.mass[i] == 0)
                        {
                            Level.mass[i] = 10;

                        }



                        // Friction is applied to the collision geometry only when the file has
                        // friction data; otherwise whatever GameObjectsClass set is kept.
                        if (Level.friction != null)
                        {
                            parent.GameObjects[i].Col.FrictionCoefficient = Level.friction[i];
                        }

                        // Optional per-object flags: when an array is absent from the file,
                        // objects default to enabled, not one-way and not hurting.
                        if (Level.obj_Enabled == null)
                        {
                            parent.GameObjects[i].body.Enabled = true;
                        }
                        else
                        {
                            parent.GameObjects[i].body.Enabled = Level.obj_Enabled[i];
                        }


                        if (Level.obj_OneWay == null)
                        {
                            parent.GameObjects[i].IsOneWay = false;
                        }
                        else
                        {
                            parent.GameObjects[i].IsOneWay = Level.obj_OneWay[i];
                        }

                        if (Level.obj_Hurt == null)
                        {
                            parent.GameObjects[i].Hurt = false;
                        }
                        else
                        {
                            parent.GameObjects[i].Hurt = Level.obj_Hurt[i];
                        }

                        // Objects cover 30 to 40 percent; object 25 of 50 gives 35.
                        PercentCompleate = (((float)i / (float)Level.NumberOfObjects) * 10) + 30;

                        // Hurting objects have their collision geometry's Tag set to the string
                        // "hurt".
                        if (parent.GameObjects[i].Hurt == true)
                        {
                            parent.GameObjects[i].Col.Tag = "hurt";
                        }


                        // Rotation flag and speed are read together, so obj_RotatingSpeed must be
                        // present whenever obj_IsRotating is.
                        if (Level.obj_IsRotating != null)
                        {
                            parent.GameObjects[i].IsRotating = Level.obj_IsRotating[i];
                            parent.GameObjects[i].RotatingSpeed = Level.obj_RotatingSpeed[i];
                        }

                        // Infinite-mass objects are made non-static, overriding the stored Static
                        // value, and ignore gravity. Their path endpoints are scaled like other
                        // positions. Without path data, and for every other object, both endpoints
                        // are zero.
                        if (Level.mass[i] == float.PositiveInfinity)
                        {
                            parent.GameObjects[i]._Is_Moving_Platform = true;
                            parent.GameObjects[i].body.IgnoreGravity = true;
                            parent.GameObjects[i].body.IsStatic = false;
                            // Pathing
                            if (Level.obj_startpoint != null)
                            {
                                parent.GameObjects[i]._Moving_Pos_One = Level.obj_startpoint[i] * 0.625f;
                                parent.GameObjects[i]._Moving_Pos_Two = Level.obj_endpoint[i] * 0.625f;

                                
                            }
                            else
                            {
                                parent.GameObjects[i]._Moving_Pos_One = Vector2.Zero;
                                parent.GameObjects[i]._Moving_Pos_Two = Vector2.Zero;
                            }
                        }
                        else
                        {
                            parent.GameObjects[i]._Moving_Pos_One = Vector2.Zero;
                            parent.GameObjects[i]._Moving_Pos_Two = Vector2.Zero;
                        }

                        // Bounce and slow flags are read together, so obj_slow must be present
                        // whenever obj_bounce is.
                        if (Level.obj_bounce != null)
                        {
                            parent.GameObjects[i].IsBouncy = Level.obj_bounce[i];
                            parent.GameObjects[i].IsSlow = Level.obj_slow[i];
                        }


                        // Called last, once all body and geometry settings above have been
                        // applied.
                        parent.GameObjects[i].LinkCol();

                    }
                }

                PercentCompleate = 40;
                #endregion

                #region Gravity Fields
                for (int i = 0; i < parent.gravityfieldpointer; i++)
                {
                    // The length check guards the index, and a stored strength of -1 marks an
                    // empty slot, which is set to null. Gravity field positions are passed
                    // unscaled, unlike most positions here.
                    if (Level.strenth.Length >= parent.gravityfieldpointer && Level.strenth[i] != -1 && i < parent.gravityfieldpointer)
                    {
                        parent.GameGravityFields[i] = new GravityFieldClass(Level.gravpos[i], Level.gravity[i], Level.on[i]);
                        parent.GameGravityFields[i].RectField = Level.recttype[i];
                        parent.GameGravityFields[i].Strength = Level.strenth[i];

                        if (Level.rotatecam != null)
                            parent.GameGravityFields[i].RotateCam = Level.rotatecam[i];

                        PercentCompleate = ((((float)i) / (float)parent.gravityfieldpointer) * 10) + 40;
                        // grav_Visible has no null check, so it must be present for every built
                        // field.
                        parent.GameGravityFields[i].Visible = Level.grav_Visible[i];
                    }
                    else
                    {
                        parent.GameGravityFields[i] = null;
                    }
                }
                PercentCompleate = 50;
                #endregion

                #region Gravity Switchs
                for (int i = 0; i < parent.SwitchPointer; i++)
                {
                    // Switches use -2 in gravlinkto as the empty marker, and their positions are
                    // used unscaled. Each optional setting below is applied only when its array
                    // exists in the file.
                    if (Level.gravlinkto.Length >= parent.SwitchPointer && Level.gravlinkto[i] != -2 & i < parent.SwitchPointer)
                    {
                        parent.GameSwitchs[i] = new SwitchesClass(parent, (Level.switchpos[i]), Level.switchrotation[i]);
                        parent.GameSwitchs[i].gravityfieldid = Level.gravlinkto[i];


                            if (Level.switchstayon != null)
                                parent.GameSwitchs[i].StayOn = Level.switchstayon[i];

                            if (Level.pan != null)
                                parent.GameSwitchs[i].Pan = Level.pan[i];

                            if (Level.switchtimer != null)
                                parent.GameSwitchs[i].timer = Level.switchtimer[i];

                            if (Level.Activated != null)
                                parent.GameSwitchs[i].Activated = Level.Activated[i];

                            if(Level.LastState != null)
                                parent.GameSwitchs[i].LastState = Level.LastState[i];

                        PercentCompleate = ((((float)i) / (float)parent.SwitchPointer) * 10) + 50;
                    }
                    else
                    {
                        parent.GameSwitchs[i] = null;
                    }
                }
                PercentCompleate = 60;
                #endregion

                #region Teleporters
                for (int i = 0; i < parent.TeleporterPointer; i++)
                {
                    // Teleporters use -3 in linkto as the empty marker and keep unscaled
                    // positions; they cover 60 to 70 percent.
                    if (Level.linkto.Length >= parent.TeleporterPointer && Level.linkto[i] != -3 & i < parent.TeleporterPointer)
                    {
                        parent.GameTeleporters[i] = new TeliporterClass(Level.teleporterspos[i],parent);
                        parent.GameTeleporters[i].LinkToTeliporter = Level.linkto[i];

                        PercentCompleate = ((((float)i) / (float)parent.TeleporterPointer) * 10) + 60;
                    }
                    else
                    {
                        parent.GameTeleporters[i] = null;
                    }
                }
                PercentCompleate = 70;
                #endregion

                #region Backdrops
                for (int i = 0; i < parent.BackdropPointer; i++)
                {
                    if (Level.layer.Length >= parent.BackdropPointer && Level.layer[i] != -1 & i < parent.BackdropPointer)
                    {
                       

                        // With power saving off, every backdrop whose layer is not -1 is built,
                        // with optional axis locks applied when present.
                        if (parent.SavePowerMode == false)
                        {
                            parent.GameBackDrops[i] = new backdropclass(Level.layer[i], (Level.backdroppos[i] * 0.625f), (Level.backdropimgid[i]));

                            if (Level.LockTheXAxis != null)
                                parent.GameBackDrops[i].LockXAxis = Level.LockTheXAxis[i];

                            if (Level.LockTheYAxis != null)
                                parent.GameBackDrops[i].LockYAxis = Level.LockTheYAxis[i];

                            PercentCompleate = ((((float)i) / (float)parent.BackdropPointer) * 10) + 70;
                        }
                        else
                        {
                            // In Save power mode, only load the basic backgrounds.
                            if (Level.backdropimgid[i] == 0 || (Level.backdropimgid[i] >= 12 & Level.backdropimgid[i] <= 27))
                            {
                                // Only image ids 0 and 12 through 27 pass this test; for example,
                                // id 5 is skipped and no backdrop is built for it.
                                parent.GameBackDrops[i] = new backdropclass(Level.layer[i], (Level.backdroppos[i] * 0.625f), (Level.backdropimgid[i]));

                                if (Level.LockTheXAxis != null)
                                    parent.GameBackDrops[i].LockXAxis = Level.LockTheXAxis[i];

                                if (Level.LockTheYAxis != null)
                                    parent.GameBackDrops[i].LockYAxis = Level.LockTheYAxis[i];


                                PercentCompleate = ((((float)i) / (float)parent.BackdropPointer) * 10) + 70;
                            }
                        }
                    }
                    else
                     {
                        parent.GameBackDrops[i] = null;
                    }
                }
                #endregion
                PercentCompleate = 80;



                PercentCompleate = 90;
                #region Joints
                // Joint slots with body1 of -1 become null. Others are built from two stored body
                // indexes and a scaled position.
                parent.JointPointer = Level.JointPointer;

                for (int i = 0; i < parent.JointPointer; i++)
                {
                    if (Level.Joints[i].body1 == -1)
                    {
                        parent.GameJoints[i] = null;
                    }
                    else
                    {
                        parent.GameJoints[i] = new JointClass(parent, Level.Joints[i].body1, Level.Joints[i].body2, Level.Joints[i].Pos*0.625f);
                    }

                }
                #endregion


                #region Particals
                // A particle type of 255 marks an empty slot. Trigger areas scale all four
                // rectangle values by 0.625, so 160 by 80 becomes 100 by 50.
                parent.ParticalTriggerPointer = Level.NumberOfParticals;
                for (int i = 0; i < Level.NumberOfParticals; i++)
                {
                    if (Level.Partical_Type[i] != 255)
                    {
                        parent.GameParticalTrigger[i] = new ParticalEffectClass(Vector2.Zero, parent.Content);
                        parent.GameParticalTrigger[i].Area = new Rectangle((int)(Level.Partical_Pos[i].X*0.625f), (int)(Level.Partical_Pos[i].Y*0.625f), 
                            (int)(Level.Partical_Pos[i].Width*0.625f), (int)(Level.Partical_Pos[i].Height*0.625f));

                        parent.GameParticalTrigger[i].Partical_Id = Level.Partical_Type[i];
                        parent.GameParticalTrigger[i].On_Collision = Level.Partical_On_Col[i];
                    }
                    else
                    {
                        parent.GameParticalTrigger[i] = null;
                    }
                }
                #endregion

                // Coins are rebuilt from scratch; when the file has no coin data the list stays
                // empty.
                parent.CoinPos.Clear();
                if (Level.TheCoinPos != null)
                {
                    foreach (var cont in Level.TheCoinPos)
                    {
                        parent.CoinPos.Add(new CoinClass(cont * 0.625f));
                    }
                }

                PercentCompleate = 100;

                // Runs after loading reaches 100 percent and fetches tokens for the menu's current
                // level.
                parent.Menus.TokenHandler.GetTokensForLevel(parent.Menus.CurrentLevel);

            }
        }

        /// <summary>
        /// Only queues the save by storing the path and raising the save request; SaveLevel does
        /// the writing.
        /// </summary>
        public void Save(string file)
        {
            parent._Thread_Physics_SavePath = file;
            parent._Thread_Physics_SaveMapRequest = true;
        }

        public void SaveLevel(string file)
        {
            parent._Thread_Physics_SaveMapRequest = false;
            // FileMode.Create makes a new file or truncates an existing one before the XML is
            // written.
            using (Stream stream = File.Open(file, FileMode.Create))
            {
                // The snapshot is taken from the parent's current state and kept in Level as well.
                Level = new Datuma(parent);
                XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                // Serialize the contents to the XML file.
                serializer.Serialize(stream, Level);
            }
        }
       
    }
}
