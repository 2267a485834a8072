/*
 * Shows a row of quality toggles while settings are open and hides them otherwise. Choosing a
 * level turns off the previous toggle, turns on the new one and raises EventOnQualityChanged.
 */
using System;
using UnityEngine;

public class QualitySettingsMenuController : Singleton<QualitySettingsMenuController>
{
    [Header("Toggles")]
    [SerializeField] private ToggleButton[] toggles;

    /// <summary>
    /// -1 means no toggle is on yet, so the first assignment has nothing to switch off.
    /// </summary>
    private int activeToggle = -1;
    public event Action<int> EventOnQualityChanged;

    private int ActiveToggle
    {
        set
        {
            if (activeToggle != value)
            {
                if (activeToggle != -1)
                {
                    toggles[activeToggle].IsOn = false;
                }
                toggles[value].IsOn = true;
                activeToggle = value;
            }
        }
    }

    void Start()
    {
        InputManager.Instance.EventOnOpenSettings += Enable;
        InputManager.Instance.EventOnCloseSettings += Disable;

        // Shows the quality already in use before the menu hides.
        ActiveToggle = GraphicManager.Instance.CurrentQuality;

        Disable();
    }

    private void Enable()
    {
        gameObject.SetActive(true);
    }

    private void Disable()
    {
        gameObject.SetActive(false);
    }

    public void HandleButton(int level)
    {
        ActiveToggle = level;
        // Raised even when the same level is chosen again, though the toggles stay unchanged.
        EventOnQualityChanged?.Invoke(level);
    }
}
