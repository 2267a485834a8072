// Stand-in for Unity's Material, Shader and MaterialPropertyBlock (UnityEngine): named colour values, no shading.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        // Makes the named shader on first use; later calls return the same one.
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader))
            {
                // Unity's Shader.Find returns null for a name it does not know, but this stub
                // makes a new shader for any name.
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private Shader materialShader;
        private int queue = 2000;
        // Parallel arrays so Instantiate's clone owns its colours.
        private string[] colorNames = new string[0];
        private Color[] colorValues = new Color[0];

        public Material(Shader shader)
        {
            materialShader = shader;
        }

        public Shader shader
        {
            get { return materialShader; }
            set { materialShader = value; }
        }

        public int renderQueue
        {
            get { return queue; }
            set { queue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            int index = System.Array.IndexOf(colorNames, name);
            if (index < 0)
            {
                index = colorNames.Length;
                System.Array.Resize(ref colorNames, index + 1);
                System.Array.Resize(ref colorValues, index + 1);
                colorNames[index] = name;
            }
            else
            {
                // Copy before writing, so a clone never shares the values it changes.
                colorValues = (Color[])colorValues.Clone();
            }
            colorValues[index] = value;
        }

        public Color GetColor(string name)
        {
            int index = System.Array.IndexOf(colorNames, name);
            return index < 0 ? default(Color) : colorValues[index];
        }
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out Color value) ? value : default(Color);
        }

        internal MaterialPropertyBlock Copy()
        {
            var copy = new MaterialPropertyBlock();
            copy.CopyFrom(this);
            return copy;
        }

        internal void CopyFrom(MaterialPropertyBlock source)
        {
            colors.Clear();
            if (source != null)
            {
                foreach (var pair in source.colors)
                {
                    colors[pair.Key] = pair.Value;
                }
            }
        }
    }
}
