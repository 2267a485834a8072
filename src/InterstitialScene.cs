/*
 * Test screen for interstitials: its Show button asks the SDK to display the interstitial that
 * AdinCubeExample initialised. Each interstitial callback is logged and toasted natively. Handlers
 * are added in OnEnable and removed in OnDisable, so reloading the scene does not stack them on
 * the static SDK events. Escape returns to the AdinCubeExample scene.
 */
using UnityEngine;

using AdinCubeSDK;

public class InterstitialScene : MonoBehaviour
{
// GUI variables
private GUIStyle buttonStyle;
private GUIStyle labelStyle;

// Use this for initialization
void Start()
{

}

/// <summary>
/// Runs on every GUI event and rebuilds the styles each time. Pressing Show returns nothing here;
/// the outcome arrives only through the callbacks below, such as OnAdShown or OnError.
/// </summary>
public void OnGUI ()
{
    // create styles
    CreateStyles();

    // draw label
    GUI.Label(new Rect(40, 40, Screen.width - 80, 80), "Interstitial", labelStyle);

    // draw show button
    if (GUI.Button(new Rect(40, 180, Screen.width - 80, 120), "Show", buttonStyle))
    {
        AdinCube.Interstitial.Show();
    }
}

void OnEnable ()
{
    // subscribe to AdinCube events you're interested in

    AdinCubeInterstitialEventManager.OnAdCached             += OnAdCached;
    AdinCubeInterstitialEventManager.OnAdShown              += OnAdShown;
    AdinCubeInterstitialEventManager.OnError                += OnError;
    AdinCubeInterstitialEventManager.OnAdClicked            += OnAdClicked;
    AdinCubeInterstitialEventManager.OnAdHidden             += OnAdHidden;
}

/// <summary>
/// Must mirror OnEnable handler for handler; a handler left on a static event would keep this
/// component referenced after the scene unloads and would keep being called.
/// </summary>
void OnDisable ()
{
    // unsunscribe from AdinCube events

    AdinCubeInterstitialEventManager.OnAdCached             -= OnAdCached;
    AdinCubeInterstitialEventManager.OnAdShown              -= OnAdShown;
    AdinCubeInterstitialEventManager.OnError                -= OnError;
    AdinCubeInterstitialEventManager.OnAdClicked            -= OnAdClicked;
    AdinCubeInterstitialEventManager.OnAdHidden             -= OnAdHidden;
}

void OnAdCached ()
{
    // log
    AdinCube.NativeLog("OnAdCached");
    AdinCube.NativeToast("OnAdCached");
}

void OnAdShown ()
{
    // log
    AdinCube.NativeLog("OnAdShown");
    AdinCube.NativeToast("OnAdShown");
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

void OnAdHidden ()
{
    // log
    AdinCube.NativeLog("OnAdHidden");
    AdinCube.NativeToast("OnAdHidden");
}

void Update ()
{
    // back
    if (Input.GetKeyDown(KeyCode.Escape))
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("AdinCubeExample");
    }
}

/// <summary>
/// Creates fresh GUIStyles from GUI.skin, which is only valid inside OnGUI, so this is called from
/// OnGUI on every pass.
/// </summary>
public void CreateStyles ()
{
    // create styles
    buttonStyle                 = new GUIStyle(GUI.skin.button);
    buttonStyle.fontSize        = 50;

    labelStyle                  = new GUIStyle(GUI.skin.label);
    labelStyle.fontSize         = 50;
    labelStyle.normal.textColor = Color.black;
}
}
