// Stand-in for Unity's Camera, Light, RenderSettings and QualitySettings (UnityEngine): stored values only.
using UnityEngine;

namespace UnityEngine
{
    [System.Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public class Camera : Behaviour
    {
        [SerializeField] private Color background;
        [SerializeField] private DepthTextureMode depthMode;

        // The first active and enabled camera of the scene.
        public static Camera main
        {
            // Unity returns only an enabled camera tagged MainCamera, but this stub ignores tags
            // and takes any camera.
            get { return FindObjectOfType<Camera>(); }
        }

        public Color backgroundColor
        {
            get { return background; }
            set { background = value; }
        }

        public DepthTextureMode depthTextureMode
        {
            get { return depthMode; }
            set { depthMode = value; }
        }
    }

    public class Light : Behaviour
    {
        [SerializeField] private Color lightColor = Color.white;

        public Color color
        {
            get { return lightColor; }
            set { lightColor = value; }
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
    }

    public static class QualitySettings
    {
        private static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = index < 0 ? 0 : index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }
}
