using System;
using UnityEngine;

/// <summary>
/// Схема цветов
/// </summary>
[Serializable]
public class ColorTheme
{
    /// <summary>
    /// Туман: начало видимости
    /// </summary>
    [SerializeField]
    public float fogStart;
    /// <summary>
    /// Туман: конец видимости
    /// </summary>
    [SerializeField]
    public float fogEnd;
    /// <summary>
    /// Нечётный цвет стен
    /// </summary>
    [SerializeField]
    public Color32 oddColor;
    /// <summary>
    /// Чётный цвет стен
    /// </summary>
    [SerializeField]
    public Color32 evenColor;
    /// <summary>
    /// Цвет воды на поверхности
    /// </summary>
    [SerializeField]
    public Color32 waterColor;
    /// <summary>
    /// Цвет воды на глубине
    /// </summary>
    [SerializeField]
    public Color32 waterDepthColor;
    /// <summary>
    /// Цвет неба
    /// </summary>
    [SerializeField]
    public Color32 skyColor;
    /// <summary>
    /// Цвет препятствий
    /// </summary>
    [SerializeField]
    public Color32 obstaclesColor;
    /// <summary>
    /// Цвет света
    /// </summary>
    [SerializeField]
    public Color32 lightColor;
    /// <summary>
    /// Окружающий свет
    /// Небо:
    /// Экватор:
    /// Земля:
    /// </summary>
    [SerializeField]
    public Color32[] environmentLighting = new Color32[]
    {
        new Color32(169, 181, 204, 255),
        new Color32(90, 111, 25, 255),
        new Color32(7, 7, 5, 255)
    };
}
