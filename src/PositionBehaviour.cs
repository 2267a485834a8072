/*
 * Generation step that spreads elements along a line from halfExtends to its negative. The
 * original vector is zero, so the value VectorBehaviour computes becomes each element's local
 * position directly. For example, halfExtends (1,0,0) spans (1,0,0) to (-1,0,0).
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PositionBehaviour", menuName = "TowerGenerationBehaviour/PositionGenerator")]
public class PositionBehaviour : VectorBehaviour
{
    [SerializeField] Vector3Variable halfExtends;

    protected override void FillFromTo(out Vector3 from, out Vector3 to)
    {
        var value = halfExtends.Value;
        from = value;
        to = -value;
    }

    protected override Vector3 GetOriginalVector(Transform prefab)
    {
        return Vector3.zero;
    }

    protected override void SetNewVector(Transform currentElement, Vector3 newVector, Vector3 originalVector)
    {
        currentElement.localPosition = newVector;
    }

}
