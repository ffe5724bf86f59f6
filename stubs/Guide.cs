// Stand-in for Microsoft.Xna.Framework.GamerServices.Guide, the phone's system dialogs (MonoGame 3.8 dropped
// them). The console is the phone's dialog: a box prints its title, text and numbered buttons (the keyboard
// box its default text) and waits, on a background thread, for a line on the console. A message box's answer
// is the button's number, the keyboard box's the text (an empty line: the default text). End of input, or an
// answer that is no button, is Cancel: EndShowMessageBox and EndShowKeyboardInput give null. IsVisible is true
// while a box waits; the callback runs once it is answered.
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
            public object Answer;
            public ManualResetEvent Answered = new ManualResetEvent(false);
            public WaitHandle AsyncWaitHandle { get { return Answered; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get { return Answered.WaitOne(0); } }
        }

        static int waiting;

        public static bool IsVisible { get { return Volatile.Read(ref waiting) > 0; } }

        // Prints the box and reads its answer from the console on a thread of its own.
        static IAsyncResult Show(string box, Func<string, object> answer, AsyncCallback callback, object state)
        {
            Result r = new Result { AsyncState = state };
            Interlocked.Increment(ref waiting);
            Console.WriteLine(box);
            new Thread(() =>
            {
                r.Answer = answer(Console.In.ReadLine());
                r.Answered.Set();
                Interlocked.Decrement(ref waiting);
                if (callback != null)
                    callback(r);
            }) { IsBackground = true }.Start();
            return r;
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, string[] buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            string box = "[" + title + "] " + text;
            for (int i = 0; i < buttons.Length; i++)
                box += "  " + i + ": " + buttons[i];
            return Show(box, line =>
            {
                int button;
                return line != null && int.TryParse(line.Trim(), out button) && button >= 0 && button < buttons.Length ? button : (int?)null;
            }, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (int?)((Result)result).Answer;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            return Show("[" + title + "] " + description + "  (" + defaultText + ")", line => line == "" ? defaultText : line, callback, state);
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (string)((Result)result).Answer;
        }
    }
}
