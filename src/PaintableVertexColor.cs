/*
 * Paints a whole mesh one color by writing that color to every vertex of a private copy of the
 * MeshFilter's mesh, made in Initialize, and assigning the array back.
 */
using UnityEngine;

public class PaintableVertexColor : Paintable
{
    private MeshFilter meshFilter;

    private Color32[] colors;

    public virtual Mesh Mesh
    {
        get { return meshFilter.sharedMesh; }
        set { meshFilter.sharedMesh = value; }
    }


    public override Color32 Color
    {
        // Reports the color stored on the first vertex.
        get { return colors[0]; }
        set
        {
            if (!isInitialized)
                Initialize();

            for (int i = 0; i < colors.Length; i++)
                colors[i] = value;

            Mesh.colors32 = colors;
        }
    }

    protected override void Initialize()
    {
        meshFilter = GetComponent<MeshFilter>();
        Mesh = Instantiate(Mesh);
        // The array starts zeroed and is only filled by the Color setter.
        colors = new Color32[Mesh.vertexCount];

        isInitialized = true;
    }
}
