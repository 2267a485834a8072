using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using AdinCubeSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the host: one command a line, and what the screen shows.
/// </summary>
public class Commands
{
    public const float frame = 0.02f;

    public const string help = @"commands:
  wait [SECONDS]    let time pass (one frame of 0.02 s by default)
  down | up         touch the screen / lift the finger
  press NAME        press a button: menu, settings, close, quality0, quality1, quality2, supershot,
                    restart, continue, ruby, video, no, claim, leaderboard, rate, link
  gui CAPTION       click a button that the scene draws with GUI, by its caption
  key NAME          press a key: Escape, M, U, S
  ad watch|close    watch the shown ad to the end / close it early
  consent yes|no    answer the consent dialog
  internet on|off   switch the connection
  screen            print what the screen shows";

    readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Carries out one command; a wrong one prints the commands.
    /// </summary>
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1].Trim() : "";
        bool done = true;
        switch (words[0].ToLowerInvariant())
        {
            case "wait":
                float seconds = frame;
                if (argument.Length > 0 && !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) done = false;
                else Wait(seconds);
                return;
            case "down":
                Touch(true);
                break;
            case "up":
                Touch(false);
                break;
            case "press":
                done = Press(argument);
                break;
            case "gui":
                GUI.Click(argument);
                break;
            case "key":
                done = Enum.TryParse(argument, true, out KeyCode key);
                if (done) Input.PressKey(key);
                break;
            case "ad":
                done = AnswerAd(argument);
                break;
            case "consent":
                done = (argument == "yes" || argument == "no") && AdinCube.UserConsent.IsAsking;
                if (done) AdinCube.UserConsent.Answer(argument == "yes");
                break;
            case "internet":
                done = argument == "on" || argument == "off";
                if (done) Application.internetReachability = argument == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "screen":
                output.Write(Screen());
                return;
            default:
                done = false;
                break;
        }

        if (done) Host.Step(frame);
        else output.WriteLine(help);
    }

    public void Wait(float seconds)
    {
        for (float time = 0; time < seconds - frame / 2 && !Host.QuitRequested; time += frame)
        {
            Host.Step(frame);
        }
    }

    static void Touch(bool down)
    {
        var input = UnityEngine.Object.FindObjectOfType<MobileInput>();
        if (input == null) return;
        if (down) input.TriggerEventOnPlayerStartShooting();
        else input.TriggerEventOnPlayerEndShooting();
    }

    static bool Press(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null) return false;
        button.Click();
        return true;
    }

    static bool AnswerAd(string answer)
    {
        if (AdinCube.ShownAd == null || (answer != "watch" && answer != "close")) return false;
        if (answer == "watch") AdinCube.FinishAd();
        else AdinCube.CloseAd();
        return true;
    }

    /// <summary>
    /// The active interface (texts, buttons, panels), what GUI drew and the 3D view.
    /// </summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "-- {0}, {1:0.00} s --", Host.ActiveScene, Time.time));
        foreach (var go in Host.GameObjects.Where(g => g.activeInHierarchy && g.transform is RectTransform))
        {
            var label = go.GetComponent<Text>();
            var button = go.GetComponent<Button>();
            var image = go.GetComponent<Image>();
            if (label != null && go.transform.parent != null && go.transform.parent.GetComponent<Button>() != null) continue;
            string line = go.name;
            if (label != null) line += ": " + label.text;
            if (button != null) line = "[" + go.name + "] " + go.GetComponentInChildren<Text>().text + (button.interactable ? "" : " (not interactable)");
            if (image != null && (button == null || go.GetComponent<ToggleButton>() != null)) line += " " + Hex(image.color);
            text.AppendLine("  " + line);
        }
        foreach (var entry in GUI.Drawn)
        {
            text.AppendLine("  gui " + entry.Kind.ToLowerInvariant() + ": " + entry.Text + (entry.Enabled ? "" : " (disabled)"));
        }
        if (AdinCube.ShownAd != null) text.AppendLine("  ad on screen: " + AdinCube.ShownAd);
        if (AdinCube.Banner.IsShown) text.AppendLine("  banner: " + AdinCube.Banner.GetHeight() + " px");
        if (AdinCube.UserConsent.IsAsking) text.AppendLine("  consent dialog");
        World(text);
        return text.ToString();
    }

    static void World(StringBuilder text)
    {
        var carrier = UnityEngine.Object.FindObjectOfType<Carrier>();
        if (carrier != null) text.AppendLine("  " + carrier.name + " at " + carrier.transform.position);
        var level = UnityEngine.Object.FindObjectOfType<Level>();
        if (level == null || level.Tower == null) return;

        var tower = level.Tower;
        int pieces = 0;
        GameReward.Reward reward = null;
        foreach (Transform child in tower.transform)
        {
            var element = child.GetComponent<TowerElement>();
            if (element != null && element.Active) pieces++;
            reward = child.GetComponent<GameReward.Reward>() ?? reward;
        }
        text.AppendLine("  tower: " + pieces + " pieces left, reward " +
            (reward == null ? "none" : reward.GetType().Name + " (hardness " + reward.CurrentHardness + ")"));
        var rows = Obstacles.Instance.WallsRows;
        text.AppendLine("  walls up: " + string.Join(", ", rows.Select(r => r.Active ? string.Join(" ", r.Walls.Where(w => w.gameObject.activeSelf).Select(w => WallAngle(r, w))) : "-")));
        var camera = Camera.main;
        text.AppendLine(string.Format("  camera shakes: {0}, sky {1}, quality {2}, screen {3}x{4}",
            camera.GetComponent<Animator>().FiredTriggers.Count(t => t == CameraAnimator.shake),
            Hex(camera.backgroundColor), QualitySettings.GetQualityLevel(), UnityEngine.Screen.width, UnityEngine.Screen.height));
    }

    /// <summary>
    /// Where a wall stands around the player, in degrees from straight ahead (clockwise).
    /// </summary>
    static string WallAngle(WallsLine row, Wall wall)
    {
        Vector3 ahead = Player.Instance.transform.forward;
        Vector3 offset = wall.transform.position - row.transform.position;
        float angle = (Mathf.Atan2(offset.x, offset.z) - Mathf.Atan2(ahead.x, ahead.z)) * Mathf.Rad2Deg;
        return Mathf.RoundToInt(Mathf.Repeat(angle, 360f)) + "°";
    }

    static string Hex(Color color)
    {
        Color32 c = color;
        return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
    }
}
