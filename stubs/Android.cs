// Stand-in for the Android host (Mono for Android): the activity, its attribute, Bundle, Intent and Uri,
// and MonoGame's AndroidGameActivity. PerformCreate does what Android does to a launched activity.
// StartActivity prints the intent: there is no store here, so nothing is ever bought.
using System;

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public override string ToString() { return text; }
    }
}

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public string Action;
        public Android.Net.Uri Data;
        public Intent(string action) { Action = action; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleInstance }
    public enum ScreenOrientation { SensorLandscape }
    [Flags]
    public enum ConfigChanges { Orientation = 128, Keyboard = 16, KeyboardHidden = 32 }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label;
        public bool MainLauncher;
        public string Icon;
        public bool AlwaysRetainTaskState;
        public Android.Content.PM.LaunchMode LaunchMode;
        public Android.Content.PM.ScreenOrientation ScreenOrientation;
        public Android.Content.PM.ConfigChanges ConfigurationChanges;
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle bundle) { }

        public void PerformCreate(Android.OS.Bundle bundle) { OnCreate(bundle); }

        public void SetContentView(object view) { }

        public void StartActivity(Android.Content.Intent intent)
        {
            Console.WriteLine("[start activity] " + intent.Action + " " + intent.Data);
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        public static class Game
        {
            public static Android.App.Activity Activity;
        }
    }
}
