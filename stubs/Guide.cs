// Stand-in for Microsoft.Xna.Framework.GamerServices.Guide, the phone's system dialogs (MonoGame 3.8 dropped
// them). A message box prints its text and is dismissed at once: nobody is there to press a button, so
// EndShowMessageBox gives null. The keyboard-input box prints its text and returns the default text, or
// the text a test has set in TextToType.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Alert }

    public static class Guide
    {
        class Result : IAsyncResult
        {
            public object AsyncState { get; set; }
            public string Text;
            public WaitHandle AsyncWaitHandle { get { return null; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        public static string TextToType;

        public static bool IsVisible { get { return false; } }

        public static IAsyncResult BeginShowMessageBox(string title, string text, string[] buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[message box] " + title + ": " + text + " [" + string.Join(" | ", buttons) + "]");
            Result r = new Result { AsyncState = state };
            if (callback != null)
                callback(r);
            return r;
        }

        public static int? EndShowMessageBox(IAsyncResult result) { return null; }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine("[keyboard input] " + title + ": " + description);
            Result r = new Result { AsyncState = state, Text = TextToType ?? defaultText };
            if (callback != null)
                callback(r);
            return r;
        }

        public static string EndShowKeyboardInput(IAsyncResult result) { return ((Result)result).Text; }
    }
}
