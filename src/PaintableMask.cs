/*
 * Recolors groups of vertices on a skinned mesh. On first Paint it copies the shared mesh, assigns
 * the copy to the renderer, and records, for each mask color, the vertices whose original vertex
 * color equals it. Paint then overwrites one group and writes the array back. Groups are fixed
 * from the original colors, so a group can be repainted any number of times.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaintableMask : MonoBehaviour
{
    [SerializeField] private Color32[] mask;
    [SerializeField] private SkinnedMeshRenderer meshRenderer;
    private List<int>[] indexes;

    private Mesh mesh;

    private Color32[] colors;
    private bool isInitialized;

    public virtual Mesh Mesh
    {
        get { return meshRenderer.sharedMesh; }
        set { meshRenderer.sharedMesh = value; }
    }

    public void Paint(Color32 color, int mask)
    {
        if (!isInitialized)
            Initialize();

        // The mask argument indexes the mask array, so a value outside its range throws.
        foreach (var index in indexes[mask])
            colors[index] = color;

        mesh.colors32 = colors;
    }

    protected void Initialize()
    {
        indexes = new List<int>[mask.Length];

        for (int i = 0; i < mask.Length; i++)
        {
            indexes[i] = new List<int>();
        }

        // Painting the copy leaves other objects that share the original mesh untouched.
        mesh = Instantiate(Mesh);
        Mesh = mesh;
        colors = mesh.colors32;

        for (int i = 0; i < colors.Length; i++)
        {
            for (int j = 0; j < mask.Length; j++)
            {
                if (colors[i].Equals(mask[j]))
                    indexes[j].Add(i);
            }
        }

        isInitialized = true;
    }
}
