// Stand-in for Unity's Social API (the platform sign-in service): sign-in succeeds with the user
// name the host sets (HostUserName) and fails without one; scores are kept per user and board,
// the leaderboard and achievements only log.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement {
        string id { get; }
        double percentCompleted { get; }
    }
}

namespace UnityEngine {
    public static class Social {
        // null: Authenticate fails; else it succeeds with this name.
        public static string HostUserName;

        static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ShowLeaderboardUI() { Debug.Log("Social: ShowLeaderboardUI"); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress);
            if (callback != null) callback(true);
        }

        /// <summary>The best score reported on each "user/board".</summary>
        public static readonly Dictionary<string, long> HostScores = new Dictionary<string, long>();

        // Refused (false) when nobody is signed in.
        public static void ReportScore(long score, string board, Action<bool> callback) {
            bool signedIn = user.authenticated;
            if (signedIn) {
                string key = user.userName + "/" + board;
                long best;
                HostScores[key] = HostScores.TryGetValue(key, out best) ? Math.Max(best, score) : score;
                Debug.Log("Social: ReportScore " + board + " " + score + " (best " + HostScores[key] + ")");
            } else {
                Debug.Log("Social: ReportScore " + board + " refused, nobody signed in");
            }
            if (callback != null) callback(signedIn);
        }

        class LocalUser : ILocalUser {
            public string userName { get; private set; } = "";
            public bool authenticated { get; private set; }

            // Answers at once.
            public void Authenticate(Action<bool> callback) {
                authenticated = HostUserName != null;
                userName = HostUserName ?? "";
                Debug.Log("Social: Authenticate " + (authenticated ? "succeeded as " + userName : "failed"));
                if (callback != null) callback(authenticated);
            }
        }
    }
}
