/*
 * Plain data records for high scores. HighScore holds one entry's fields, and HighScoreLevel adds
 * a level string. LevelScoreCollection groups a list of entries with a size cap, a sort setting
 * and a last-sync date. LastDateSyncClass pairs a date with a counter and copies both out through
 * ref parameters. The only behaviour is construction, Clear and Load.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BelreRo.Networking
{
    public class HighScore
    {
        public string Name;
        public float Score;
        public bool Share;
        public DateTime Date;
        public bool DeleteScore;
        public bool New;
        public bool ReviedScore;
        public byte LastRank;

        public HighScore() { Name = ""; }
    }

    public class HighScoreLevel: HighScore
    {
        public string Level;
        public HighScoreLevel() { }
    }

    public class LevelScoreCollection
    {
        public int MaxNumberOfScores;
        public Sort_By_Category SortBy = Sort_By_Category.Score_Descending;

        public List<HighScore> Scores;
        public bool AllowMoreThanOneScorePerUser;

        public DateTime DateLastScyned;

        public LevelScoreCollection()
        {
            MaxNumberOfScores = 150;
            Scores = new List<HighScore>();
            // The constructor runs after the field initializer, so a new collection sorts by
            // Score_Ascending, not the Score_Descending written on the field.
            SortBy = Sort_By_Category.Score_Ascending;
            DateLastScyned = new DateTime(2011, 1, 1);
        }

        public void Clear()
        {
            Scores.Clear();
        }
    }

    public struct LastDateSyncClass
    {
        public DateTime Date;
        public int LastScoreSynced;

        public LastDateSyncClass(DateTime date, int lastscoresynced)
        {
            Date = date;
            LastScoreSynced = lastscoresynced;
        }

        /// <summary>
        /// Writes the stored pair into the caller's variables through ref, so one call restores
        /// both values.
        /// </summary>
        public void Load(ref DateTime date, ref int lastscoresynced)
        {
            date = Date;
            lastscoresynced = LastScoreSynced;
        }
    }
}
