/*
 * ScriptableObject asset from the Variables menu that holds one float, shared by every object
 * referencing it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FloatVariable", menuName = "Variables/FloatVariable")]
public class FloatVariable : ScriptableObject
{
    [SerializeField] private float value;

    public float Value { get => value; set => this.value = value; }
}
