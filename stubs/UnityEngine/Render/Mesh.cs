// Stand-in for Unity's Mesh, MeshFilter and renderers (UnityEngine): they keep what is set; nothing is drawn.
using UnityEngine;

namespace UnityEngine
{
    public class Mesh : Object
    {
        // Data stays in array fields so Instantiate's clone gets arrays of its own.
        private Vector3[] meshVertices = new Vector3[0];
        private Color32[] meshColors = new Color32[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set
            {
                meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                if (meshColors.Length != meshVertices.Length)
                {
                    System.Array.Resize(ref meshColors, meshVertices.Length);
                }
            }
        }

        public int vertexCount
        {
            get { return meshVertices.Length; }
        }

        public Color32[] colors32
        {
            get { return (Color32[])meshColors.Clone(); }
            set
            {
                if (value == null || value.Length != meshVertices.Length)
                {
                    Debug.LogError("Mesh.colors32 needs as many entries as the mesh has vertices.");
                    return;
                }
                meshColors = (Color32[])value.Clone();
            }
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh filterMesh;

        public Mesh sharedMesh
        {
            get { return filterMesh; }
            set { filterMesh = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material rendererMaterial;
        [SerializeField] private bool rendererEnabled = true;
        private MaterialPropertyBlock properties;

        public bool enabled
        {
            get { return rendererEnabled; }
            set { rendererEnabled = value; }
        }

        public Material sharedMaterial
        {
            get { return rendererMaterial; }
            set { rendererMaterial = value; }
        }

        // The block's values are copied, so one block can be reused for many renderers.
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            this.properties = properties == null ? null : properties.Copy();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Mesh skinnedMesh;

        public Mesh sharedMesh
        {
            get { return skinnedMesh; }
            set { skinnedMesh = value; }
        }
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// The body is empty, while Unity's TrailRenderer.Clear removes every point of the trail.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        [SerializeField] private Mesh particleMesh;

        public Mesh mesh
        {
            get { return particleMesh; }
            set { particleMesh = value; }
        }
    }
}
