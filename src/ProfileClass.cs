using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // The player on this device: name, online key, controller, rumble and the saved config.
    public class ProfileClass
    {
        /// <summary>
        /// Each config save replaces this file; LoadConfig reads it back only if it exists.
        /// </summary>
        private const string ConfigFile = "config.xml";
        private const string ProfilesFile = "profiles.xml";
        private const string KeyLetters = "abcdefghijklmnopqrstuvwxyz0123456789";

        public string gamertag = Environment.UserName;
        public string PrimaryKey;
        public bool SelectingProfile;
        // The profiles kept on this device, the last chosen first; the name the keyboard box was answered with
        public List<ProfileDataClass> Profiles = new List<ProfileDataClass>();
        public string ChosenName;
        private bool AskingForProfile;
        public PlayerIndex Controler = PlayerIndex.One;
        public float Rumble_Large_Time;
        private float Rumble_Small_Time;
        private float Rumble_Large;
        private float Rumble_Small;
        private Game1 Parent;

        public ProfileClass(Game1 theparent)
        {
            Parent = theparent;
        }

        // A new online key: 14 characters, "$" and the player's name, lower case
        public void GenerateKey(string name)
        {
            Random r = new Random();
            char[] key = new char[14];
            for (int i = 0; i < key.Length; i++)
                key[i] = KeyLetters[r.Next(KeyLetters.Length)];
            // ToLower also lowers the name. For "Sam" the key is 14 random characters, then
            // "$sam", 18 characters in all.
            PrimaryKey = (new string(key) + "$" + name).ToLower();
        }

        public void SaveConfig()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(ConfigFile))
                new XmlSerializer(typeof(ConfigStruc)).Serialize(stream, new ConfigStruc(Parent));
        }

        public void LoadConfig()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // With no saved config the current settings stay, and the graphics mode below is
                // left untouched.
                if (!store.FileExists(ConfigFile))
                    return;
                using (Stream stream = store.OpenFile(ConfigFile, FileMode.Open))
                    ((ConfigStruc)new XmlSerializer(typeof(ConfigStruc)).Deserialize(stream)).Load(Parent);
            }
            // Only reached after a config was read. It applies the loaded full-screen choice to
            // the graphics device.
            Parent.graphics.IsFullScreen = Parent.IsFullScreen;
        }

        // The profiles kept on this device; the last chosen is the one welcomed.
        public void LoadProfiles()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // With no file the list stays empty and gamertag keeps the system user name.
                if (!store.FileExists(ProfilesFile))
                    return;
                using (Stream stream = store.OpenFile(ProfilesFile, FileMode.Open))
                    Profiles = (List<ProfileDataClass>)new XmlSerializer(typeof(List<ProfileDataClass>)).Deserialize(stream);
            }
            if (Profiles.Count > 0)
                gamertag = Profiles[0].ProfileName;
        }

        // Keeps the current profile, with how much of the game it has completed, first in the list.
        public void KeepProfile(float percentage)
        {
            // Removing the name first keeps each profile in the list once. Inserting at 0 makes it
            // the one LoadProfiles welcomes next time.
            Profiles.RemoveAll(p => p.ProfileName == gamertag);
            Profiles.Insert(0, new ProfileDataClass(percentage, gamertag));
            // CreateFile replaces the whole file, so the list in memory is exactly what is stored.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(ProfilesFile))
                new XmlSerializer(typeof(List<ProfileDataClass>)).Serialize(stream, Profiles);
        }

        // While SelectingProfile is set, the keyboard box asks for the profile's name, listing the profiles kept here.
        public void AskForProfile()
        {
            // Only one keyboard box at a time: a request while one is pending is ignored.
            if (!SelectingProfile || AskingForProfile)
                return;
            AskingForProfile = true;
            string kept = "";
            foreach (ProfileDataClass p in Profiles)
                kept += "  " + p.ProfileName + " " + (int)p.PersentageCompleate + "%";
            Guide.BeginShowKeyboardInput(PlayerIndex.One, "Change Profile", "Enter the profile's name. Profiles on this device:" + kept, gamertag, OnProfileChosen, null);
        }

        // Cancel keeps the current profile.
        private void OnProfileChosen(IAsyncResult result)
        {
            string name = Guide.EndShowKeyboardInput(result);
            // A blank or white-space answer leaves ChosenName as it was. A kept name is stored
            // trimmed.
            if (!string.IsNullOrWhiteSpace(name))
                ChosenName = name.Trim();
            // Both flags clear on every answer, so the next request can open a new box.
            AskingForProfile = false;
            SelectingProfile = false;
        }

        public void SetSRumble(float amount, float time)
        {
            Rumble_Small = amount;
            Rumble_Small_Time = time;
        }

        public void SetLRumble(float amount, float time)
        {
            Rumble_Large = amount;
            Rumble_Large_Time = time;
        }

        public void ClearRumble()
        {
            Rumble_Small_Time = 0;
            Rumble_Large_Time = 0;
            // Zeroing both timers and updating with no elapsed time drops both strengths to 0 and
            // stops the motors at once.
            Update(0);
        }

        // Runs the rumble down with time (milliseconds) and hands it to the controller.
        public void Update(float dt)
        {
            Rumble_Small_Time -= dt;
            Rumble_Large_Time -= dt;
            if (Rumble_Small_Time <= 0)
                Rumble_Small = 0;
            if (Rumble_Large_Time <= 0)
                Rumble_Large = 0;
            // SetVibration takes 0 to 1 for each motor, so larger amounts are held at 1 and
            // negative ones at 0.
            GamePad.SetVibration(Controler, MathHelper.Clamp(Rumble_Large, 0, 1), MathHelper.Clamp(Rumble_Small, 0, 1));
        }
    }
}
