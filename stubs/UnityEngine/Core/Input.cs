// Stand-in for Unity's Input and KeyCode (UnityEngine): keys that the host presses for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Backspace,
        Return,
        Escape,
        Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> next = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> current = new HashSet<KeyCode>();

        // A press reads as down and as up during the next Host.Step only.
        public static bool GetKeyDown(KeyCode key)
        {
            return current.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return current.Contains(key);
        }

        // Host hook: presses and releases the key within the next frame.
        public static void PressKey(KeyCode key)
        {
            next.Add(key);
        }

        internal static void BeginStep()
        {
            current.Clear();
            current.UnionWith(next);
            next.Clear();
        }

        internal static void EndStep()
        {
            current.Clear();
        }

        internal static void Reset()
        {
            next.Clear();
            current.Clear();
        }
    }
}
