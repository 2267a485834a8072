/*
 * ScriptableObject asset from the Variables menu that holds one int, shared by every object
 * referencing it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IntVariable", menuName = "Variables/IntVariable")]
public class IntVariable : ScriptableObject
{
    [SerializeField] private int value;

    public int Value { get => value; set => this.value = value; }
}
