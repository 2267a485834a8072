// Stand-in for Unity's immediate-mode GUI (UnityEngine): records what is drawn each frame and replays host clicks.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public static class GUI
    {
        private static List<GUIEntry> recording = new List<GUIEntry>();
        private static string pendingClick;
        private static string armedClick;
        private static GUISkin defaultSkin;

        public static bool enabled { get; set; } = true;

        public static GUISkin skin
        {
            get { return defaultSkin ?? (defaultSkin = new GUISkin()); }
        }

        // The entries of the latest OnGUI pass (complete once Host.Step has returned).
        public static IReadOnlyList<GUIEntry> Drawn
        {
            get { return recording; }
        }

        // Host hook: in the next frame the button with this caption is pressed, if enabled then.
        public static void Click(string caption)
        {
            pendingClick = caption;
        }

        // Called by Host.Step before the frame's OnGUI calls.
        internal static void BeginFrame()
        {
            recording = new List<GUIEntry>();
            armedClick = pendingClick;
            pendingClick = null;
            enabled = true;
        }

        public static void Label(Rect position, string text)
        {
            Label(position, text, skin.label);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            recording.Add(new GUIEntry("Label", text, enabled));
        }

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, skin.button);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            recording.Add(new GUIEntry("Button", text, enabled));
            if (armedClick == null || armedClick != text)
            {
                return false;
            }
            // A click on a disabled button is lost.
            armedClick = null;
            return enabled;
        }
    }

    public class GUIEntry
    {
        public GUIEntry(string kind, string text, bool enabled)
        {
            Kind = kind;
            Text = text;
            Enabled = enabled;
        }

        public string Kind { get; }
        public string Text { get; }
        public bool Enabled { get; }
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            normal.textColor = other.normal.textColor;
        }

        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
    }
}
