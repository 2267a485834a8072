/*
 * Main menu panel. It hides when shooting starts and reappears on the menu event. Each time it is
 * enabled, it shows the disable-ads button only while ads are still enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : Singleton<MenuController>
{
    [SerializeField] Button disableAdsButton = null;
    
    protected override void Awake()
    {
        base.Awake();

        Singleton<InputManager>.Instance.EventOnStartShooting += OnStartShoting;
        Singleton<InputManager>.Instance.EventOnMenu += OnMenu;
    }

    void OnStartShoting()
    {
        if (gameObject.activeSelf) gameObject.SetActive(false);
    }
    
    void OnMenu()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs on every activation, so the button reflects the ad setting at the moment the menu
    /// opens.
    /// </summary>
    private void OnEnable()
    {
        disableAdsButton.gameObject.SetActive(!Singleton<AdManager>.Instance.IsAdsDisabled);
    }
}
