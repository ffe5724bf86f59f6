using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // The player on this device: name, online key, controller, rumble and the saved config.
    public class ProfileClass
    {
        private const string ConfigFile = "config.xml";
        private const string KeyLetters = "abcdefghijklmnopqrstuvwxyz0123456789";

        public string gamertag = Environment.UserName;
        public string PrimaryKey;
        public bool SelectingProfile;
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
                if (!store.FileExists(ConfigFile))
                    return;
                using (Stream stream = store.OpenFile(ConfigFile, FileMode.Open))
                    ((ConfigStruc)new XmlSerializer(typeof(ConfigStruc)).Deserialize(stream)).Load(Parent);
            }
            Parent.graphics.IsFullScreen = Parent.IsFullScreen;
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
            GamePad.SetVibration(Controler, MathHelper.Clamp(Rumble_Large, 0, 1), MathHelper.Clamp(Rumble_Small, 0, 1));
        }
    }
}
