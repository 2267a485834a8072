/*
 * ScriptableObject asset from the Variables menu that holds one Vector3, shared by every object
 * referencing it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Vector3Variable", menuName = "Variables/Vector3Variable")]
public class Vector3Variable : ScriptableObject
{
    [SerializeField] private Vector3 value;

    public Vector3 Value { get => value; set => this.value = value; }
}
