/*
 * Pressing M starts the carrier on a trip through the current positions of the three scene
 * transforms.
 */
using UnityEngine;

public class CarrierTest : MonoBehaviour
{
    [SerializeField]
    private Transform from;
    [SerializeField]
    private Transform through;
    [SerializeField]
    private Transform to;

    [SerializeField]
    private Carrier carrier;

    private void Update()
    {
        // GetKeyUp is true only in the frame the key is released.
        if(Input.GetKeyUp(KeyCode.M))
        {
            Debug.Log("Start movment");
            carrier.Carry(from.position, through.position, to.position);
        }
    }
}
