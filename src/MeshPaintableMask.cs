/*
 * Exposes a serialized Mesh asset directly as the paintable mesh, readable and replaceable.
 */
using UnityEngine;


public class MeshPaintableMask : PaintableMask
{
        [SerializeField]
        private Mesh sourceMesh;

        public override Mesh Mesh
        {
                get => sourceMesh;
                set => sourceMesh = value;
        }
}
