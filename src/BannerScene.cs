/*
 * Shows a standard banner at the top centre when the scene starts, then draws a title, a status
 * line and a Back button with immediate-mode GUI. Banner SDK callbacks rewrite the status text,
 * and once the banner is shown its height is stored so the Back button moves up by that amount.
 * Both the Back button and the Escape key load the AdinCubeExample scene. Disabling the component
 * hides the banner and removes exactly the handlers OnEnable added.
 */
using UnityEngine;

using AdinCubeSDK;

public class BannerScene : MonoBehaviour
{
// GUI variables
private GUIStyle labelStyle;
private GUIStyle smallLabelStyle;

/// <summary>
/// The status line under the title; OnAdLoaded and OnAdShown replace this text as the banner
/// progresses.
/// </summary>
private string text = "Currently loading banner...";
/// <summary>
/// Stays 0 until OnAdShown reads the real height, so the Back button starts at its lowest position.
/// </summary>
private int bannerHeight;

// Use this for initialization
void Start()
{
    // show banner at top center
    AdinCube.Banner.Show(AdinCube.Banner.Size.Standard, AdinCube.Banner.Position.TopCenter);
}

/// <summary>
/// Runs on every GUI event, so the styles are rebuilt each pass. The Back button's top is
/// Screen.height - 80 - bannerHeight: on a 1920-pixel screen with a 150-pixel banner, that is 1920
/// - 80 - 150 = 1690.
/// </summary>
public void OnGUI ()
{
    // create styles
    CreateStyles();

    // draw label
    GUI.Label(new Rect(40, 40, Screen.width - 80, 80), "Banner", labelStyle);

    // draw label small
    GUI.Label(new Rect(40, 180, Screen.width - 80, 80), text, smallLabelStyle);

    // draw button back
    if (GUI.Button(new Rect(40, Screen.height - 80 - bannerHeight, Screen.width - 80, 120), "Back", labelStyle))
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("AdinCubeExample");
    }
}

void Update ()
{
    // back
    if (Input.GetKeyDown(KeyCode.Escape))
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("AdinCubeExample");
    }
}

void OnEnable ()
{
    // subscribe to AdinCube events you're interested in

    AdinCubeBannerEventManager.OnAdLoaded                   += OnAdLoaded;
    AdinCubeBannerEventManager.OnAdShown                    += OnAdShown;
    AdinCubeBannerEventManager.OnError                      += OnError;
    AdinCubeBannerEventManager.OnAdClicked                  += OnAdClicked;
}

void OnDisable ()
{
    // always hide the banner when the scene is disabled
    AdinCube.Banner.Hide();

    // unsunscribe from AdinCube events

    AdinCubeBannerEventManager.OnAdLoaded                   -= OnAdLoaded;
    AdinCubeBannerEventManager.OnAdShown                    -= OnAdShown;
    AdinCubeBannerEventManager.OnError                      -= OnError;
    AdinCubeBannerEventManager.OnAdClicked                  -= OnAdClicked;
}

void OnAdLoaded ()
{
    // log
    text = "Banner Loaded.";
    AdinCube.NativeLog("OnAdLoaded");
    AdinCube.NativeToast("OnAdLoaded");
}

/// <summary>
/// The height is read only here, after the SDK reports the banner as displayed, and OnGUI uses the
/// stored value from then on.
/// </summary>
void OnAdShown ()
{
    // log
    text = "Banner displayed.";
    AdinCube.NativeLog("OnAdShown");
    AdinCube.NativeToast("OnAdShown");

    // get banner height
    bannerHeight = AdinCube.Banner.GetHeight();
}

void OnError (string errorCode)
{
    // log
    AdinCube.NativeLog("OnError: " + errorCode);
    AdinCube.NativeToast("OnError: " + errorCode);
}

void OnAdClicked ()
{
    // log
    AdinCube.NativeLog("OnAdClicked");
    AdinCube.NativeToast("OnAdClicked");
}

/// <summary>
/// Builds new styles from GUI.skin, which is only usable inside OnGUI, so this must be called from
/// there; labelStyle is also reused for the Back button.
/// </summary>
public void CreateStyles ()
{
    // create styles
    labelStyle                  = new GUIStyle(GUI.skin.label);
    labelStyle.fontSize         = 50;
    labelStyle.normal.textColor = Color.black;

    smallLabelStyle                  = new GUIStyle(GUI.skin.label);
    smallLabelStyle.fontSize         = 40;
    smallLabelStyle.normal.textColor = Color.black;
}
}
