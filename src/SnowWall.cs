/*
 * Wall that reports clearMesh as its mesh, while colour assignments paint index 0 of the attached
 * filter-based mask.
 */
using UnityEngine;

[RequireComponent(typeof(FilterPaintableMask))]
public class SnowWall : Wall
{
        [SerializeField]
        public FilterPaintableMask paint;
        [SerializeField]
        public Mesh clearMesh;

        public override Mesh Mesh => clearMesh;

        public override Color Color { set => paint.Paint(value, 0); }
}
