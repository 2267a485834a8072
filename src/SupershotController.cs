/*
 * Shows this object once the player gains a supershot, and hides it when the supershot is fired or
 * the game restarts or continues.
 */
using UnityEngine;

public class SupershotController : MonoBehaviour
{
    [SerializeField] private PlayerShooting playerShooting;

    private void Awake()
    {
        playerShooting.EventOnGotSupershot += Enable;
        playerShooting.EventOnSupershot += Disable;
        InputManager.Instance.EventOnRestartGame += Disable;
        InputManager.Instance.EventOnContinueGame += Disable;

        // Starts hidden until the first supershot is gained.
        Disable();
    }


    private void Disable()
    {
        gameObject.SetActive(false);
    }

    private void Enable()
    {
        gameObject.SetActive(true);
    }
}
