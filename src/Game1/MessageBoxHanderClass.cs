using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // The in-game message box's icons, loaded when the player starts from the splash screen.
    public class MessageBoxHanderClass
    {
        public Texture2D ConfirmIcon;
        public Texture2D ContinuIcon;
    }
}
