/*
 * Runs in edit mode and holds inspector-set walls, a start index and a model asset path.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FillFields : MonoBehaviour
{
        [SerializeField]
        private SnowWall[] walls;
        [SerializeField]
        private int startFrom;

        [SerializeField]
        private string fbxPath = "Assets/Models/Snow/Line1.fbx";

        private void OnValidate()
        {

        }
}
