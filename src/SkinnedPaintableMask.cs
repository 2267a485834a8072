/*
 * Exposes a SkinnedMeshRenderer's shared mesh as the paintable mesh; assigning it swaps the
 * renderer's mesh.
 */
using UnityEngine;


public class SkinnedPaintableMask : PaintableMask
{
        [SerializeField]
        private SkinnedMeshRenderer meshRenderer;

        public override Mesh Mesh
        {
                get => meshRenderer.sharedMesh;
                set => meshRenderer.sharedMesh = value;
        }
}
