/*
 * Exposes a MeshFilter's shared mesh as the paintable mesh; setting the property replaces the
 * filter's mesh.
 */
using UnityEngine;


public class FilterPaintableMask : PaintableMask
{
        [SerializeField]
        public MeshFilter meshFilter;

        public override Mesh Mesh
        {
                get => meshFilter.sharedMesh;
                set => meshFilter.sharedMesh = value;
        }
}
