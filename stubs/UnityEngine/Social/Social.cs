// Stand-in for Unity's Social API (UnityEngine.Social): forwards to the active platform; by default one with no account service.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        // Setting null goes back to the default platform.
        public static ISocialPlatform Active
        {
            get { return active ?? (active = new NoAccountPlatform()); }
            set { active = value; }
        }

        public static ILocalUser localUser => Active.localUser;

        public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();

        // No sign-in service on this device: the user never signs in, reports and loads fail (posted).
        private class NoAccountPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;

            public void Authenticate(Action<bool> callback) => Host.Post(() => callback?.Invoke(false));

            public void ReportScore(long score, string board, Action<bool> callback) => Host.Post(() => callback?.Invoke(false));

            public ILeaderboard CreateLeaderboard() => new NoAccountLeaderboard();
        }

        private class NoAccountLeaderboard : ILeaderboard, IScore
        {
            public string id { get; set; }
            public IScore localUserScore => this;
            public long value => 0;

            public void LoadScores(Action<bool> callback) => Host.Post(() => callback?.Invoke(false));
        }
    }
}
