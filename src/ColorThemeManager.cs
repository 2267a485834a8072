using System;
using UnityEngine;

/// <summary>
/// Управляет цветовой темой копируемого уровня
/// </summary>
public class ColorThemeManager : Singleton<ColorThemeManager>
{
    /// <summary>
    /// Вызывается при смене цветовой схемы
    /// </summary>
    public event Action<ColorTheme> EventOnColorThemeChanged;

    [Header("References")]

    [SerializeField]
    private new Camera camera;
    [SerializeField]
    private Light light;
    [SerializeField]
    private Material water;

    [Header("Themes")]

    [SerializeField]
    private ColorTheme[] colorThemes;

    /// <summary>
    /// Название свойства цвета воды в материале
    /// </summary>
    public const string WATER_MATERIAL_COLOR_PROPERTY_NAME = "_Color";
    /// <summary>
    /// Название свойства цвета воды на глубине в материале
    /// </summary>
    public const string WATER_MATERIAL_DEPTH_PERPERTY_NAME = "_DepthColor";

    [Header("Debug")]

    [SerializeField]
    private int newColorTheme;

    [Header("Settings")]

    /// <summary>
    /// Смещение тумана вдали
    /// </summary>
    [Range(0, 1), SerializeField]
    private float fogModifier = 1f;

    /// <summary>
    /// Текущая цветовая схема
    /// </summary>
    public ColorTheme CurrentTheme { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        LevelGenerator.Instance.EventOnLevelGenerated += (i) => { ChangeTheme(UnityEngine.Random.Range(0, colorThemes.Length)); };
    }

    /// <summary>
    /// Изменяет цветовую схему
    /// </summary>
    /// <param name="index">Индекс новой цветовой схемы</param>
    private void ChangeTheme(int index)
    {
        CurrentTheme = colorThemes[index];

        Color sky = CurrentTheme.skyColor;
        camera.backgroundColor = sky;
        RenderSettings.fogColor = sky;

        water.SetColor(WATER_MATERIAL_COLOR_PROPERTY_NAME, CurrentTheme.waterColor);
        water.SetColor(WATER_MATERIAL_DEPTH_PERPERTY_NAME, CurrentTheme.waterDepthColor);

        light.color = CurrentTheme.lightColor;

        RenderSettings.ambientSkyColor = CurrentTheme.environmentLighting[0];
        RenderSettings.ambientEquatorColor = CurrentTheme.environmentLighting[1];
        RenderSettings.ambientGroundColor = CurrentTheme.environmentLighting[2];

        RenderSettings.fogStartDistance = CurrentTheme.fogStart * fogModifier;
        RenderSettings.fogEndDistance = CurrentTheme.fogEnd * fogModifier;

        EventOnColorThemeChanged?.Invoke(CurrentTheme);
    }

    /// <summary>
    /// Нужен для отладки цветов, которые ты видишь сейчас в unity
    /// Сохраняет их в класс
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.U))
        {
            ChangeTheme(newColorTheme);
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            CurrentTheme.environmentLighting[0] = RenderSettings.ambientSkyColor;
            CurrentTheme.environmentLighting[1] = RenderSettings.ambientEquatorColor;
            CurrentTheme.environmentLighting[2] = RenderSettings.ambientGroundColor;
            CurrentTheme.fogStart = RenderSettings.fogStartDistance;
            CurrentTheme.fogEnd = RenderSettings.fogEndDistance;
            CurrentTheme.waterColor = water.GetColor(WATER_MATERIAL_COLOR_PROPERTY_NAME);
            CurrentTheme.waterDepthColor = water.GetColor(WATER_MATERIAL_DEPTH_PERPERTY_NAME);
            CurrentTheme.lightColor = light.color;
        }
    }
}
