/*
 * Enumerations naming animation modifier effects, frame playback order and the kinds of
 * transition, with no logic attached.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BelreRo
{
    public enum ModifyerEffects
    {
        Loop, Reverse, None
    };

    public enum AnimationOrder
    {
        Normal, Reverse
    }

    public enum TransistionType
    {
        None, Fade_To, Fade_From
    }
}
