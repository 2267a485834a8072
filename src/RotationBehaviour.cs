/*
 * Rotates each tower element about the Y axis by an angle set by its index. Both its local
 * position and its orientation are turned, within a span of angleStep times range. The rotation
 * pattern and the start type are chosen at random per call.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RotationBehaviour", menuName = "TowerGenerationBehaviour/RotationBehaviour")]
public class RotationBehaviour : TowerGenerationBehaviour
{
    [SerializeField] IntVariable range = null;
    [SerializeField] FloatVariable angleStep = null;

    public override void GenerateRandom(List<TowerElement> elements, TowerElement prefab)
    {
        float step = angleStep.Value;
        float numberOfElements = range.Value;
        float fullAngle = step * numberOfElements;
        // Per-element progress. With range 4 and angleStep 10, fullAngle is 40 and each element
        // adds 0.25.
        float stepsOfElements = 1 / numberOfElements;

        Vector3 startPosition = prefab.transform.localPosition;

        // Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3, and 3 takes
        // the default branch.
        int rotationType = Random.Range(1, 4);
        int startType = rotationType == 0 ? 1 : Random.Range(0, 2);
        float alpha = 0f;
        for (int i = 0; i < elements.Count; i++)
        {
            var currentPart = elements[i].transform;
            float angle = 0f;
            switch (rotationType)
            {
                case 0:
                    angle = Interpolation(startType, Mathf.Repeat(alpha, 1f)) * fullAngle;
                    break;

                case 1:
                    // PingPong goes up and back: alphas 0, 0.25 … 1.0, 1.25 give angles 0, 10, 20,
                    // 30, 40, 30.
                    angle = Interpolation(startType, Mathf.PingPong(alpha, 1f)) * fullAngle;
                    break;

                case 2:
                default:
                    // Adding the whole turns of alpha keeps the angle growing: alpha 1.25 gives
                    // (0.25 + 1) × 40 = 50.
                    angle = (Interpolation(startType, Mathf.Repeat(alpha, 1f)) + Mathf.Floor(alpha)) * fullAngle;
                    break;
            }

            Quaternion rotation = Quaternion.Euler(0f, angle, 0f);
            // The rotation is applied to the element's current position, so it builds on positions
            // set by earlier steps, while the local rotation is replaced outright.
            currentPart.localPosition = rotation * currentPart.localPosition;
            currentPart.localRotation = rotation;

            alpha += stepsOfElements;
        }
    }

    float Interpolation(int startType, float percent)
    {
        return startType == 0 ?  Mathf.Lerp(0f, 1f, percent) : percent;
    }
}
