/*
 * Applies graphics quality presets. Each preset sets the shaders for the water and vertex colour
 * materials, a Unity quality level and a resolution scaled from the screen size recorded in Awake.
 * The chosen preset index is saved in PlayerPrefs and reapplied at startup. Later changes arrive
 * through the quality settings menu's event.
 */
using UnityEngine;

public class GraphicManager : Singleton<GraphicManager>
{
    [SerializeField]
    private GraphicPreset[] graphicPresets;

    [SerializeField]
    private Material water;
    [SerializeField]
    private Material towerElements;
    [SerializeField]
    private Material vertexColor;
    [SerializeField]
    private Material rocks;
    [SerializeField]
    private Material legs;

    public const string quality = "quality";
    /// <summary>
    /// Preset index used when nothing is saved; because it indexes graphicPresets, that array needs
    /// at least two entries.
    /// </summary>
    public const int defaultQuality = 1;

    /// <summary>
    /// Rocks, then legs, then tower elements render after Unity's default geometry queue of 2000,
    /// in that order.
    /// </summary>
    [Header("Settings")]

    [SerializeField]
    private int rocksRenderQueue = 2001;
    [SerializeField]
    private int legsRenderQueue = 2002;
    [SerializeField]
    private int towerElementsRenderQueue = 2003;

    /// <summary>
    /// Recorded in Awake before the first SetResolution call, so presets scale the startup size.
    /// For example, a 1080x2340 screen with Resolution 0.5 becomes 540x1170, full screen.
    /// </summary>
    private int nativeWidth;
    private int nativeHeight;

    public int CurrentQuality
    {
        get
        {
            return PlayerPrefs.GetInt(quality, defaultQuality);
        }

        private set
        {
            // The preset is applied before the index is saved, so an out-of-range index throws
            // before anything is stored.
            SetQuality(graphicPresets[value]);
            PlayerPrefs.SetInt(quality, value);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        QualitySettingsMenuController.Instance.EventOnQualityChanged += (l) => { CurrentQuality = l; };

        //Включаем глубину
        Camera.main.depthTextureMode = DepthTextureMode.Depth;
        Application.targetFrameRate = 60;

        //Записываем нативное разрешение
        nativeHeight = Screen.height;
        nativeWidth = Screen.width;

        // Assigning the saved value to itself runs the setter, which applies the stored preset at
        // startup and writes the same index back.
        CurrentQuality = CurrentQuality;
    }

    /// <summary>
    /// Устанавливает указанное разрешение и соответсвующие шейдеры
    /// </summary>
    /// <param name="graphicPreset"></param>
    private void SetQuality(GraphicPreset graphicPreset)
    {
        //Устанавливаем шейдер для воды
        water.shader = graphicPreset.WaterShader;

        //Устанавливаем шейдеры
        towerElements.shader = vertexColor.shader = graphicPreset.VertexColorShader;
        // Rocks and legs share the preset's depth vertex colour shader; tower elements and the
        // plain vertex colour material share the other shader.
        rocks.shader = legs.shader = graphicPreset.VertexColorDepthShader;

        //Устанавливаем рендер очередность
        legs.renderQueue = legsRenderQueue;
        rocks.renderQueue = rocksRenderQueue;
        towerElements.renderQueue = towerElementsRenderQueue;

        //Устанвливаем качество
        QualitySettings.SetQualityLevel(graphicPreset.QualityLevel);
        //Устанавливаем разрешение
        Screen.SetResolution(Mathf.RoundToInt(graphicPreset.Resolution * nativeWidth), Mathf.RoundToInt(graphicPreset.Resolution * nativeHeight), true);
    }
}
