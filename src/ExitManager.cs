/*
 * Quits the app on a second escape press within interval seconds. The first press shows this
 * object as a prompt, and Update hides it again once the interval has passed.
 */
using UnityEngine;

public class ExitManager : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] float interval = 2f;

    /// <summary>
    /// Negative infinity makes the first press never count as the second one.
    /// </summary>
    float lastExitTime = float.NegativeInfinity;

    void Awake()
    {
        Singleton<InputManager>.Instance.EventOnEscapeButton += OnEscapeButton;

        gameObject.SetActive(false);
    }

    void OnEscapeButton()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        // With interval 2, presses at 10.0 s and 11.5 s differ by 1.5, so the second press quits.
        if (Time.time - lastExitTime < interval)
        {
            Application.Quit();
        }
        lastExitTime = Time.time;
    }

    void Update()
    {
        if (gameObject.activeInHierarchy && Time.time - lastExitTime > interval)
        {
            gameObject.SetActive(false);
        }
    }
}
