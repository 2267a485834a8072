/*
 * Base for components that show one color: Start runs the subclass Initialize once and, when
 * paintOnStart is set, pushes the serialized color through the abstract Color setter.
 */
using UnityEngine;

public abstract class Paintable : MonoBehaviour
{
    [SerializeField] protected Color32 color;
    [SerializeField] protected bool paintOnStart;

    protected bool isInitialized;

    public abstract Color32 Color { get; set; }

    protected abstract void Initialize();

    protected void Start()
    {
        if (!isInitialized)
        {
            Initialize();
            isInitialized = true;
        }

        if (paintOnStart)
            Color = color;
    }
}
