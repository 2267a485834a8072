/*
 * Template for generation steps that spread a vector across tower elements. Subclasses supply the
 * endpoints, the prefab's base vector and how the result is applied. GenerateRandom advances alpha
 * by 1/range per element, wraps it with PingPong or Repeat, optionally applies SmoothStep, and
 * then lerps between the endpoints.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class VectorBehaviour : TowerGenerationBehaviour
{
    [SerializeField] protected IntVariable range = null;
    [SerializeField] protected bool useRepeatMode = false;

    protected System.Func<float, float, float> FuncMode
    {
        get
        {
            int mode = Random.Range(0, 2);
            // Repeat is possible only when useRepeatMode is set, and then on a coin toss; the
            // property is read once per call, so every element uses the same mode.
            if (mode == 0 || !useRepeatMode) return Mathf.PingPong;
            return Mathf.Repeat;
        }
    }

    protected abstract void FillFromTo(out Vector3 from, out Vector3 to);
    protected abstract Vector3 GetOriginalVector(Transform prefab);
    protected abstract void SetNewVector(Transform currentElement, Vector3 newVector, Vector3 originalVector);

    public override void GenerateRandom(List<TowerElement> elements, TowerElement prefab)
    {
        Vector3 from, to;
        FillFromTo(out from, out to);

        // With range 4, PingPong gives 0, 0.25, 0.5, 0.75, 1, 0.75, while Repeat wraps from 0.75
        // back to 0.
        float alphaStep = 1f / range.Value;
        float alpha = 0f;
        Vector3 originalElementSize = GetOriginalVector(prefab.transform);
        var startType = Random.Range(0, 2);

        var funcMode = FuncMode;

        for (int i = 0; i < elements.Count; i++)
        {
            var currentElement = elements[i].transform;

            switch (startType)
            {
                case 0:
                default:
                    // startType 0 eases the wrapped progress with SmoothStep; startType 1 uses it
                    // linearly.
                    SetNewVector(currentElement, Vector3.Lerp(from, to, Mathf.SmoothStep(0f, 1f, funcMode(alpha, 1f))), originalElementSize);
                    break;
                case 1:
                    SetNewVector(currentElement, Vector3.Lerp(from, to, funcMode(alpha, 1f)), originalElementSize);
                    break;
            }

            alpha += alphaStep;
        }
    }
}
