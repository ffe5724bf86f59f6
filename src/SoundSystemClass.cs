/*
 * Picks the music playlist for a menu or ride mode, and loads and plays the sound effects.
 * EffectSystemClass loads every effect through the content manager when it is constructed. Its
 * effects are silent while GameMusic is muted and play at EffectVolume / 10.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // Switches the music between the menus and the ride, and holds the sound effects.
    public class SoundSystemClass
    {
        public EffectSystemClass EffectSystem;
        private Game1 Parent;

        public SoundSystemClass(Game1 theparent)
        {
            Parent = theparent;
            EffectSystem = new EffectSystemClass(theparent);
        }

        public void setmode(string mode)
        {
            // Any mode other than these three leaves the playlist unchanged.
            if (mode == "menu")
                Parent.GameMusic.ChangePlayList("menu");
            else if (mode == "game1" || mode == "game2")
                Parent.GameMusic.ChangePlayList("game");
        }
    }

    public class EffectSystemClass
    {
        public SoundEffect Ui_Move;
        public SoundEffect TickSound;
        private SoundEffect[] Explotions = new SoundEffect[3];
        private SoundEffectInstance EngineNote;
        // 0 to 10, as TickSound's volume (EffectVolume / 10) reads it
        public float EffectVolume = 10;
        private Game1 Parent;

        public EffectSystemClass(Game1 theparent)
        {
            Parent = theparent;
            Ui_Move = Parent.Content.Load<SoundEffect>("Audio\\Effects\\ui_move");
            TickSound = Parent.Content.Load<SoundEffect>("Audio\\Effects\\tick");
            for (int i = 0; i < Explotions.Length; i++)
                Explotions[i] = Parent.Content.Load<SoundEffect>("Audio\\Effects\\explosion" + (i + 1));
            EngineNote = Parent.Content.Load<SoundEffect>("Audio\\Effects\\engine").CreateInstance();
        }

        // Plays explosion number n (1 to 3).
        public void PlayExplotion(int n)
        {
            if (!Parent.GameMusic.IsMute)
                Explotions[MathHelper.Clamp(n, 1, Explotions.Length) - 1].Play(EffectVolume / 10, 0, 0);
        }

        // The engine note: its pitch follows the engine speed (0 idle, 20 and over flat out).
        public void PlayBikeEnign(float speed)
        {
            // Speed 0 gives a pitch of -1 (an octave down), 10 gives 0, and 20 or more gives 1 (an
            // octave up).
            EngineNote.Pitch = MathHelper.Clamp(speed / 10 - 1, -1, 1);
            EngineNote.Volume = EffectVolume / 10;
            // Pitch and volume change on every call, even while the note is playing. It starts
            // only when stopped, so calling this every frame does not restart it.
            if (!Parent.GameMusic.IsMute && EngineNote.State == SoundState.Stopped)
                EngineNote.Play();
        }
    }
}
