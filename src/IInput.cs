/*
 * Declares the events an input source raises as an abstract MonoBehaviour, so one can be assigned
 * in the Inspector; InputManager subscribes to all seven.
 */
using System;
using UnityEngine;

/// <summary>
/// Источник ввода игрока
/// </summary>
public abstract class IInput : MonoBehaviour
{
    public abstract event Action EventOnPlayerEndShooting;
    public abstract event Action EventOnPlayerStartShooting;
    public abstract event Action EventOnMenu;
    public abstract event Action EventOnRestartGame;
    public abstract event Action EventOnContinueGame;
    public abstract event Action EventOnSuperShot;
    public abstract event Action EventOnOpenSettings;
}
