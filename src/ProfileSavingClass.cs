/*
 * Saves and restores the current profile's progress and settings as XML in isolated storage, with
 * one file per gamertag. Save takes a snapshot of the game through the Datuma constructor and
 * writes it. It then saves the global scores and moves the profile to the front of the device's
 * profile list. Load reads the scores first, then either the profile's file or the Fresh snapshot,
 * and Restore copies the fields back into the game. KeepFresh must run before Load finds a name
 * with no file, or Fresh is still null when it is read.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // Writes the profile (Datuma) and the leaderboards to isolated storage and reads them back.
    public class ProfileSavingClass
    {
        // A profile of no progress, as the game starts, for a name that has no save yet
        private string Fresh;

        public bool IsSaving;
        public bool IsLoading;
        public bool HasLoaded;
        private Game1 Parent;

        public ProfileSavingClass(Game1 theparent)
        {
            Parent = theparent;
        }

        // Each profile keeps its own save.
        private string ProfileFile
        {
            // Characters that are invalid in file names are dropped, so the gamertag "a/b" gives
            // "profile ab.xml". Names that differ only by such characters therefore share one
            // file.
            get { return "profile " + string.Concat(Parent.ProfileOne.gamertag.Split(Path.GetInvalidFileNameChars())) + ".xml"; }
        }

        public void KeepFresh()
        {
            StringWriter fresh = new StringWriter();
            // The snapshot is kept as XML text, and Load deserializes a new Datuma from it each
            // time, so restoring a fresh profile never shares objects with an earlier restore.
            new XmlSerializer(typeof(Datuma)).Serialize(fresh, new Datuma(Parent));
            Fresh = fresh.ToString();
        }

        public void Save()
        {
            IsSaving = true;
            Datuma profile = new Datuma(Parent);
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(ProfileFile))
                new XmlSerializer(typeof(Datuma)).Serialize(stream, profile);
            // The profile file is written first, then the scores, then profiles.xml with the
            // current completion percentage.
            Parent.GloableScores.Save();
            Parent.ProfileOne.KeepProfile(Parent.Menus.PerscentageCompleate);
            IsSaving = false;
        }

        public void Load()
        {
            IsLoading = true;
            HasLoaded = true;
            // The scores are loaded before Restore, because MakeScores runs after Restore and adds
            // to boards that must already be in place.
            Parent.GloableScores.Load();
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(ProfileFile))
                {
                    using (Stream stream = store.OpenFile(ProfileFile, FileMode.Open))
                        Restore((Datuma)new XmlSerializer(typeof(Datuma)).Deserialize(stream));
                }
                else
                {
                    Restore((Datuma)new XmlSerializer(typeof(Datuma)).Deserialize(new StringReader(Fresh)));
                    // The key is generated after Restore, because Restore has just overwritten
                    // PrimaryKey with the fresh snapshot's key.
                    Parent.ProfileOne.GenerateKey(Parent.ProfileOne.gamertag);
                }
            }
            // Restore sets this flag from the save, so the computer scores are made at most once
            // per profile: a save with HaveAddComputerScores set skips them.
            if (!Parent._Create_Fake_Scores)
            {
                Parent.Menus.MakeScores();
                Parent._Create_Fake_Scores = true;
            }
            IsLoading = false;
        }

        // Puts every field back where the Datuma constructor took it from.
        private void Restore(Datuma d)
        {
            MenuClass menus = Parent.Menus;
            Parent.SavePowerMode = d.IsPowerSaverMode;
            // Power saver mode gives a frame of about 26.3 ms (263157 ticks of 100 ns), and the
            // normal mode one of about 20.8 ms.
            Parent.TargetElapsedTime = TimeSpan.FromTicks(d.IsPowerSaverMode ? 263157 : 208333);
            Parent._Create_Fake_Scores = d.HaveAddComputerScores;
            Parent.ProfileOne.PrimaryKey = d.Key;
            // Medals are matched by level name, and saved levels with no match in the current list
            // are ignored.
            foreach (CollectMedalsStruc saved in d.CollectMedals)
                foreach (CollectMedalsStruc level in menus.MedalHandler.CollectedMedals)
                    if (level.Name == saved.Name)
                        saved.Medals.CopyTo(level.Medals, 0);
            // A matching personal best is replaced by the saved object itself; if several saved
            // entries share a name, the last one wins.
            for (int i = 0; i < menus.MedalHandler.Pb.Count; i++)
                foreach (PersonalBestTimeClass saved in d.PbTimes)
                    if (menus.MedalHandler.Pb[i].Name == saved.Name)
                        menus.MedalHandler.Pb[i] = saved;
            // Only the overlap of the two arrays is copied: with 5 saved and 8 current bikes, the
            // first 5 are set and the rest keep their values.
            for (int i = 0; i < d.HaveUsedBike.Length && i < menus.UsedBikes.Length; i++)
                menus.UsedBikes[i] = d.HaveUsedBike[i];
            Parent.GameMusic.Volume = d._Music_Volume;
            SoundEffect.MasterVolume = d._Effect_Volume;
            Parent.GameMusic.IsMute = d.IsMute;
            Parent._Number_Of_Bikes_Own = d.Number_Of_Bikes_Own;
            menus.CurrentBike = d.current_Bike_Selected;
            Parent._Showing_Tutorial_Number = d.Tutorial_Pos;
            Parent.Player1._Time_Spent = d.LengthOfPlay;
            Parent.Player1._Engine_Blowups = d.TotalBlowUps;
            Parent.Player1._Crashes = d.TotalCrahses;
            Parent.Player1._BonesBroken = d.TotalBonesBroken;
            Parent.Player1._Number_Of_Attemps = d.TotalAttemps;
            Parent.CurrentPlayerPreset = d.ControlerPreset;
            // Clearing first stops ghosts from earlier loads piling up alongside this profile's
            // ghosts.
            Parent.GhostLevelData.PersonalData.Clear();
            foreach (GhostDataStru ghost in d.PbGhost)
            {
                GhostData data = new GhostData(ghost.LevelName, ghost.Bike);
                data.Segments.AddRange(ghost.Segments);
                Parent.GhostLevelData.PersonalData.Add(data);
            }
            Parent.UseAccelerometer = d.UseAccelaromiters;
            menus.TiltScreenLayout = d.TiltSettupUsing;
            menus.TouchScreenLayout = d.TouchSettupUsing;
            menus.HaveAskedForDataUsage = d.HaveAskedForDataConnection;
            menus.DataOn = d.DataConnectionEnabled;
            menus.CurrentSyncTimeSetting = d.CurrentConnectonTimeSetting;
            menus.AskForReview = d.AskForReview;
            Parent.AccelerometerSensitivity = d.TiltSensitivity;
            Parent.TouchSensitivity = d.TouchSensitivity;
            Parent.HUDBoostBar = d.HUDBoostBar;
            Parent.HUDTiltMeter = d.HUDTiltMeter;
            Parent.HUDTokens = d.HUDTokens;
            Parent.HUDTime = d.HUDTime;
            // A save without a list leaves the current one in place.
            menus.LevelsCompleted = d.levelscompleated ?? menus.LevelsCompleted;
        }
    }
}
