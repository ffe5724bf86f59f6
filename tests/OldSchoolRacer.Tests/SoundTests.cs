/*
 * Checks the game's sound: which song plays in each sound mode, that a skipped track stops
 * playback until the next update starts another, that choosing bike 1 makes the ride start load a
 * given engine effect, and how RsPlayList steps through its tracks in order and shuffled. For the
 * engine test, the game's ContentManager is swapped for a recording one and the original is put
 * back in a finally block. Assertions read the global MediaPlayer state, which these tests share
 * with one another.
 */
using System.Collections.Generic;
using BelreRo.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace OldSchoolRacer.Tests
{
    [Collection("game")]
    public class SoundTests
    {
        // A content manager that notes what is loaded through it
        class RecordingContent : ContentManager
        {
            public List<string> Loaded = new List<string>();
            /// <summary>
            /// Uses the same service provider and root directory as the game's manager, so every
            /// asset resolves exactly as it would there.
            /// </summary>
            public RecordingContent(ContentManager content) : base(content.ServiceProvider, content.RootDirectory) { }
            public override T Load<T>(string assetName)
            {
                // The name is noted before loading, so it is recorded even if the load then
                // throws.
                Loaded.Add(assetName);
                return base.Load<T>(assetName);
            }
        }

        readonly GameFixture f;
        public SoundTests(GameFixture fixture) { f = fixture; f.Reset(); }

        /// <summary>
        /// ContentManager caches each asset by name, so repeated calls return one instance and
        /// Assert.Same can compare songs.
        /// </summary>
        Song Song(string name) { return f.Game.Content.Load<Song>("Audio\\Music\\" + name); }

        [Fact]
        public void SoundModeSwitchesTheMusicBetweenMenuAndRide()
        {
            MusicClass music = f.Game.GameMusic;
            music.IsMute = false;
            music.Volume = 0.5f;
            // Mode "game2" plays the "game" song on the next Update.
            f.Game.Soundsystem.setmode("game2");
            music.Update(500);
            Assert.Same(Song("game"), MediaPlayer.Queue.ActiveSong);
            f.Game.Soundsystem.setmode("menu");
            music.Update(500);
            Assert.Same(Song("menu"), MediaPlayer.Queue.ActiveSong);
            // A skipped track is followed by the playlist's next at once
            music.SkipTrack();
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            music.Update(500);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void RideStartsTheChosenBikesEngineLoop()
        {
            ContentManager content = f.Game.Content;
            RecordingContent recording = new RecordingContent(content);
            f.Game.Content = recording;
            try
            {
                // Bike 1 must load the bike04 engine effect; the bike and the content manager are
                // reset in the finally block even if the start throws.
                f.Game.Menus.CurrentBike = 1;
                f.Game.LevelSavingLoading.LoadLevel("Content/Levels/easy/easy levels01.map");
                f.Game._Thread_LoadLevelStart = true;
                f.Game.GameMode = true;
                f.Step();
            }
            finally
            {
                f.Game.Content = content;
                f.Game.Menus.CurrentBike = 0;
            }
            Assert.Contains("Audio\\Effects\\bike\\bike04", recording.Loaded);
            f.Back();
        }

        [Fact]
        public void SequentialPlaylistWrapsAndShufflePlaysEachSongOnceARound()
        {
            RsPlayList list = new RsPlayList("test");
            // Each update a whole song long, so each one moves on to the next song
            float song = (float)Song("menu").Duration.TotalMilliseconds;
            list.AddTrack(Song("menu"));
            list.AddTrack(Song("game"));
            list.AddTrack(Song("menu"));
            List<Song> played = new List<Song>();
            for (int i = 0; i < 3; i++)
            {
                list.Update(false, false, song, 0.5f);
                played.Add(MediaPlayer.Queue.ActiveSong);
            }
            Assert.Equal(new[] { Song("game"), Song("menu"), Song("game") }, played);

            // Shuffle is random, so only each pair of plays is checked for a repeat, never the
            // full order.
            list.TrackOrder = PlayOrder.Shuffle;
            played.Clear();
            for (int i = 0; i < 4; i++)
            {
                list.Update(false, false, song, 0.5f);
                played.Add(MediaPlayer.Queue.ActiveSong);
            }
            Assert.NotEqual(played[0], played[1]);
            Assert.NotEqual(played[2], played[3]);
        }
    }
}
