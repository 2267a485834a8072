using UnityEngine;

/// <summary>
/// Wall whose mesh comes from the attached PaintableVertexColor; setting Color forwards the colour
/// there.
/// </summary>
[RequireComponent(typeof(PaintableVertexColor))]
public class StandardWall : Wall
{
        [SerializeField]
        private PaintableVertexColor paint;
        public override Mesh Mesh { get => paint.Mesh; }

        public override Color Color { set => paint.Color = value; }
}
