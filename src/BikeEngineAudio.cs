/*
 * Plays one looping engine sound whose pitch follows recent bike speed and whose volume rises
 * while the bike accelerates. Build fills the path list. LoadBikeAudio picks a path by index and
 * creates the looped instance, Start and Kill play and stop it, and Update adjusts it on each
 * call. All state is static and shared.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class BikeEngineAudio
    {
        private const int NumberOfBikes = 5;
        private static List<string> AudioPaths = new List<string>();
        private static SoundEffectInstance AudioNoise;
        private static float volume = 0.5f;
        /// <summary>
        /// Holds up to 30 recent speed samples; their mean smooths the pitch.
        /// </summary>
        private static Queue<float> LastInput = new Queue<float>();
        public static void Build()
        {
            AudioPaths.Add("Audio\\Effects\\bike\\bike05");
            AudioPaths.Add("Audio\\Effects\\bike\\bike04");
            AudioPaths.Add("Audio\\Effects\\bike\\bike01");
            AudioPaths.Add("Audio\\Effects\\bike\\bike02");
            AudioPaths.Add("Audio\\Effects\\bike\\bike03");
        }
        public static void LoadBikeAudio(int BikeToLoad, ContentManager Content)
        {
            // BikeToLoad indexes the list filled by Build, so Build must run first; index 0 is the
            // bike05 path.
            AudioNoise = Content.Load<SoundEffect>(AudioPaths[BikeToLoad]).CreateInstance();
            AudioNoise.IsLooped = true;
        }
        public static void Start(bool IsMute)
        {
            if(!IsMute)
            AudioNoise.Play();
        }
        public static void Kill()
        {
            AudioNoise.Stop();
        }
        public static void Update(float bikespeed,bool isacc)
        {
            if (AudioNoise == null)
                return;
            LastInput.Enqueue(bikespeed);
            if(LastInput.Count > 30)
            {
                LastInput.Dequeue();
            }
            bikespeed = LastInput.Average();
            // Volume climbs 0.05 per call while accelerating and falls 0.01 otherwise, then is
            // held between 0.5 and 1; from 0.5, ten accelerating calls reach 1.
            if (isacc)
                volume += 0.05f;
            else
                volume -= 0.01f;
            if (volume > 1) { volume = 1; }
            if (volume < 0.5){ volume = 0.5f; }
            // The averaged speed is clamped to -1..1, the range XNA accepts for Pitch.
            if(bikespeed > 1){ bikespeed = 1;}
            if (bikespeed < -1) { bikespeed = -1; }
            AudioNoise.Pitch = bikespeed;
            AudioNoise.Volume = volume;
        }
    }
}
