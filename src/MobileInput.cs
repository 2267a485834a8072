/*
 * IInput implementation whose events are raised only through its public Trigger methods. Each
 * Trigger method raises the event of the same name. The null-conditional invoke makes a call with
 * no subscribers do nothing.
 */
using UnityEngine;

public class MobileInput : IInput
{
    /// <summary>
    /// These override events declared by IInput, so subscribers of the base type receive what the
    /// Trigger methods raise.
    /// </summary>
    public override event System.Action EventOnPlayerEndShooting;
    public override event System.Action EventOnPlayerStartShooting;
    public override event System.Action EventOnMenu;
    public override event System.Action EventOnRestartGame;
    public override event System.Action EventOnContinueGame;
    public override event System.Action EventOnSuperShot;
    public override event System.Action EventOnOpenSettings;

    public void TriggerEventOnOpenSettings()
    {
        EventOnOpenSettings?.Invoke();
    }

    public void TriggerEventOnPlayerStartShooting()
    {
        EventOnPlayerStartShooting?.Invoke();
    }

    public void TriggerEventOnPlayerEndShooting()
    {
        EventOnPlayerEndShooting?.Invoke();
    }

    public void TriggerEventOnMenu()
    {
        EventOnMenu?.Invoke();
    }

    public void TriggerEventOnRestartGame()
    {
        EventOnRestartGame?.Invoke();
    }

    public void TriggerEventOnContinueGame()
    {
        EventOnContinueGame?.Invoke();
    }

    public void TriggerEventOnSuperShot()
    {
        EventOnSuperShot?.Invoke();
    }
}
