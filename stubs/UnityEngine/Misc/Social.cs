// Stand-in for Unity's Social API (the platform sign-in service): sign-in succeeds with the user
// name the host sets (HostUserName) and fails without one; the leaderboard and reports only log.
using System;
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
