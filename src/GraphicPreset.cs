/*
 * Asset created from the Create menu that holds one graphics preset for GraphicManager: a Unity
 * quality level index, three shaders and a resolution factor.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GraphicPreset", menuName = "GraphicPreset")]
public class GraphicPreset : ScriptableObject
{
    [SerializeField]
    private int qualityLevel;
    [SerializeField]
    private Shader waterShader;
    [SerializeField]
    private Shader vertexColorShader;
    [SerializeField]
    private Shader vertexColorDepthShader;
    /// <summary>
    /// Fraction of the native screen size; GraphicManager multiplies both width and height by it.
    /// </summary>
    [SerializeField, Range(0, 1)]
    private float resolution;

    public int QualityLevel { get => qualityLevel; }
    public Shader WaterShader { get => waterShader; }
    public Shader VertexColorShader { get => vertexColorShader; }
    public Shader VertexColorDepthShader { get => vertexColorDepthShader; }
    public float Resolution { get => resolution; }
}
