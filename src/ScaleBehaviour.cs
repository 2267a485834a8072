/*
 * Generation step that scales elements between the from and to values and combines the result with
 * the prefab's own local scale through Multiply.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ScaleBehaviour", menuName = "TowerGenerationBehaviour/Scale")]
public class ScaleBehaviour : VectorBehaviour
{
    [SerializeField] protected Vector3Variable from = null;
    [SerializeField] protected Vector3Variable to = null;

    protected override void FillFromTo(out Vector3 from, out Vector3 to)
    {
        from = this.from.Value;
        to = this.to.Value;
    }

    protected override Vector3 GetOriginalVector(Transform prefab)
    {
        return prefab.localScale;
    }

    protected override void SetNewVector(Transform currentElement, Vector3 newVector, Vector3 originalVector)
    {
        // The scale comes from newVector and the prefab's original scale, not from the element's
        // current scale.
        currentElement.localScale = newVector.Multiply(originalVector);
    }
}
