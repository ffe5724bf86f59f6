/*
 * Builds a snapshot of the player's profile, progress, statistics, settings and personal-best
 * ghost runs from a Game1 instance so it can be written out with XmlSerializer. The constructor
 * copies each value from the parent game, its menus, medal handler, player and ghost data into
 * public fields, which XmlSerializer then writes. When reading, XmlSerializer uses the struct's
 * implicit parameterless constructor, so the Game1 constructor only runs when a snapshot is taken
 * for saving. If the profile has no key, one is generated before PrimaryKey is read, so the saved
 * Key comes from that call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Level_Saving_And_Loading;
using The_Gravity_Effect_2_The_Rise_Of_The;
using System.Xml.Serialization;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public struct Datuma
    {
        public bool HaveAskedForDataConnection;
        public bool DataConnectionEnabled;
        public byte CurrentConnectonTimeSetting;
        public float LengthOfPlay;
        public int TotalBlowUps;
        public int TotalCrahses;
        public int TotalBonesBroken;
        public int TotalAttemps;
        public byte Number_Of_Bikes_Own;
        public byte current_Bike_Selected;
        public byte Tutorial_Pos;
        public float _Music_Volume;
        public float _Effect_Volume;
        public bool IsMute;
        public bool IsPowerSaverMode;
        public CollectMedalsStruc[] CollectMedals;
        public PersonalBestTimeClass[] PbTimes;
        public bool[] HaveUsedBike;
        public byte ControlerPreset;
        public bool HaveAddComputerScores;
        public string SaveFileVersion;
        public List<GhostDataStru> PbGhost;
        public bool UseAccelaromiters;
        public byte TiltSettupUsing;
        public byte TouchSettupUsing;
        public float TiltSensitivity;
        public float TouchSensitivity;
        public byte AskForReview;
        public string Key;

        public byte HUDBoostBar;
        public bool HUDTiltMeter;
        public bool HUDTokens;
        public bool HUDTime;

        public List<string> levelscompleated;

        /// <summary>
        /// Needs the parent's menus, medal handler, player, music and ghost data to be set up
        /// already. Every field is assigned here, as a struct constructor must do before it
        /// returns.
        /// </summary>
        public Datuma(Game1 parent)
        {
            IsPowerSaverMode = parent.SavePowerMode;
            HaveAddComputerScores = parent._Create_Fake_Scores;

            // GenerateKey is called with the gamertag only when no key exists, so the assignment
            // to Key below reads either the existing key or the one just generated.
            if (parent.ProfileOne.PrimaryKey == null) // Sets up profile stuff
                parent.ProfileOne.GenerateKey(parent.ProfileOne.gamertag);

            Key = parent.ProfileOne.PrimaryKey;


            #region Collect Medals Struc
            // The array is sized to the handler's count, and each entry copies a name plus
            // Medals[0], [1] and [2], so every collected-medal record needs at least three medal
            // entries.
            CollectMedals = new CollectMedalsStruc[parent.Menus.MedalHandler.CollectedMedals.Count];
            for (int i = 0; i < parent.Menus.MedalHandler.CollectedMedals.Count; i++)
            {
                CollectMedals[i] = new CollectMedalsStruc(
                    parent.Menus.MedalHandler.CollectedMedals[i].Name,
                    parent.Menus.MedalHandler.CollectedMedals[i].Medals[0],
                    parent.Menus.MedalHandler.CollectedMedals[i].Medals[1],
                    parent.Menus.MedalHandler.CollectedMedals[i].Medals[2]);
            }
            #endregion

            // Copies each personal best's name, level time and SendToSever flag, keeping the
            // handler's order so index i here matches index i there.
            PbTimes = new PersonalBestTimeClass[parent.Menus.MedalHandler.Pb.Count];
            for (int i = 0; i < parent.Menus.MedalHandler.Pb.Count; i++)
            {
                PbTimes[i] = new PersonalBestTimeClass(parent.Menus.MedalHandler.Pb[i].Name,
                    parent.Menus.MedalHandler.Pb[i].LvlTime,
                    parent.Menus.MedalHandler.Pb[i].SendToSever);
            }

            #region Bikes used

            // The length follows _BikeSet but the values come from Menus.UsedBikes, so UsedBikes
            // must have at least as many entries as _BikeSet.
            HaveUsedBike = new bool[parent._BikeSet.Length];
            for (int i = 0; i < parent._BikeSet.Length; i++)
            {
                HaveUsedBike[i] = parent.Menus.UsedBikes[i];
            }
            #endregion

            _Music_Volume = parent.GameMusic.Volume;
            // Effect volume is taken from the global SoundEffect.MasterVolume, not from any one
            // sound.
            _Effect_Volume = SoundEffect.MasterVolume;

            #region bike stuff

            Number_Of_Bikes_Own = parent._Number_Of_Bikes_Own;
            current_Bike_Selected = parent.Menus.CurrentBike;

            #endregion

            Tutorial_Pos = parent._Showing_Tutorial_Number;

            #region Player stuff
            LengthOfPlay = parent.Player1._Time_Spent;
            TotalBlowUps = parent.Player1._Engine_Blowups;
            TotalCrahses = parent.Player1._Crashes;
            TotalBonesBroken = parent.Player1._BonesBroken;
            TotalAttemps = parent.Player1._Number_Of_Attemps;
            #endregion

            ControlerPreset = parent.CurrentPlayerPreset;

            #region Ghost Data

            // New ghost entries are built rather than reusing the parent's list: one GhostDataStru
            // per personal run, then each recorded segment's timestep, position and rotation is
            // appended to the entry just added, which is always the last in the list.
            PbGhost = new List<GhostDataStru>();

            if (parent.GhostLevelData.PersonalData.Count != 0)
            {
                for (int i = 0; i < parent.GhostLevelData.PersonalData.Count; i++)
                {
                    PbGhost.Add(new GhostDataStru(parent.GhostLevelData.PersonalData[i].LevelName, parent.GhostLevelData.PersonalData[i].Bike));
                    for (int j = 0; j < parent.GhostLevelData.PersonalData[i].Segments.Count; j++)
                    {
                        PbGhost[PbGhost.Count - 1].Segments.Add(new GhostSegmentData(parent.GhostLevelData.PersonalData[i].Segments[j].timestep,
                            parent.GhostLevelData.PersonalData[i].Segments[j].Pos, parent.GhostLevelData.PersonalData[i].Segments[j].Rotation));
                    }
                }
            }
            #endregion

            UseAccelaromiters = parent.UseAccelerometer;
            TiltSettupUsing = parent.Menus.TiltScreenLayout;
            TouchSettupUsing = parent.Menus.TouchScreenLayout;

            #region Data Connection
            // Written as true on every save made through this constructor, whatever the parent's
            // state.
            HaveAskedForDataConnection = true;
            DataConnectionEnabled = parent.Menus.DataOn;
            CurrentConnectonTimeSetting = parent.Menus.CurrentSyncTimeSetting;
            #endregion

            AskForReview = parent.Menus.AskForReview;

            TiltSensitivity = parent.AccelerometerSensitivity;
            TouchSensitivity = parent.TouchSensitivity;

            IsMute = parent.GameMusic.IsMute;

            HUDBoostBar = parent.HUDBoostBar;
            HUDTiltMeter = parent.HUDTiltMeter;
            HUDTokens = parent.HUDTokens;
            HUDTime = parent.HUDTime;

            // Assigns the list reference itself, not a copy, so changes to Menus.LevelsCompleted
            // made before serialization show up in this field.
            levelscompleated = parent.Menus.LevelsCompleted;

            // Version string stamped on every snapshot built here.
            SaveFileVersion = "v1.5";



        }


    }

}
