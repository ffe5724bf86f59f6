// Stand-in for the game's online leaderboard server: an in-process table, one row per player key and board.
// SendScore keeps the row and says so in LastOutput/Output; SyncScoresFromSever hands the board's rows back
// through ScoreReceived (the game adds them to its own boards).
using System;
using System.Collections.Generic;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public static class SeverLeaderboard
    {
        static readonly Dictionary<string, Dictionary<string, int>> Boards = new Dictionary<string, Dictionary<string, int>>();

        public static bool Ready = true;
        public static string Output = "";
        public static string LastOutput = "";
        public static long BandWidthUsed;
        public static int currentletter;
        public static int LastScoreSent;

        // board, player key, score
        public static event Action<string, string, float> ScoreReceived;

        public static void SendScore(string board, string name, int score, string key)
        {
            if (!Boards.ContainsKey(board))
                Boards[board] = new Dictionary<string, int>();
            Boards[board][key] = score;
            LastOutput = "sent " + board + ": " + name + " " + score;
            Output = "scores sent";
            BandWidthUsed += board.Length + name.Length + key.Length + 4;
        }

        public static void SyncScoresFromSever(string board)
        {
            Output = "scores received";
            if (!Boards.ContainsKey(board))
                return;
            foreach (KeyValuePair<string, int> row in Boards[board])
            {
                BandWidthUsed += row.Key.Length + 4;
                if (ScoreReceived != null)
                    ScoreReceived(board, row.Key, row.Value);
            }
        }
    }
}
