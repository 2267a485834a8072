/*
 * Drives the game end to end through Session, which runs scripted steps ("wait", "press", "key",
 * "ad", "internet", "gui") and exposes the drawn screen as text. Each test then checks screen
 * lines, the game's static instances and values saved in PlayerPrefs or by Saver. Restart opens a
 * new session, and the tests expect rubies, score, level, theme and timers saved by the first
 * session to carry over. Ad, internet, leaderboard and quit behaviour are observed only through
 * Host, AdinCube and the session's output, so assertions on them depend on those host hooks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AdinCubeSDK;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void StartBuildsTheLevelAndShowsTheMenu()
    {
        // Each test opens its own Session in a using block so it is disposed at the end. Without a
        // scene name the game scene is loaded, and later tests pass a scene name.
        using var s = new Session();
        var level = Level.Instance;
        var islands = level.Islands;
        Assert.Contains("Level: LEVEL 1", s.Screen);
        Assert.Contains("Score: 0", s.Screen);
        Assert.Contains("Best: best: 0", s.Screen);
        Assert.Contains("Rubies: 0", s.Screen);
        Assert.Contains("[settings] Settings", s.Screen);
        // One bridge and one island toggle are expected for each island.
        Assert.Equal(islands.Count, level.Bridges.Count);
        Assert.Equal(islands.Count, s.Count("IslandToggle"));
        // Every island but the last rewards rubies, and the last one holds the snow chest.
        Assert.All(islands.Take(islands.Count - 1), i => Assert.IsType<Ruby>(i.Reward));
        Assert.IsType<SnowChest>(islands.Last().Reward);
        // Each island brings two obstacles counted over rocks and trees together, so five islands
        // would give ten.
        Assert.Equal(2 * islands.Count, Session.Active("Rock") + Session.Active("Tree"));
        Assert.Contains("tower: " + Session.Tower.Count + " pieces left, reward Ruby", s.Screen);
        // The first tower stands at the x of the first island.
        Assert.Equal(islands[0].transform.position.x, Session.Tower.transform.position.x);
        Assert.Equal((Color)ColorThemeManager.Instance.CurrentTheme.skyColor, Camera.main.backgroundColor);

        // After 1.5 s the top piece shows an active child whose name starts with Snow.
        s.Run("wait 1.5");
        Assert.Contains(Session.Tower.TopElement.transform.Cast<Transform>(), t => t.name.StartsWith("Snow") && t.gameObject.activeSelf);
    }

    [Fact]
    public void TouchShootsAtTheFireRateAndCutsTheBottomPieces()
    {
        using var s = new Session();
        int count = Session.Tower.Count;
        float surface = Level.Instance.Islands[0].transform.GetSurfacePosition().y;
        // A one-second hold fires five shots, a rate of five per second. Each shot removes one
        // bottom piece and adds one to the score.
        s.Hold(1f);
        Assert.Equal(5, Session.Shots);
        Assert.Equal(count - 5, Session.Pieces);
        Assert.Contains("Score: 5", s.Screen);
        // The cut bottom piece is deactivated, not destroyed.
        Assert.False(Session.Tower.transform.GetChild(0).gameObject.activeSelf);
        s.Run("wait 1");
        // A second later the tower has dropped 5 × 0.06 = 0.3 below the island surface, compared
        // to three decimals.
        Assert.Equal(surface - 5 * 0.06f, Session.Tower.transform.position.y, 3);

        // The test shoots until one bullet is left. A 0.3 s hold at five per second could fire
        // more than one shot, but only the last bullet goes.
        while (Session.Tower.BulletsCapacity > 1)
        {
            s.Shoot();
        }
        int shots = Session.Shots;
        s.Hold(0.3f);
        Assert.Equal(shots + 1, Session.Shots);
    }

    [Fact]
    public void ClearingAnIslandCarriesThePlayerToTheNextTower()
    {
        using var s = new Session();
        var level = Level.Instance;
        int rubies = level.Islands[0].Reward.Amount;
        // The test fires every bullet but the last one, and the final shot, with 0.2 passed to
        // Shoot, clears the island.
        while (Session.Tower.BulletsCapacity > 1)
        {
            s.Shoot();
        }
        s.Shoot(0.2f);
        Assert.Contains("Rubies: " + rubies, s.Screen);
        // Right after the clear, no wall angles are shown and the game is in transition.
        Assert.Contains("walls up: -, -", s.Screen);
        Assert.Equal(GameState.TRANSITION, Session.State);

        // WaitUntil fails with this message if the state never returns to gameplay.
        s.WaitUntil(() => Session.State == GameState.GAMEPLAY, "no arrival");
        // The player arrives at the second bridge, and the next tower is moved to the second
        // island's z.
        Assert.Contains("Player at " + level.Bridges[1].transform.position, s.Screen);
        // Two island toggles are drawn in full white after the first island is cleared.
        Assert.Equal(2, s.Count("IslandToggle(Clone) #FFFFFFFF"));
        Assert.Equal(level.Islands[1].transform.position.z, Session.Tower.transform.position.z);
        Assert.Contains("tower: " + Session.Tower.Count + " pieces left, reward SnowChest", s.Screen);
        // After 1.5 s the wall angles appear in degrees, and they differ half a second later, so
        // the walls are turning.
        s.Run("wait 1.5");
        string walls = s.Line("walls up");
        Assert.Matches("walls up: .*\\d+°", walls);
        s.Run("wait 0.5");
        Assert.NotEqual(walls, s.Line("walls up"));
    }

    [Fact]
    public void CompletedLevelIsSavedAndContinueBuildsTheNext()
    {
        using var s = new Session();
        s.ClearLevel();
        Assert.Contains("Final text: Level 1 completed", s.Screen);
        Assert.Contains("[continue] Continue", s.Screen);
        // Substring(13) drops the 13 characters of "Final score: " and keeps the number.
        string score = s.Line("Final score: ").Substring(13);
        // After level 1 the saved max level is the next one, 2.
        Assert.Equal(2, PlayerPrefs.GetInt(Game.maxLevel));

        // Continue builds level 2 with the player back at the origin and the final panel gone.
        s.Run("press continue", "wait");
        Assert.Contains("Level: LEVEL 2", s.Screen);
        Assert.DoesNotContain("Final text", s.Screen);
        Assert.Contains("Player at (0.00, 0.00, 0.00)", s.Screen);
        Assert.Equal(Level.Instance.Islands.Count, s.Count("IslandToggle"));

        // The restarted session opens at the saved level 2 with the score shown on the final
        // screen.
        using var again = s.Restart();
        Assert.Contains("Level: LEVEL 2", again.Screen);
        Assert.Contains("Score: " + score, again.Screen);
    }

    [Fact]
    public void HitWithoutRubiesAndVideoEndsInTryAgainAndRestart()
    {
        using var s = new Session();
        s.Shoot();
        s.Shoot();
        // With the internet off, the supershot ad is dismissed, so no video is ready when the wall
        // is hit. With no rubies either, no second chance is offered.
        s.Run("internet off", "press supershot", "ad close", "wait");
        s.HitWall();
        // The hit leaves no bullet active, shakes the camera once and dims the background with
        // alpha 0x99.
        Assert.Equal(0, Session.Active("Bullet("));
        Assert.Contains("camera shakes: 1", s.Screen);
        Assert.Contains("Background #00000099", s.Screen);
        Assert.DoesNotContain("Second chance", s.Screen);
        Assert.Contains("Final text: TRY AGAIN!", s.Screen);
        // Two shots give score 2, which also becomes the best.
        Assert.Contains("Final score: 2", s.Screen);
        Assert.Contains("Final best: best: 2", s.Screen);
        // After game over the wall angles stay the same for a second.
        string walls = s.Line("walls up");
        s.Run("wait 1");
        Assert.Equal(walls, s.Line("walls up"));

        // Restart resets to level 1, score 0, the player at the origin, and gameplay.
        s.Run("press restart", "wait");
        Assert.Contains("Score: 0", s.Screen);
        Assert.Contains("Level: LEVEL 1", s.Screen);
        Assert.Contains("Player at (0.00, 0.00, 0.00)", s.Screen);
        Assert.DoesNotContain("Final text", s.Screen);
        Assert.Equal(GameState.GAMEPLAY, Session.State);
    }

    [Fact]
    public void SecondChanceByVideoGoesOnAtTheSameIslandAndNoEndsTheGame()
    {
        using var s = new Session();
        s.Shoot();
        s.HitWall();
        Assert.Contains("[video] Continue for a video", s.Screen);
        // With no rubies, the 50-ruby button is drawn but not interactable.
        Assert.Contains("[ruby] Continue for 50 rubies (not interactable)", s.Screen);
        int pieces = Session.Pieces;

        // Watching the video goes on at the same island with the piece count unchanged, and the
        // next shot still cuts one piece.
        s.Run("press video", "ad watch", "wait 1");
        Assert.DoesNotContain("Second chance", s.Screen);
        Assert.Equal(GameState.GAMEPLAY, Session.State);
        Assert.Equal(pieces, Session.Pieces);
        Assert.Contains("Player at (0.00, 0.00, 0.00)", s.Screen);
        s.Shoot();
        Assert.Equal(pieces - 1, Session.Pieces);

        // A second hit offers the chance again, and pressing no ends the game with the Replay
        // button.
        s.HitWall();
        s.Run("press no", "wait");
        Assert.DoesNotContain("Second chance", s.Screen);
        Assert.Contains("Final text: TRY AGAIN!", s.Screen);
        Assert.Contains("[restart] Replay", s.Screen);
    }

    [Fact]
    public void HeldTouchReadiesASupershotThatBreaksWallsAndCutsFive()
    {
        // Seed 5 is passed so the run repeats the same way each time.
        using var s = new Session(seed: 5);
        // A 1.1 s hold readies a supershot: the player glows, the head's first vertex turns (255,
        // 200, 0), and the button needs no video.
        s.Hold(1.1f);
        Assert.True(Session.Glow);
        var head = Player.Instance.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
        Assert.Equal(new Color32(255, 200, 0, 255), head.colors32[0]);
        Assert.Contains("[supershot] Supershot", s.Screen);
        Assert.DoesNotContain("Video icon", s.Screen);

        // The test waits until a wall is in front, with -10 passed to WallAhead, and counts active
        // walls before firing.
        s.WaitUntil(() => Session.WallAhead(-10), "no wall comes in front");
        int pieces = Session.Pieces;
        int walls = Obstacles.Instance.WallsRows.Sum(r => r.Walls.Count(w => w.gameObject.activeSelf));
        // The supershot cuts five pieces and breaks exactly one wall without a camera shake, and
        // the glow ends.
        s.Run("press supershot", "wait 0.5");
        Assert.Equal(pieces - 5, Session.Pieces);
        Assert.Equal(walls - 1, Obstacles.Instance.WallsRows.Sum(r => r.Walls.Count(w => w.gameObject.activeSelf)));
        Assert.Contains("camera shakes: 0", s.Screen);
        Assert.False(Session.Glow);
    }

    [Fact]
    public void SupershotButtonOffersAVideoThatGivesASupershotWhenWatched()
    {
        using var s = new Session();
        s.Shoot();
        // After one shot the supershot button offers a video.
        Assert.Contains("Video icon", s.Screen);
        s.Run("press supershot");
        Assert.Contains("ad on screen: rewarded", s.Screen);
        // Closing the rewarded ad without watching it gives no supershot.
        s.Run("ad close", "wait");
        Assert.False(Session.Glow);

        // Watching the ad gives the glow and removes the video icon.
        s.Run("press supershot", "ad watch", "wait");
        Assert.True(Session.Glow);
        Assert.DoesNotContain("Video icon", s.Screen);
        int pieces = Session.Pieces;
        // The supershot is fired with no wall ahead and still cuts five pieces.
        s.WaitUntil(() => !Session.WallAhead(), "a wall stays in front");
        s.Run("press supershot", "wait 0.3");
        Assert.Equal(pieces - 5, Session.Pieces);
    }

    [Fact]
    public void MenuShowsOnItsButtonHidesOnShootingAndHidesNoAdsWhenDisabled()
    {
        using var s = new Session();
        Assert.Contains("[settings] Settings", s.Screen);
        Assert.Contains("[noads] No ads", s.Screen);
        s.Shoot();
        // Shooting hides the menu, and the menu button brings it back.
        Assert.DoesNotContain("[settings]", s.Screen);
        s.Run("press menu");
        Assert.Contains("[settings] Settings", s.Screen);

        // Saving adsDisabled as 1 before the restart hides the No ads button in the new session.
        PlayerPrefs.SetInt(AdManager.adsDisabled, 1);
        using var again = s.Restart();
        Assert.Contains("[settings] Settings", again.Screen);
        Assert.DoesNotContain("[noads]", again.Screen);
    }

    [Fact]
    public void QualityButtonLightsItsToggleAndAppliesThePreset()
    {
        using var s = new Session();
        s.Run("press settings", "wait 1");
        // The selected quality toggle is drawn with alpha 0xD7 and the others in full white, and
        // the open panel dims the background.
        Assert.Contains("[quality1] Simple #FFFFFFD7", s.Screen);
        Assert.Contains("Background #00000099", s.Screen);

        s.Run("press quality2");
        Assert.Contains("[quality2] Standard #FFFFFFD7", s.Screen);
        Assert.Contains("[quality1] Simple #FFFFFFFF", s.Screen);
        Assert.Contains("quality 2, screen 1080x1920", s.Screen);
        var graphics = GraphicManager.Instance;
        // Preset 2 switches the materials to Standard shader variants and sets render queues 2003
        // for tower pieces and 2002 for legs. The level is saved under GraphicManager.quality.
        Assert.Equal("VertexColor/Standard", Session.Field<Material>(graphics, "towerElements").shader.name);
        Assert.Equal(2003, Session.Field<Material>(graphics, "towerElements").renderQueue);
        Assert.Equal("VertexColorDepth/Standard", Session.Field<Material>(graphics, "rocks").shader.name);
        Assert.Equal(2002, Session.Field<Material>(graphics, "legs").renderQueue);
        Assert.Equal("Water/Standard", Session.Field<Material>(graphics, "water").shader.name);
        Assert.Equal(2, PlayerPrefs.GetInt(GraphicManager.quality));

        // Closing the panel hides both the quality panel and the dimmed background.
        s.Run("press close", "wait 1");
        Assert.DoesNotContain("Quality settings", s.Screen);
        Assert.DoesNotContain("Background", s.Screen);
    }

    /// <summary>
    /// Checks each place the theme reaches: sky and fog colour, fog end, light, ambient equator,
    /// water colour and the vertex colour of every active wall. It also checks the first two tower
    /// pieces, which alternate even and odd, and the chest's first two vertex colours in the
    /// opposite order.
    /// </summary>
    static void AssertTheme(ColorTheme theme)
    {
        Assert.Equal((Color)theme.skyColor, Camera.main.backgroundColor);
        Assert.Equal((Color)theme.skyColor, RenderSettings.fogColor);
        Assert.Equal(theme.fogEnd, RenderSettings.fogEndDistance);
        Assert.Equal((Color)theme.lightColor, UnityEngine.Object.FindObjectOfType<Light>().color);
        Assert.Equal((Color)theme.environmentLighting[1], RenderSettings.ambientEquatorColor);
        Assert.Equal((Color)theme.waterColor, Session.Field<Material>(ColorThemeManager.Instance, "water").GetColor("_Color"));
        foreach (var wall in Obstacles.Instance.WallsRows.Where(r => r.Active).SelectMany(r => r.Walls).Where(w => w.gameObject.activeSelf))
        {
            Assert.Equal(theme.obstaclesColor, wall.GetComponent<MeshFilter>().sharedMesh.colors32[0]);
        }
        Assert.Equal(theme.evenColor, Session.Tower.transform.GetChild(0).GetComponent<TowerElement>().Color);
        Assert.Equal(theme.oddColor, Session.Tower.transform.GetChild(1).GetComponent<TowerElement>().Color);
        var chest = Level.Instance.Islands.Last().Reward.GetComponentInChildren<MeshPaintableMask>().Mesh.colors32;
        Assert.Equal(theme.oddColor, chest[0]);
        Assert.Equal(theme.evenColor, chest[1]);
    }

    [Fact]
    public void EachLevelTakesAThemeAndKeyUAppliesTheChosenOne()
    {
        using var s = new Session();
        AssertTheme(ColorThemeManager.Instance.CurrentTheme);
        s.ClearLevel();
        s.Run("press continue", "wait");
        AssertTheme(ColorThemeManager.Instance.CurrentTheme);

        // Key U applies the first entry of the colorThemes array, which is read through
        // Session.Field.
        var first = Session.Field<ColorTheme[]>(ColorThemeManager.Instance, "colorThemes")[0];
        s.Run("key U", "wait");
        Assert.Same(first, ColorThemeManager.Instance.CurrentTheme);
        AssertTheme(first);
    }

    [Fact]
    public void RubiesOfClearedIslandsAreCountedAndKept()
    {
        using var s = new Session();
        Assert.Contains("Rubies: 0", s.Screen);
        // Clearing the first island adds its ruby reward, and the total is still shown after a
        // restart.
        int rubies = Level.Instance.Islands[0].Reward.Amount;
        s.ClearIsland();
        Assert.Contains("Rubies: " + rubies, s.Screen);

        using var again = s.Restart();
        Assert.Contains("Rubies: " + rubies, again.Screen);
    }

    [Fact]
    public void GemBonusCountsDownThenClaimAddsFiftyAndSavesTheNextTime()
    {
        using var s = new Session();
        Assert.Contains("[claim] Claim 50", s.Screen);
        // Claim adds 50 rubies and starts a six-hour wait. After 1.1 s the hours read 05, since
        // just under six hours remain.
        s.Run("press claim", "wait 1.1");
        Assert.Contains("Rubies: 50", s.Screen);
        Assert.Contains("Hours: 05", s.Screen);
        Assert.DoesNotContain("[claim]", s.Screen);
        // The next claim time is saved six hours ahead, within one minute.
        Assert.InRange(Saver.Load<DateTime>(RewardTimer.TimeMemoryID), DateTime.Now.AddHours(6).AddMinutes(-1), DateTime.Now.AddHours(6));

        // Saving a time 1.5 s ahead before the restart makes the countdown read 00:00:01.
        Saver.Save(RewardTimer.TimeMemoryID, DateTime.Now.AddSeconds(1.5));
        using var again = s.Restart();
        Assert.Contains("Hours: 00", again.Screen);
        Assert.Contains("Minutes: 00", again.Screen);
        Assert.Contains("Seconds: 01", again.Screen);
        // Whether the claim button shows during the countdown is stored here and asserted last, so
        // the rest of the test still runs.
        bool early = again.Screen.Contains("[claim]");
        // The test sleeps 1.6 s of real time to pass the deadline that was saved 1.5 s ahead of
        // DateTime.Now.
        Thread.Sleep(1600);
        again.Run("wait 1.1");
        Assert.Contains("[claim] Claim 50", again.Screen);
        Assert.DoesNotContain("Hours", again.Screen);
        again.Run("press claim");
        // A second claim brings the total to 100 rubies.
        Assert.Contains("Rubies: 100", again.Screen);
        Assert.False(early, "the claim button shows during the countdown");
    }

    [Fact]
    public void LeaderboardReportsNewLevelsShowsTheBoardAndRaisesTheMaxLevel()
    {
        using var s = new Session();
        s.ClearLevel();
        s.Run("press continue", "press menu");
        // Session.Output captures what is written while the leaderboard button is pressed, and
        // after level 1 the reported level is 2.
        string board = Session.Output(() => s.Run("press leaderboard"));
        Assert.Contains("Leaderboard " + LeaderboardController.MaxLevelLeaderboardID, board);
        Assert.Contains("Player: 2", board);

        // The test writes a tab-separated entry of board id, player and 7 into the session's data
        // folder. The next start raises the saved max level to 7, and the start after that opens
        // level 7.
        File.WriteAllText(Path.Combine(s.Data, "leaderboard.txt"), LeaderboardController.MaxLevelLeaderboardID + "\tPlayer\t7\n");
        using var again = s.Restart();
        again.Run("wait");
        Assert.Equal(7, PlayerPrefs.GetInt(Game.maxLevel));
        using var third = again.Restart();
        Assert.Contains("Level: LEVEL 7", third.Screen);
    }

    [Fact]
    public void RateAndLinkOpenTheMarketAddress()
    {
        using var s = new Session();
        string output = Session.Output(() => s.Run("press rate", "press link"));
        Assert.StartsWith("market://", RateApp.AppMarketLink);
        // Each of the two presses writes one OpenURL line with the market link.
        Assert.Equal(2, output.Split('\n').Count(l => l.Trim() == "OpenURL: " + RateApp.AppMarketLink));
    }

    [Fact]
    public void EscapeShowsThePromptAndASecondEscapeQuits()
    {
        using (var s = new Session())
        {
            // Three seconds in, Escape shows the prompt, and it is gone 2.1 s later.
            s.Run("wait 3", "key Escape");
            Assert.Contains("Exit text: Press again to exit", s.Screen);
            s.Run("wait 2.1");
            Assert.DoesNotContain("Exit prompt", s.Screen);
            // An Escape after the prompt has gone only shows it again, and a second Escape one
            // second later quits.
            s.Run("key Escape", "wait 1");
            Assert.False(Host.QuitRequested);
            s.Run("key Escape");
            Assert.True(Host.QuitRequested);
        }

        // In a fresh session the very first Escape still only shows the prompt.
        using var early = new Session();
        early.Run("key Escape");
        Assert.Contains("Exit text: Press again to exit", early.Screen);
        Assert.False(Host.QuitRequested, "the first Escape after the start quits");
    }

    [Fact]
    public void ComingConnectionIsAnnouncedAndFetchesAVideo()
    {
        using var s = new Session();
        s.Shoot();
        s.Run("internet off", "press supershot", "ad close", "wait");
        // With the internet off and the ad dismissed, no rewarded video is ready and the supershot
        // button is hidden.
        Assert.False(AdinCube.Rewarded.IsReady());
        Assert.DoesNotContain("[supershot]", s.Screen);
        int announced = 0;
        // Counts the EventOnInternetEnabled calls: reconnecting must announce once and fetch a
        // video, so the video icon returns.
        InternetManager.Instance.EventOnInternetEnabled += () => announced++;

        s.Run("internet on", "wait");
        Assert.Equal(1, announced);
        Assert.True(AdinCube.Rewarded.IsReady());
        Assert.Contains("Video icon", s.Screen);
    }

    [Fact]
    public void KeyMCarriesTheCarrierThroughTheControlPointToItsEnd()
    {
        using var s = new Session("CarrierTest");
        Assert.Contains("Carrier at (0.00, 0.00, 0.00)", s.Screen);
        var carrier = UnityEngine.Object.FindObjectOfType<Carrier>();
        float nearest = float.MaxValue;
        s.Run("key M");
        // Over 250 steps the test keeps the carrier's closest distance to (0, 0, 1), which must
        // come within 0.1. The carrier must end at (1, 0, 1.5).
        for (int i = 0; i < 250; i++)
        {
            s.Run("wait");
            nearest = Mathf.Min(nearest, (carrier.transform.position - new Vector3(0, 0, 1)).magnitude);
        }
        Assert.InRange(nearest, 0f, 0.1f);
        Assert.Contains("Carrier at (1.00, 0.00, 1.50)", s.Screen);
    }

    [Fact]
    public void AdDemoMenuOpensTheInterstitialBannerAndRewardedScenes()
    {
        using var s = new Session("AdinCubeExample");
        Assert.Contains("gui label: Select your ad type", s.Screen);
        Assert.Contains("consent dialog", s.Screen);
        // Accepting consent shows the OnAccepted toast and leaves an interstitial ready.
        Assert.Contains("AdinCube toast: OnAccepted", Session.Output(() => s.Run("consent yes", "wait")));
        Assert.True(AdinCube.Interstitial.IsReady());

        // The Interstitial scene shows the ad, and closing it then pressing Escape returns to the
        // menu scene.
        s.Run("gui Interstitial", "wait", "gui Show", "wait");
        Assert.Contains("-- InterstitialScene", s.Screen);
        Assert.Contains("ad on screen: interstitial", s.Screen);
        s.Run("ad close", "wait", "key Escape", "wait");
        Assert.Contains("-- AdinCubeExample", s.Screen);

        // The banner scene shows a 100 px banner, and Back removes it.
        s.Run("gui Banner", "wait", "wait");
        Assert.Contains("banner: 100 px", s.Screen);
        Assert.Contains("gui label: Banner displayed.", s.Screen);
        s.Run("gui Back", "wait");
        Assert.Contains("-- AdinCubeExample", s.Screen);
        Assert.DoesNotContain("banner:", s.Screen);

        // In the rewarded scene Show stays disabled until Fetch has loaded a video.
        s.Run("gui Rewarded video", "wait");
        Assert.Contains("gui button: Show (disabled)", s.Screen);
        s.Run("gui Fetch", "wait", "wait");
        Assert.Contains("gui button: Show", s.Screen);
        Assert.DoesNotContain("(disabled)", s.Screen);
        s.Run("key Escape", "wait");
        Assert.Contains("-- AdinCubeExample", s.Screen);
    }
}
