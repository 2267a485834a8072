// Stand-in for the Google Play Games plugin: sign-in and leaderboards kept on this device in leaderboard.txt; no network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private const string FileName = "leaderboard.txt";
        private static PlayGamesPlatform instance;

        // Host hook: whether the player agrees to sign in; false makes Authenticate answer false.
        public static bool SignInAllowed { get; set; } = true;

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser => user;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Host hook: a fresh program start (signed out, default Social platform, SignInAllowed true).
        public static void Reset()
        {
            if (instance != null && Social.Active == instance)
            {
                Social.Active = null;
            }
            instance = null;
            SignInAllowed = true;
        }

        public ILeaderboard CreateLeaderboard() => new Leaderboard(this);

        // Keeps the signed-in player's best score per board; answers false when not signed in.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Scores stay in leaderboard.txt on this device instead of going to Google Play. Only
            // a higher score replaces the stored best, so reporting 50 after 80 leaves 80.
            bool ok = user.authenticated;
            if (ok)
            {
                var bests = ReadBests();
                var key = (board, user.userName);
                if (!bests.TryGetValue(key, out long best) || score > best)
                {
                    bests[key] = score;
                    WriteBests(bests);
                }
            }
            Host.Post(() => callback?.Invoke(ok));
        }

        public void ShowLeaderboardUI(string id)
        {
            // This prints the board to the console instead of opening the plugin's leaderboard
            // screen.
            Console.WriteLine("Leaderboard " + id + ":");
            foreach (var entry in ReadBests().Where(e => e.Key.board == id).OrderByDescending(e => e.Value))
            {
                Console.WriteLine("  " + entry.Key.player + ": " + entry.Value);
            }
        }

        private Score LocalBest(string board)
        {
            return ReadBests().TryGetValue((board, user.userName), out long best) ? new Score(best) : null;
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        // File lines: board<TAB>player<TAB>best score.
        private static Dictionary<(string board, string player), long> ReadBests()
        {
            var bests = new Dictionary<(string board, string player), long>();
            if (!File.Exists(FilePath))
            {
                return bests;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3 && long.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out long score))
                {
                    bests[(parts[0], parts[1])] = score;
                }
            }
            return bests;
        }

        private static void WriteBests(Dictionary<(string board, string player), long> bests)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, bests
                .OrderBy(e => e.Key.board, StringComparer.Ordinal).ThenBy(e => e.Key.player, StringComparer.Ordinal)
                .Select(e => e.Key.board + "\t" + e.Key.player + "\t" + e.Value.ToString(CultureInfo.InvariantCulture)));
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            /// <summary>
            /// Every player here is named Player, unlike the plugin, which gives the signed-in
            /// account's own name.
            /// </summary>
            public string userName => "Player";

            public void Authenticate(Action<bool> callback)
            {
                // No sign-in screen appears; the answer comes from SignInAllowed and is delivered
                // on the next frame step.
                bool ok = authenticated || SignInAllowed;
                Host.Post(() =>
                {
                    authenticated = ok;
                    callback?.Invoke(ok);
                });
            }
        }

        private class Leaderboard : ILeaderboard
        {
            private readonly PlayGamesPlatform platform;

            public Leaderboard(PlayGamesPlatform platform)
            {
                this.platform = platform;
            }

            public string id { get; set; }
            public IScore localUserScore { get; private set; }

            // Loads the signed-in player's best for this board (null when none); false when not signed in.
            public void LoadScores(Action<bool> callback)
            {
                Host.Post(() =>
                {
                    bool ok = platform.user.authenticated;
                    if (ok)
                    {
                        localUserScore = platform.LocalBest(id);
                    }
                    callback?.Invoke(ok);
                });
            }
        }

        private class Score : IScore
        {
            public Score(long value)
            {
                this.value = value;
            }

            public long value { get; }
        }
    }
}
