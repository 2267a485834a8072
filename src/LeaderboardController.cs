/*
 * Activates Play Games, authenticates the local user and loads their score on the highest-level
 * leaderboard. It then reports each level change that beats that stored best. highestScore stays
 * null until the score load returns, so OnLevelChanged reports nothing before then or when
 * authentication fails.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class LeaderboardController : Singleton<LeaderboardController>
{
    public const string MaxLevelLeaderboardID = "YOUR_LEADERBOARD_ID";
    public const string AppMarketLink = "market://details?id=com.VeltaNix.StackBalls";

    SafeInt highestScore;
    /// <summary>
    /// The outcome of ReportScore is discarded.
    /// </summary>
    System.Action<bool> emptyAction = (v) => { };

    public event System.Action<int> EventOnHighestLevelInitialized;

    protected override void Awake()
    {
        base.Awake();

        Singleton<Game>.Instance.EventOnLevelChanged += OnLevelChanged;

        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ReadBestScoreFromLeaderboard);
    }

    void ReadBestScoreFromLeaderboard(bool success)
    {
        if(success)
        {
            var leader = Social.CreateLeaderboard();
            leader.id = MaxLevelLeaderboardID;
            leader.LoadScores((result) =>
            {
                highestScore = new SafeInt(leader.localUserScore != null ? (int)leader.localUserScore.value : 0);
                // The score is stored whatever the result (0 when there is none), but the event fires
                // only when loading succeeded.
                if (result) EventOnHighestLevelInitialized?.Invoke(highestScore.Value);
            });
        }
    }

    void OnLevelChanged(int level)
    {
        // With a stored best of 7, reaching level 8 reports 8 and stores it, while level 5 reports
        // nothing.
        if(Social.localUser.authenticated && highestScore != null && highestScore.Value < level)
        {
            Social.Active.ReportScore(level, MaxLevelLeaderboardID, emptyAction);
            highestScore.Value = level;
        }
    }

    public void ButtonListenerShowLeaderBoard()
    {
        if(Social.localUser.authenticated)
        {
            // The leaderboard UI is shown only for an authenticated user; otherwise the button
            // does nothing.
            PlayGamesPlatform.Instance.ShowLeaderboardUI(MaxLevelLeaderboardID);
        }
    }
}
