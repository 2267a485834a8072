/*
 * Sets one colour on every vertex of a mesh, reusing a buffer sized to the vertex count taken in
 * the constructor; each assignment fills the buffer and writes it to colors32.
 */
using UnityEngine;

/// <summary>
/// Красит все вершины меша одним цветом
/// </summary>
public class MeshPainter
{
    private Color32[] colors;

    public MeshPainter(Mesh mesh)
    {
        Mesh = mesh;
        colors = new Color32[mesh.vertexCount];
    }

    public Mesh Mesh { get; private set; }

    public Color32 Color
    {
        set
        {
            for (int i = 0; i < colors.Length; i++)
                colors[i] = value;

            Mesh.colors32 = colors;
        }
    }
}
