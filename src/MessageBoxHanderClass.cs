using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // The in-game message box: the in-game menu box with a message and the Confirm and Continue icons, drawn
    // over the ride; a tap on an icon gives the choice. The icons are loaded when the player starts from the splash screen.
    public class MessageBoxHanderClass
    {
        public Texture2D ConfirmIcon;
        public Texture2D ContinuIcon;
        public bool Showing;
        public string Message;
        private Action OnConfirm, OnContinue;
        private static readonly Rectangle Box = new Rectangle(200, 120, 400, 240);
        private static readonly Rectangle ConfirmArea = new Rectangle(230, 270, 160, 60), ContinueArea = new Rectangle(410, 270, 160, 60);

        public void Show(string message, Action onconfirm, Action oncontinue)
        {
            Message = message;
            OnConfirm = onconfirm;
            OnContinue = oncontinue;
            Showing = true;
        }

        public void Update(GameMouse mouse)
        {
            // Showing is not tested here, so taps are read whenever Update is called.
            if (!mouse.Clicked_Left())
                return;
            Point tap = new Point((int)mouse.pos.X, (int)mouse.pos.Y);
            // Confirm is tested first. The areas span x 230–390 and 410–570, so they never
            // overlap. A tap outside both, or on an icon whose action is null, does nothing, and
            // the box stays up.
            Action chosen = ConfirmArea.Contains(tap) ? OnConfirm : ContinueArea.Contains(tap) ? OnContinue : null;
            if (chosen != null)
            {
                // Showing is cleared before the action runs, so an action that calls Show again
                // leaves the box up with its new message and actions.
                Showing = false;
                chosen();
            }
        }

        public void Draw(SpriteBatch sb, Texture2D box, SpriteFont font)
        {
            sb.Draw(box, Box, Color.White);
            DrawCentred(sb, font, Message, new Vector2(Box.Center.X, Box.Y + 60));
            sb.Draw(ConfirmIcon, ConfirmArea, Color.White);
            DrawCentred(sb, font, "Confirm", ConfirmArea.Center.ToVector2());
            sb.Draw(ContinuIcon, ContinueArea, Color.White);
            DrawCentred(sb, font, "Continue", ContinueArea.Center.ToVector2());
        }

        private static void DrawCentred(SpriteBatch sb, SpriteFont font, string text, Vector2 centre)
        {
            // Shifts the text back by half its measured size. For example, a message 100×20
            // centred on (400, 180) is drawn from (350, 170).
            sb.DrawString(font, text, centre - font.MeasureString(text) / 2, Color.White);
        }
    }
}
