/*
 * Shows a TimeSpan as separate hour, minute and second texts; SetTimer is protected, so only
 * derived classes can update it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : Singleton<Timer>
{
    #region Variables
    [Header("Text references")]
    [SerializeField] private Text hours = null;
    [SerializeField] private Text minutes = null;
    [SerializeField] private Text seconds = null;
    #endregion

    #region Methods
    /// <summary>
    /// TimeSpan.Hours is the 0–23 component, so a 25-hour span shows 1 hour and whole days never
    /// appear.
    /// </summary>
    protected void SetTimer(System.TimeSpan time)
    {
        hours.text = time.Hours.CachedTimerString();
        minutes.text = time.Minutes.CachedTimerString();
        seconds.text = time.Seconds.CachedTimerString();
    }
    #endregion
}
