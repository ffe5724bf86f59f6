/*
 * Keeps the leaderboards in memory keyed by board name and merges each score so that a name keeps
 * its best row. Saves and loads them as one flat XML list in isolated storage. Load clears the
 * boards, replays every saved row through Add_Score, then puts back the saved rank and date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using BelreRo.Networking;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // The leaderboards on this device, one LevelScoreCollection a board.
    public class GloableScoresClass
    {
        private const string ScoresFile = "scores.xml";
        /// <summary>
        /// Boards named here, or starting with an underscore, rank high scores first; every other
        /// board ranks low values first.
        /// </summary>
        private static readonly string[] GameModeBoards = new string[] { "long jump", "wheely", "flip", "coin dash" };

        public Dictionary<string, LevelScoreCollection> LevelScores = new Dictionary<string, LevelScoreCollection>();
        public bool IsLoading;
        public bool IsSaving;
        public int Scores_To_Be_Added;
        public bool SortScores;

        public void Add_Score(string name, float score, string board)
        {
            // This overload, used for scores from the server, marks the row new.
            Add_Score(name, score, board, true);
        }

        public void Add_Score(string name, float score, string board, bool isnew)
        {
            LevelScoreCollection collection;
            // A board's sort direction is fixed when its first score creates it.
            if (!LevelScores.TryGetValue(board, out collection))
            {
                collection = new LevelScoreCollection();
                if (board.StartsWith("_") || Array.IndexOf(GameModeBoards, board) >= 0)
                    collection.SortBy = Sort_By_Category.Score_Descending;
                LevelScores[board] = collection;
            }
            bool descending = collection.SortBy == Sort_By_Category.Score_Descending;
            // Names match case-insensitively; a board that allows several scores per user adds
            // every score as a new row.
            HighScore row = collection.AllowMoreThanOneScorePerUser ? null : collection.Scores.Find(s => s.Name.ToLower() == name.ToLower());
            if (row == null)
            {
                row = new HighScore { Name = name, Score = score, New = isnew, Date = DateTime.Now };
                collection.Scores.Add(row);
            }
            else if (descending ? score > row.Score : score < row.Score)
            {
                row.Score = score;
                row.New = isnew;
                row.Date = DateTime.Now;
            }
            // After sorting, rows past MaxNumberOfScores are cut, so a score worse than the last
            // kept row is added and then dropped.
            collection.Scores.Sort((a, b) => descending ? b.Score.CompareTo(a.Score) : a.Score.CompareTo(b.Score));
            if (collection.Scores.Count > collection.MaxNumberOfScores)
                collection.Scores.RemoveRange(collection.MaxNumberOfScores, collection.Scores.Count - collection.MaxNumberOfScores);
        }

        public void Save()
        {
            IsSaving = true;
            List<HighScoreLevel> rows = new List<HighScoreLevel>();
            foreach (KeyValuePair<string, LevelScoreCollection> board in LevelScores)
                foreach (HighScore s in board.Value.Scores)
                    rows.Add(new HighScoreLevel { Level = board.Key, Name = s.Name, Score = s.Score, Date = s.Date, New = s.New, LastRank = s.LastRank });
            // CreateFile replaces any earlier scores file.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(ScoresFile))
                new XmlSerializer(typeof(List<HighScoreLevel>)).Serialize(stream, rows);
            IsSaving = false;
        }

        public void Load()
        {
            IsLoading = true;
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // With no file, the boards in memory stay as they are.
                if (store.FileExists(ScoresFile))
                {
                    LevelScores.Clear();
                    using (Stream stream = store.OpenFile(ScoresFile, FileMode.Open))
                        foreach (HighScoreLevel s in (List<HighScoreLevel>)new XmlSerializer(typeof(List<HighScoreLevel>)).Deserialize(stream))
                        {
                            Add_Score(s.Name, s.Score, s.Level, s.New);
                            HighScore row = LevelScores[s.Level].Scores.Find(r => r.Name == s.Name);
                            // Add_Score stamped the current time, so the saved rank and date are
                            // restored after it.
                            row.LastRank = s.LastRank;
                            row.Date = s.Date;
                        }
                }
            }
            IsLoading = false;
        }
    }
}
