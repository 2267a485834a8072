// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): loads a scene the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Inside a frame the switch happens at its end; outside one, at once.
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }
    }
}
