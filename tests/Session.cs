/*
 * Runs one program start of a scene in-process for the tests and offers commands, screen queries
 * and helper moves built on them. The constructor points the persistent data path at a temporary
 * folder or a given one, seeds Unity's random generator, resets the host and SDK state, clears
 * Saver's cached paths, loads the scene and runs one wait. Restart builds a new Session on the
 * same folder and seed. The wall-aware helpers wait step by step, failing after 5000 waits, until
 * the player faces or avoids a wall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AdinCubeSDK;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One program run of a scene, started as the start does, driven by the player's commands.
public sealed class Session : IDisposable
{
    /// <summary>
    /// Degrees beyond a wall's half arc that still count as ahead.
    /// </summary>
    public const float Margin = 20f;
    /// <summary>
    /// Lets Field read private and static fields as well as public ones.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public readonly string Data;
    /// <summary>
    /// Only a folder this session created is deleted on Dispose.
    /// </summary>
    readonly bool ownsData;
    readonly int seed;
    readonly Commands commands = new Commands(TextWriter.Null);

    public Session(string scene = "Game", string data = null, int seed = 1)
    {
        ownsData = data == null;
        this.seed = seed;
        Data = data ?? Directory.CreateTempSubdirectory("tower-tests").FullName;
        Application.persistentDataPath = Data;
        UnityEngine.Random.InitState(seed);
        Host.Reset();
        AdinCube.Reset();
        PlayGamesPlatform.Reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // A new program run starts without Saver's static path cache.
        Field<Dictionary<string, string>>(typeof(Saver), "cachedPath").Clear();
        Scenes.Register();
        Host.LoadScene(scene);
        // One wait lets start-up code run before the test reads the screen.
        Run("wait");
    }

    // The program started again on the same data folder.
    public Session Restart() => new Session("Game", Data, seed);

    /// <summary>
    /// Executes the command lines in order and returns the session for chaining.
    /// </summary>
    public Session Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Execute(line);
        }
        return this;
    }

    public string Screen => Commands.Screen();

    /// <summary>
    /// Returns the first trimmed screen line that starts with the text, or null if none does.
    /// </summary>
    public string Line(string start) => Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(start));

    /// <summary>
    /// Counts screen lines, not occurrences, so a line holding the text twice counts once.
    /// </summary>
    public int Count(string text) => Screen.Split('\n').Count(l => l.Contains(text));

    public static Tower Tower => Level.Instance.Tower;

    /// <summary>
    /// Active pieces among the tower's direct children. Children without a TowerElement are
    /// ignored.
    /// </summary>
    public static int Pieces => Tower.transform.Cast<Transform>().Count(t => t.GetComponent<TowerElement>()?.Active == true);

    public static GameState State => InputManager.Instance.CurrentState;

    public static int Shots => Player.Instance.PlayerShooting.GetComponent<Animator>().FiredTriggers.Count(t => t == PlayerShooting.SHOT);

    public static bool Glow => Player.Instance.GetComponentInChildren<SupershotController>(true).gameObject.activeSelf;

    public static int Active(string prefix) => Host.GameObjects.Count(g => g.name.StartsWith(prefix) && g.activeSelf);

    /// <summary>
    /// A Type reads a static field, and an instance reads an instance field.
    /// </summary>
    public static T Field<T>(object target, string name)
    {
        var type = target as Type ?? target.GetType();
        return (T)type.GetField(name, Any).GetValue(target is Type ? null : target);
    }

    /// <summary>
    /// Captures console output written during the action and restores the previous writer even if
    /// the action throws.
    /// </summary>
    public static string Output(Action action)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return text.ToString();
    }

    // Whether a wall stands within its half-width plus the margin of straight ahead.
    public static bool WallAhead(float margin = Margin)
    {
        Vector3 ahead = Player.Instance.transform.forward;
        foreach (var row in Obstacles.Instance.WallsRows.Where(r => r.Active))
        {
            foreach (var wall in row.Walls.Where(w => w.gameObject.activeSelf))
            {
                Vector3 offset = wall.transform.position - row.transform.position;
                // Wraps the bearing difference into [−180, 180). For example, a wall at 170° with
                // the player facing −170° gives −20°.
                float angle = Mathf.Repeat((Mathf.Atan2(offset.x, offset.z) - Mathf.Atan2(ahead.x, ahead.z)) * Mathf.Rad2Deg + 180, 360) - 180;
                if (Mathf.Abs(angle) < wall.Circumference / 2 / row.Radius * Mathf.Rad2Deg + margin)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void WaitUntil(Func<bool> done, string what)
    {
        for (int i = 0; !done(); i++)
        {
            // Fails with the given message after 5000 waits.
            Assert.True(i < 5000, what);
            Run("wait");
        }
    }

    // Holds the touch for the given time once the way stays clear that long, and lets the bullets land.
    public void Hold(float seconds, float land = 0.3f)
    {
        // Each second held widens the required clear margin by 90°.
        WaitUntil(() => !WallAhead(Margin + 90 * seconds), "a wall stays in front");
        Run("down", "wait " + seconds, "up", "wait " + land);
    }

    public void Shoot(float land = 0.3f) => Hold(0, land);

    // Waits until a wall stands straight ahead and shoots into it.
    public void HitWall()
    {
        // A margin of −10 needs the wall's bearing at least 10° inside its edge.
        WaitUntil(() => WallAhead(-10), "no wall comes in front");
        Run("down", "up", "wait 1");
    }

    // Shoots the tower and its reward down and waits for the next island or the level's end.
    public void ClearIsland()
    {
        for (int i = 0; Tower.BulletsCapacity > 0; i++)
        {
            // Stops after 60 shots or on the final screen, which means a wall was hit.
            Assert.True(i < 60 && State != GameState.FINAL_SCREEN, "the tower stands after a wall hit");
            Shoot();
        }
        // Then waits for the final screen or a new island whose tower has capacity.
        WaitUntil(() => State == GameState.FINAL_SCREEN || State == GameState.GAMEPLAY && Tower.BulletsCapacity > 0, "no next island");
    }

    public void ClearLevel()
    {
        for (int i = 0; State != GameState.FINAL_SCREEN; i++)
        {
            Assert.True(i < 60, "the level does not end");
            ClearIsland();
        }
        Run("wait 1");
    }

    public void Dispose()
    {
        // Exceptions are read first and asserted last, so the folder is deleted even when the
        // assertion fails.
        var exceptions = Host.Exceptions.ToArray();
        if (ownsData)
        {
            Directory.Delete(Data, true);
        }
        Assert.Empty(exceptions);
    }
}
