/*
 * Test screen for rewarded videos with Fetch and Show buttons. Fetch asks the SDK for an ad. The
 * Show button stays disabled until OnAdFetched sets showEnabled, and OnAdShown clears it again.
 * Every rewarded callback is logged and toasted natively. Handlers are added in OnEnable and
 * removed in OnDisable, and Escape returns to the AdinCubeExample scene.
 */
using UnityEngine;

using AdinCubeSDK;

public class RewardedScene : MonoBehaviour
{
// GUI variables
private GUIStyle buttonStyle;
private GUIStyle labelStyle;

// show button is initally disabled
private bool showEnabled;

// Use this for initialization
void Start()
{
    // Keeps the Show button disabled until a fetch succeeds.
    showEnabled = false;
}

/// <summary>
/// Runs on every GUI event. GUI.enabled affects every control drawn after it is set, so it is
/// changed only around the Show button.
/// </summary>
public void OnGUI ()
{
    // create styles
    CreateStyles();

    // draw label
    GUI.Label(new Rect(40, 40, Screen.width - 80, 80), "Rewarded video", labelStyle);

    // draw fetch button
    if (GUI.Button(new Rect(40, 180, Screen.width - 80, 120), "Fetch", buttonStyle))
    {
        AdinCube.Rewarded.Fetch();
    }

    // draw show button
    GUI.enabled = showEnabled;
    if (GUI.Button(new Rect(40, 340, Screen.width - 80, 120), "Show", buttonStyle))
    {
        AdinCube.Rewarded.Show();
    }
    // Restoring this is needed because GUI.enabled persists across GUI passes; left false, the
    // next pass would draw the Fetch button disabled too.
    GUI.enabled = true;
}

void OnEnable ()
{
    // subscribe to AdinCube events you're interested in

    AdinCubeRewardedEventManager.OnAdCompleted          += OnAdCompleted;
    AdinCubeRewardedEventManager.OnAdFetched                += OnAdFetched;
    AdinCubeRewardedEventManager.OnFetchError               += OnFetchError;
    AdinCubeRewardedEventManager.OnAdShown                  += OnAdShown;
    AdinCubeRewardedEventManager.OnError                    += OnError;
    AdinCubeRewardedEventManager.OnAdClicked                += OnAdClicked;
    AdinCubeRewardedEventManager.OnAdHidden                 += OnAdHidden;
}

void OnDisable ()
{
    // unsunscribe from AdinCube events

    AdinCubeRewardedEventManager.OnAdCompleted      -= OnAdCompleted;
    AdinCubeRewardedEventManager.OnAdFetched            -= OnAdFetched;
    AdinCubeRewardedEventManager.OnFetchError           -= OnFetchError;
    AdinCubeRewardedEventManager.OnAdShown              -= OnAdShown;
    AdinCubeRewardedEventManager.OnError                -= OnError;
    AdinCubeRewardedEventManager.OnAdClicked            -= OnAdClicked;
    AdinCubeRewardedEventManager.OnAdHidden             -= OnAdHidden;
}

public void OnAdCompleted ()
{
    // log
    AdinCube.NativeLog("OnAdCompleted");
    AdinCube.NativeToast("OnAdCompleted");
}

void OnAdFetched ()
{
    // log
    AdinCube.NativeLog("OnAdFetched");
    AdinCube.NativeToast("OnAdFetched");

    // enable show button
    showEnabled = true;
}

/// <summary>
/// A failed fetch leaves showEnabled as it was, so an ad fetched earlier and not yet shown stays
/// showable.
/// </summary>
void OnFetchError (string errorCode)
{
    // log
    AdinCube.NativeLog("OnFetchError: " + errorCode);
    AdinCube.NativeToast("OnFetchError: " + errorCode);
}

/// <summary>
/// Clearing the flag means another Fetch and OnAdFetched are needed before Show works again.
/// </summary>
void OnAdShown ()
{
    // log
    AdinCube.NativeLog("OnAdShown");
    AdinCube.NativeToast("OnAdShown");

    // disable show button
    showEnabled = false;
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
/// there on every pass.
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
