/*
 * Checks the game's rules end to end by starting a Session on a scene, driving it with scripted
 * player commands and reading back the rendered screen text, live game objects and saved
 * preferences. Each fact builds its own Session, and the using declarations dispose it at the end.
 * Facts that need a program restart reuse the first session's data folder, so saved state carries
 * over. A few facts instead test the interpolators and the Bezier curve directly, without any
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void TowerCapacityCountsPiecesAndRewardAndCutsPastTheTopSpillIntoTheReward()
    {
        // A short first tower cut down by a quick player: one shot, then video supershots.
        using var s = new Session(seed: 4);
        var tower = Session.Tower;
        var ruby = Level.Instance.Islands[0].Reward;
        int hardness = ruby.CurrentHardness;
        // Before any shot the capacity is the stacked pieces plus the reward's hardness, e.g. ten
        // pieces under a reward of hardness 4 hold 14 bullets.
        Assert.Equal(tower.Count + hardness, tower.BulletsCapacity);

        // The script is a tap shot, a supershot, an ad watch and a second supershot, with waits
        // for the bullets to land.
        s.Run("wait 0.2", "down", "up", "wait 0.2", "press supershot", "ad watch", "wait", "press supershot", "wait 0.2");
        // Together these take six pieces off, and the capacity still tracks the remaining pieces
        // plus the untouched hardness.
        Assert.Equal(tower.Count - 6, Session.Pieces);
        Assert.Equal(Session.Pieces + hardness, tower.BulletsCapacity);
        // Tap shots until a single piece is left, so the last supershot has little tower to cut
        // before it reaches the reward.
        while (Session.Pieces > 1)
        {
            s.Run("down", "up", "wait 0.2");
        }
        s.Run("press supershot", "ad watch", "wait", "press supershot", "wait 0.2");
        Assert.Empty(Host.Exceptions);
        Assert.Equal(0, Session.Pieces);
        // That supershot takes the last piece, cuts four points off the reward's hardness and
        // empties the capacity. The reward is then paid into the ruby count and the game moves to
        // the transition state.
        Assert.Equal(hardness - 4, ruby.CurrentHardness);
        Assert.Equal(0, tower.BulletsCapacity);
        Assert.Contains("Rubies: " + ruby.Amount, s.Screen);
        Assert.Equal(GameState.TRANSITION, Session.State);
    }

    [Fact]
    public void WallCollidesWithABulletInsideItsArcAndRadialBandOnly()
    {
        using var s = new Session();
        var row = Obstacles.Instance.WallsRows[0];
        row.OnReset();
        row.Active = true;
        var wall = row.Walls[1];
        wall.gameObject.SetActive(true);
        var bullet = new GameObject("Test bullet").AddComponent<SimpleBullet>();
        bullet.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Vector3 center = row.transform.position;
        Vector3 toWall = wall.transform.position - center;
        // Bearing of the wall around the row's centre, measured from +z toward +x, which is the
        // same convention At rotates by.
        float wallAngle = Mathf.Atan2(toWall.x, toWall.z) * Mathf.Rad2Deg;
        // Arc length over radius gives radians, e.g. circumference 1 on radius 2 is half an arc of
        // 0.25 rad, about 14.3°.
        float halfArc = wall.Circumference / 2 / row.Radius * Mathf.Rad2Deg;
        // The 0.05 is half the bullet's 0.1 scale, turned into degrees at the row's radius.
        float bulletArc = 0.05f / row.Radius * Mathf.Rad2Deg;
        // Places the bullet at an angle off the wall's bearing and a distance from the centre,
        // then asks the row which wall, if any, it hits.
        Wall At(float degrees, float radius)
        {
            bullet.transform.position = center + Quaternion.Euler(0, wallAngle + degrees, 0) * new Vector3(0, 0, radius);
            return row.CheckCollisions(bullet);
        }

        Assert.Same(wall, At(0, row.Radius));
        // Angular limit is the wall's half arc plus the bullet's, probed one degree inside and
        // outside, on both sides.
        Assert.Same(wall, At(halfArc + bulletArc - 1, row.Radius));
        Assert.Null(At(halfArc + bulletArc + 1, row.Radius));
        Assert.Null(At(-halfArc - bulletArc - 1, row.Radius));
        // Radial limit is half the wall thickness plus 0.05, probed 0.005 inside and outside, both
        // outward and inward.
        Assert.Same(wall, At(0, row.Radius + Wall.halfWallThickness + 0.045f));
        Assert.Null(At(0, row.Radius + Wall.halfWallThickness + 0.055f));
        Assert.Same(wall, At(0, row.Radius - Wall.halfWallThickness - 0.045f));
        Assert.Null(At(0, row.Radius - Wall.halfWallThickness - 0.055f));
        // An inactive wall is skipped even when the bullet sits at its centre.
        wall.gameObject.SetActive(false);
        Assert.Null(At(0, row.Radius));
    }

    [Fact]
    public void HigherSavedLevelGivesMoreWallsAndLongerLevelsWithinBounds()
    {
        // This session only supplies the data folder that the per-seed sessions below share.
        using var first = new Session();
        var lengths = new Dictionary<int, List<int>>();
        var walls = new Dictionary<int, List<int>>();
        foreach (int level in new[] { 1, 100 })
        {
            lengths[level] = new List<int>();
            walls[level] = new List<int>();
            // The saved maximum level is set before each session starts, so the new session opens
            // at that level, as the screen check confirms.
            PlayerPrefs.SetInt(Game.maxLevel, level);
            for (int seed = 1; seed <= 12; seed++)
            {
                using var s = new Session(data: first.Data, seed: seed);
                Assert.Contains("Level: LEVEL " + level, s.Screen);
                lengths[level].Add(Level.Instance.Islands.Count);
                // Active walls summed over every row.
                walls[level].Add(Obstacles.Instance.WallsRows.Sum(r => r.Walls.Count(w => w.gameObject.activeSelf)));
            }
        }
        // Level 1 keeps two to four islands and one wall, while level 100 ranges up to nine
        // islands, exceeds four for at least one seed, and has three to ten walls.
        Assert.All(lengths[1], n => Assert.InRange(n, 2, 4));
        Assert.All(lengths[100], n => Assert.InRange(n, 2, 9));
        Assert.True(lengths[100].Max() > 4);
        Assert.All(walls[1], n => Assert.Equal(1, n));
        Assert.All(walls[100], n => Assert.InRange(n, 3, 10));
    }

    [Fact]
    public void RestartReplaysFromTheFirstIslandAndContinueReturnsSurplusIslands()
    {
        // With seed 8 the level has three islands, and the third reward is a snow chest.
        using var s = new Session(seed: 8);
        var level = Level.Instance;
        int count = Session.Tower.Count;
        Assert.Equal(3, level.Islands.Count);
        s.ClearIsland();
        s.HitWall();
        // Declines the second chance and restarts from the final screen.
        s.Run("press no", "press restart", "wait");
        Assert.Contains("Score: 0", s.Screen);
        Assert.Contains("Player at (0.00, 0.00, 0.00)", s.Screen);
        Assert.Equal(count, Session.Pieces);
        // Exactly one island toggle line is drawn in white after the restart.
        Assert.Equal(1, s.Count("IslandToggle(Clone) #FFFFFFFF"));
        // Every reward is active again at full hardness, and the first one is back on the tower.
        Assert.All(level.Islands, i => Assert.True(i.Reward.gameObject.activeSelf && i.Reward.CurrentHardness == i.Reward.Amount));
        Assert.Same(Session.Tower.transform, level.Islands[0].Reward.transform.parent);
        Assert.IsType<SnowChest>(level.Islands[2].Reward);
        // After the walls rise, their angle is shown on screen.
        s.Run("wait 1.5");
        Assert.Matches("walls up: .*\\d+°", s.Line("walls up"));

        s.ClearLevel();
        // Continuing builds level 2 with two islands, leaving exactly two islands, bridges and
        // toggles and four rocks or trees active.
        s.Run("press continue", "wait");
        Assert.Contains("Level: LEVEL 2", s.Screen);
        Assert.Equal(2, level.Islands.Count);
        Assert.Equal(2, Session.Active("Island("));
        Assert.Equal(2, Session.Active("Bridge("));
        Assert.Equal(2, s.Count("IslandToggle"));
        Assert.Equal(1, Session.Active("Ruby("));
        Assert.Equal(4, Session.Active("Rock") + Session.Active("Tree"));
    }

    [Fact]
    public void SecondChanceByRubiesNeedsFiftyAndPaysThemToGoOnAtTheSameIsland()
    {
        using var s = new Session();
        // One ruby short of the price.
        RubyCounter.Instance.Count = 49;
        s.Shoot();
        s.HitWall();
        // The button is shown but disabled, and pressing it leaves the dialog up and the count at
        // 49.
        Assert.Contains("[ruby] Continue for 50 rubies (not interactable)", s.Screen);
        s.Run("press ruby");
        Assert.Contains("Second chance", s.Screen);
        Assert.Equal(49, RubyCounter.Instance.Count);

        // The count set here shows up in the restarted run.
        RubyCounter.Instance.Count = 50;
        using var again = s.Restart();
        Assert.Contains("Rubies: 50", again.Screen);
        again.ClearIsland();
        again.Shoot();
        again.HitWall();
        Assert.Contains("[ruby] Continue for 50 rubies", again.Screen);
        Assert.DoesNotContain("(not interactable)", again.Screen);
        // Snapshot taken before paying, to show the game resumes where it stopped.
        int pieces = Session.Pieces;
        int rubies = RubyCounter.Instance.Count;
        string player = again.Line("Player at");
        string walls = again.Line("walls up");
        // Paying takes 50 rubies, closes the dialog and background, and returns to gameplay with
        // the player and pieces unchanged, two toggles white and the walls rolled again.
        again.Run("press ruby", "wait 1");
        Assert.Contains("Rubies: " + (rubies - 50), again.Screen);
        Assert.DoesNotContain("Second chance", again.Screen);
        Assert.DoesNotContain("Background", again.Screen);
        Assert.Equal(GameState.GAMEPLAY, Session.State);
        Assert.Equal(player, again.Line("Player at"));
        Assert.Equal(pieces, Session.Pieces);
        Assert.Equal(2, again.Count("IslandToggle(Clone) #FFFFFFFF"));
        Assert.NotEqual(walls, again.Line("walls up"));
    }

    [Fact]
    public void BestScoreRisesWithAHigherScoreAndIsKeptWithALowerOne()
    {
        using var s = new Session();
        s.Shoot();
        s.Shoot();
        s.Shoot();
        s.HitWall();
        // Three shots before the wall make a best of three.
        Assert.Contains("Best: best: 3", s.Screen);
        s.Run("press no", "press restart", "wait");
        s.Shoot();
        s.HitWall();
        // The lower second score of one leaves the best at three, on screen and in PlayerPrefs.
        s.Run("press no");
        Assert.Contains("Final score: 1", s.Screen);
        Assert.Contains("Final best: best: 3", s.Screen);
        Assert.Contains("Best: best: 3", s.Screen);
        Assert.Equal(3, PlayerPrefs.GetInt(Game.bestScore));
    }

    [Fact]
    public void ChosenQualityAppliesAtTheNextStartAndKeySStoresTheColoursKeyUApplies()
    {
        using var s = new Session();
        // Picking quality 0 takes effect only at the next start.
        s.Run("press settings", "press quality0", "press close");
        using var again = s.Restart();
        Assert.Contains("quality 0, screen 540x960", again.Screen);
        Assert.Equal("Water/Mobile", Session.Field<Material>(GraphicManager.Instance, "water").shader.name);
        again.Run("press settings");
        // The chosen quality button is drawn partly transparent, the other one fully opaque.
        Assert.Contains("[quality0] Mobile #FFFFFFD7", again.Screen);
        Assert.Contains("[quality1] Simple #FFFFFFFF", again.Screen);

        // Key U applies the current theme, the test then changes fog, ambient colour and light by
        // hand, and key S writes those back into the theme.
        again.Run("key U", "wait");
        var theme = ColorThemeManager.Instance.CurrentTheme;
        RenderSettings.fogStartDistance = 5;
        RenderSettings.ambientSkyColor = new Color(1, 0, 0, 1);
        UnityEngine.Object.FindObjectOfType<Light>().color = new Color(0, 1, 0, 1);
        again.Run("key S", "wait");
        Assert.Equal(5, theme.fogStart);
        Assert.Equal(new Color32(255, 0, 0, 255), theme.environmentLighting[0]);
        Assert.Equal(new Color32(0, 255, 0, 255), theme.lightColor);

        RenderSettings.fogStartDistance = 1;
        RenderSettings.ambientSkyColor = Color.black;
        // After the scene is changed again, key U restores the values that S stored.
        again.Run("key U", "wait");
        Assert.Equal(5, RenderSettings.fogStartDistance);
        Assert.Equal(new Color(1, 0, 0, 1), RenderSettings.ambientSkyColor);
    }

    [Fact]
    public void SavedStateStaysAcrossAProgramRestart()
    {
        using var first = new Session();
        var s = first;
        // Claims the bonus, picks a quality and finishes a level, so rubies, level, bonus time and
        // quality all get saved.
        s.Run("press claim", "press settings", "press quality0", "press close");
        s.ClearLevel();
        string rubies = s.Line("Rubies");
        DateTime bonus = Saver.Load<DateTime>(RewardTimer.TimeMemoryID);
        Assert.Contains("quality 0, screen 540x960", s.Screen);

        using var again = s.Restart();
        // s is rebound so the later checks read the new run.
        s = again;
        s.Run("wait 1.1");
        Assert.Equal(rubies, s.Line("Rubies"));
        Assert.Contains("Level: LEVEL 2", s.Screen);
        Assert.Contains("Hours: 05", s.Screen);
        Assert.Equal(bonus, Saver.Load<DateTime>(RewardTimer.TimeMemoryID));
        Assert.Contains("quality 0, screen 540x960", s.Screen);
    }

    [Fact]
    public void WallHitWithTheTouchHeldStillFadesInAndOffersTheSecondChance()
    {
        using var s = new Session();
        s.Shoot();
        // Waits until the player faces a wall at least ten degrees inside its edge.
        s.WaitUntil(() => Session.WallAhead(-10), "no wall comes in front");
        // The touch is held a quarter second into the wall. A second later the final screen offers
        // the second chance over a dark, translucent background.
        s.Run("down", "wait 0.25", "up", "wait 1");
        Assert.Equal(GameState.FINAL_SCREEN, Session.State);
        Assert.Contains("Second chance", s.Screen);
        Assert.Contains("Background #00000099", s.Screen);
    }

    [Fact]
    public void InterpolatorsEaseFromStartToEndAndColourFadeReversesWithoutAJump()
    {
        // Interpolate takes a time step that adds up: 0.5 is half way, and 0.5 plus 0.7 passes the
        // end, so it clamps to 10 and reports done.
        var linear = new Interpolator<float>(0, 10, Mathf.Lerp);
        Assert.False(linear.IsInterpolated);
        Assert.Equal(5f, linear.Interpolate(0.5f));
        Assert.Equal(10f, linear.Interpolate(0.7f));
        Assert.True(linear.IsInterpolated);
        // It counts as finished until Reuse sets its ends. At 0.5 it gives 2.5, that is 0.5² of
        // 10, which is an ease-in.
        var start = new SmoothStartInterpolator<float>(Mathf.Lerp);
        Assert.True(start.IsInterpolated);
        start.Reuse(0, 10);
        Assert.Equal(2.5f, start.Interpolate(0.5f));
        Assert.Equal(10f, start.Interpolate(0.5f));
        var finish = new SmoothFinishInterpolator<float>(Mathf.Lerp);
        finish.Reuse(0, 10);
        Assert.Equal(0f, finish.Interpolate(0));
        // Half way gives 7.5, that is 1 − (1 − 0.5)² of 10, which is an ease-out.
        Assert.Equal(7.5f, finish.Interpolate(0.5f));
        Assert.Equal(10f, finish.Interpolate(0.5f));

        Color clear = new Color(0, 0, 0, 0), dark = new Color(1, 0.5f, 0.2f, 0.6f);
        var fade = new ColorInterpolator(Color.Lerp);
        fade.FadeIn(clear, dark);
        Color mid = fade.Interpolate(0.3f);
        fade.FadeOut(clear, dark);
        Color back = fade.Interpolate(0);
        // Fading out part way through a fade in starts at the current colour, equal to where the
        // fade in stood at 0.3, within 1e-5.
        Assert.Equal(new[] { mid.r, mid.g, mid.b, mid.a }, new[] { back.r, back.g, back.b, back.a }, new Close());
        // Half a step later the fade out has reached clear and reports finished.
        Assert.Equal(clear, fade.Interpolate(0.5f));
        Assert.True(fade.IsInterpolated);
        // A new FadeIn starts from clear again and reaches dark at one.
        fade.FadeIn(clear, dark);
        Assert.Equal(clear, fade.Interpolate(0));
        Assert.Equal(dark, fade.Interpolate(1));
    }

    /// <summary>
    /// Compares floats within 1e-5. The constant hash puts every value in one bucket, which keeps
    /// hashing consistent with the tolerant Equals.
    /// </summary>
    class Close : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 1e-5f;

        public int GetHashCode(float f) => 0;
    }

    [Fact]
    public void QuadraticBezierLengthFollowsTheCurve()
    {
        var curve = new QuadraticBezier();
        curve.Reuse(Vector3.zero, new Vector3(1, 0, 0), new Vector3(3, 0, 0));
        // Collinear control points give a straight curve of length 3.
        Assert.Equal(3f, curve.Magnitude, 4);

        // The reference length sums the derivative's length 2(1−t)(p1−p0) + 2t(p2−p1) at 10,000
        // midpoints, with the x and z parts written out for p1−p0 = (1,0,2) and p2−p1 = (1,0,−2).
        Vector3 p0 = Vector3.zero, p1 = new Vector3(1, 0, 2), p2 = new Vector3(2, 0, 0);
        curve.Reuse(p0, p1, p2);
        double length = 0;
        for (int i = 0; i < 10000; i++)
        {
            double t = (i + 0.5) / 10000;
            length += System.Math.Sqrt(System.Math.Pow(2 * (1 - t) * 1 + 2 * t * 1, 2) + System.Math.Pow(2 * (1 - t) * 2 - 2 * t * 2, 2)) / 10000;
        }
        Assert.Equal(length, curve.Magnitude, 2);
        // At t = 1 the point is p2, and the direction is the last control leg.
        curve.Get(1, out Vector3 end, out Vector3 forward);
        Assert.Equal(p2, end);
        Assert.Equal((p2 - p1).normalized, forward);
    }

    [Fact]
    public void CarrierEndsExactlyAtItsDestinationAndReportsTheTripOnce()
    {
        using var s = new Session("CarrierTest");
        var carrier = UnityEngine.Object.FindObjectOfType<Carrier>();
        int trips = 0;
        carrier.EventOnTripCompleted += () => trips++;
        // Key M starts a trip in this scene that must end at (1, 0, 1.5) and raise the completion
        // event once.
        s.Run("key M", "wait 6");
        Assert.Equal(1, trips);
        Assert.Equal(new[] { 1f, 0f, 1.5f }, new[] { carrier.transform.position.x, carrier.transform.position.y, carrier.transform.position.z });

        var to = new Vector3(2.7f, 0, 0.3f);
        // A second trip through Carry must end within 1e-4 of its last point and raise the event
        // once more.
        carrier.Carry(new Vector3(0.3f, 0, 0.1f), new Vector3(1.5f, 0, 2.4f), to);
        s.Run("wait 6");
        Assert.Equal(2, trips);
        Assert.True((carrier.transform.position - to).magnitude < 1e-4f);
    }
}
