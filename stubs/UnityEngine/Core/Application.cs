// Stand-in for Unity's Application, NetworkReachability and Screen (UnityEngine): values the host sets.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "StandInPlayerData");
        private static bool dataPathMade;

        // The setter is the host's; PlayerPrefs reload from the new folder.
        public static string persistentDataPath
        {
            get
            {
                if (!dataPathMade)
                {
                    Directory.CreateDirectory(dataPath);
                    dataPathMade = true;
                }
                return dataPath;
            }
            // Unity gives persistentDataPath no setter; in this stub the host can move the folder,
            // and PlayerPrefs then reload from it.
            set
            {
                if (value == dataPath)
                {
                    return;
                }
                dataPath = value;
                dataPathMade = false;
                PlayerPrefs.Reload();
            }
        }

        // The setter is the host's.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            // This only sets a flag for the host, where Unity would close the player.
            Host.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;

        public static int height { get; private set; } = 1920;

        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1080, 1920, true);
        }
    }
}
