using System;
using System.IO.IsolatedStorage;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public struct ProfileDataClass
    {
        public float PersentageCompleate;
        public string ProfileName;
        public ProfileDataClass(float inper, string inname) { PersentageCompleate = inper; ProfileName = inname; }
    }
    public struct ConfigStruc
    {
        public bool RunInFullScreen;
        public bool IsPowerSaver;
        /// <summary>
        /// Snapshots the game's current settings, which Load writes back.
        /// </summary>
        public ConfigStruc(Game1 parent)
        {
            RunInFullScreen = parent.IsFullScreen;
            IsPowerSaver = parent.SavePowerMode;
        }
        public void Load(Game1 parent)//this is called b the game when you try to load... its a mutator for game1
        {
            parent.IsFullScreen = RunInFullScreen;
            parent.SavePowerMode = IsPowerSaver;
            if (IsPowerSaver)
            {
                // A tick is 100 ns, so 263157 ticks is about 26.3 ms per frame.
                parent.TargetElapsedTime = TimeSpan.FromTicks(263157); //this == 38 fps saves battery
            }
            else
            {
                // 208333 ticks is about 20.8 ms per frame.
                parent.TargetElapsedTime = TimeSpan.FromTicks(208333); //this == 48 fps 
            }
        }
    }
}
