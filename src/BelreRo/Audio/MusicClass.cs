/*
 * Plays background music through the shared MediaPlayer from named playlists. MusicClass holds the
 * playlists and, from its own Update, wakes the active one only after 500 ms of unpaused time have
 * built up, handing it that elapsed time. The playlist subtracts the time from what is left of the
 * current track and, when nothing is left, starts the next track in sequential or shuffled order.
 * A playlist change or a skip is signalled by making the active and last-active indexes differ,
 * which makes the playlist stop the player and start a track at once. GameHasControle gates most
 * calls that touch MediaPlayer.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace BelreRo.Audio
{
    public class RsPlayList
    {
        /// <summary>
        /// Static, so one generator is shared by every playlist.
        /// </summary>
        public static Random RandomNumber = new Random();
        public string Name;
        List<Song> Songs = new List<Song>();
        /// <summary>
        /// Song indexes not yet played in the current shuffle round; each pick removes one.
        /// </summary>
        List<int> TrackList = new List<int>();
        private int _Current_Song;
        public PlayOrder TrackOrder;
        /// <summary>
        /// Cleared for good when starting a track throws; after that Update returns at once.
        /// </summary>
        bool Play = true;
        MediaState PlayingState;
        /// <summary>
        /// Milliseconds left in the current track. It starts at 0, so the first Update that gets
        /// past the early returns starts a track.
        /// </summary>
        float TrackTimeRemaing;

        public RsPlayList(string name)
        {
            Name = name;
        }

        /// <summary>
        /// A song already in the list (compared with ==) is not added again.
        /// </summary>
        public void AddTrack(Song S)
        {
            if (Songs.Count == 0)
                Songs.Add(S);
            else
            {
                bool exsits = false;
                for (int i = 0; i < Songs.Count; i++)
                    if (Songs[i] == S)
                        exsits = true;
                if(!exsits)
                    Songs.Add(S); 
            }
        }

        /// <summary>
        /// Refills only when the list is empty, so every song plays once before any repeats.
        /// </summary>
        void ReBuildSufffleList()
        {
            if (TrackList.Count == 0)
            {
                for (int i = 0; i < Songs.Count; i++)
                {
                    TrackList.Add(i);
                }
            }
        }

        /// <summary>
        /// dt has to be in milliseconds, because it is subtracted from a track length taken from
        /// Duration.TotalMilliseconds.
        /// </summary>
        public void Update(bool NewPlaylist, bool ispaused, float dt, float volume)
        {
            if (Songs.Count == 0)
                return;
            if (!Play)
                return;
            TrackTimeRemaing -= dt;
            // Zeroing the remaining time makes this same call start a track. Forcing ispaused to
            // false affects only this call.
            if (NewPlaylist)
            {
                PlayingState = MediaPlayer.State;
                if (PlayingState == MediaState.Paused || PlayingState == MediaState.Playing)
                {
                    ispaused = false;
                    MediaPlayer.Stop();
                    TrackTimeRemaing = 0;
                }
                TrackTimeRemaing = 0;
            }
            switch (TrackOrder)
            {
                default: { return; }
                case PlayOrder.Sequential: 
                    {
                        if (TrackTimeRemaing <= 0 && !ispaused)
                        {
                            // The index advances before playing, so from the initial 0 the first
                            // track played is index 1 (with three songs: 1, 2, 0, 1...).
                            _Current_Song++;
                            if (_Current_Song > Songs.Count - 1)
                                _Current_Song = 0;
                            try
                            {
                                MediaPlayer.Play(Songs[_Current_Song]);
                                MediaPlayer.Volume = volume;
                                TrackTimeRemaing = (float)Songs[_Current_Song].Duration.TotalMilliseconds;
                            }
                            catch 
                            {
                                Play = false;
                            }
                        }
                        return;
                    }
                case PlayOrder.Shuffle:
                    {
                        ReBuildSufffleList();
                        if (TrackTimeRemaing <= 0 && !ispaused)
                        {
                            // Picks uniformly among the indexes left in this round.
                            int l = RsPlayList.RandomNumber.Next(0, TrackList.Count);

                            _Current_Song = TrackList[l];
                            TrackList.RemoveAt(l);
                            try
                            {
                                MediaPlayer.Play(Songs[_Current_Song]);
                                MediaPlayer.Volume = volume;
                                TrackTimeRemaing = (float)Songs[_Current_Song].Duration.TotalMilliseconds;
                            }
                            catch
                            {
                                Play = false;
                            }
                        }
                    }
                    return;
            }
        }
    }

    public class MusicClass
    {
        /// <summary>
        /// Milliseconds of unpaused time between wake-ups of the active playlist.
        /// </summary>
        const float TimeIntervall = 500;
        /// <summary>
        /// Both start at 0, so the first wake-up passes NewPlaylist false; the playlist's zero
        /// remaining time still starts a track.
        /// </summary>
        int ActivePlaylist, _LastActivePlaylist;
        List<RsPlayList> PlayLists = new List<RsPlayList>();

        float TimeSinceLastChecked = 0;

        float _Volume = 0f;
        public float Volume
        {
            get { return _Volume; }
            // Clamps to the 0 to 1 range and writes MediaPlayer even when GameHasControle is
            // false.
            set
            {
                if (value > 1f)
                    value = 1f;
                if (value < 0f)
                    value = 0f;
                _Volume = value;

                MediaPlayer.Volume = value;
            }
        }
        public bool IsMute = false;
        public bool GameHasControle = true;
        float TrackLenght;
        bool Is_Paused = false;

        public MusicClass()
        {
            MediaPlayer.Volume = _Volume;
            GameHasControle = true;
        }

        /// <summary>
        /// Playlist names stay unique; a repeated name is ignored.
        /// </summary>
        public void NewPlayList(string name)
        {
            if (PlayLists.Count == 0)
                PlayLists.Add(new RsPlayList(name));
            else
            {
                bool exists = false;
                for (int i = 0; i < PlayLists.Count;i++)
                    if (PlayLists[i].Name == name)
                    {
                        exists = true;
                        break;
                    }
                if(!exists)
                PlayLists.Add(new RsPlayList(name));
            }
        }

        /// <summary>
        /// Does nothing when no playlist has the given name.
        /// </summary>
        public void AddToPlayList(Song S, string Playlist)
        {
            if (PlayLists.Count > 0)
            {
                for (int i = 0; i < PlayLists.Count; i++)
                {
                    if (PlayLists[i].Name == Playlist)
                        PlayLists[i].AddTrack(S);
                }
            }
        }

        public void SkipTrack()
        {
            if (GameHasControle)
            {
                MediaPlayer.Stop();
                // Setting -1 makes the indexes differ, so the next wake-up passes NewPlaylist true
                // and starts the following track.
                _LastActivePlaylist = -1;//the playlist starts its next track
            }
            // This also runs without control, so the next Update wakes the playlist straight away.
            TimeSinceLastChecked = TimeIntervall;//ASAP
        }

        public void ReplayCurrentTrack()
        {
            if (GameHasControle)
                MediaPlayer.MovePrevious();
        }

        public void Pause()
        {
            if (GameHasControle)
            {
                MediaPlayer.Pause();
                Is_Paused = true;
            }
        }

        public void Resume()
        {
            if (GameHasControle)
            {
                Is_Paused = false;
                MediaPlayer.Resume();
            }
        }

        public void Play(Song S)
        {
            if(GameHasControle)
            MediaPlayer.Play(S);
        }

        public void SetPlayListPlayOrder(PlayOrder P, string playlist)
        {
            for (int i = 0; i < PlayLists.Count; i++)
                if (PlayLists[i].Name == playlist)
                {
                    PlayLists[i].TrackOrder = P;
                    break;
                }
        }

        /// <summary>
        /// A new index differs from the last active one, so the next wake-up (forced at once)
        /// starts a track from the new playlist.
        /// </summary>
        public void ChangePlayList(string newplaylest)
        {
            if (GameHasControle)
            {
                for (int i = 0; i < PlayLists.Count; i++)
                {
                    if (PlayLists[i].Name == newplaylest)
                    {
                        MediaPlayer.Stop();
                        ActivePlaylist = i;
                        TimeSinceLastChecked = TimeIntervall;
                        break;
                    }
                }
            }
        }

        bool WasMute = false;

        public void Update(float dt)
        {
            // MediaPlayer's mute is written only when IsMute changes, not every frame.
            if (IsMute != WasMute)
            {
                if(GameHasControle)
                    MediaPlayer.IsMuted = IsMute;
                WasMute = IsMute;
            }
            if (PlayLists.Count == 0)
                return;
            // These early returns also freeze the timer, so no track advances while volume is 0 or
            // muted.
            if (_Volume == 0)
                return;
            if (IsMute)
                return; 
            // Paused time is not counted, so a paused track is not treated as finished.
            if (!Is_Paused)
                TimeSinceLastChecked += dt;
            if (TimeSinceLastChecked >= TimeIntervall)
            {
                if (GameHasControle)
                {
                    if (ActivePlaylist != _LastActivePlaylist)
                        PlayLists[ActivePlaylist].Update(true, Is_Paused, TimeSinceLastChecked, _Volume);
                    else
                        PlayLists[ActivePlaylist].Update(false, Is_Paused, TimeSinceLastChecked, _Volume);
                    _LastActivePlaylist = ActivePlaylist;
                }
                // The timer is reset even without control, so control coming back waits for a full
                // interval.
                TimeSinceLastChecked = 0;
            }
        }
    }

}
