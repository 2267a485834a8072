/*
 * Applies a color to a MeshRenderer through a MaterialPropertyBlock, leaving the material
 * unchanged. The block is static and shared by every instance, so each set overwrites its color
 * and then copies it to this renderer.
 */
using UnityEngine;

public class PaintableInstanced : Paintable
{
    private MeshRenderer renderer;

    public const string COLOR_PROPERTY = "_Color";

    private static MaterialPropertyBlock propertyBlock;

    public override Color32 Color
    {
        get { return color; }
        set
        {
            // The setter can run before Start, so it initializes on demand.
            if (!isInitialized)
                Initialize();
            propertyBlock.SetColor(COLOR_PROPERTY, value);
            renderer.SetPropertyBlock(propertyBlock);
            color = value;
        }
    }

    protected override void Initialize()
    {
        if (propertyBlock == null)
            propertyBlock = new MaterialPropertyBlock();
        renderer = GetComponent<MeshRenderer>();

        isInitialized = true;
    }
}
