using UnityEngine;

using AdinCubeSDK;

/// <summary>
/// Menu scene for the ad demos. Each button loads a scene by name, so these names must match scenes
/// that are in the build.
/// </summary>
public class AdinCubeExample : MonoBehaviour
{

private GUIStyle buttonStyle;
private GUIStyle labelStyle;

// Use this for initialization
void Start()
{
    // don't use full screen
    Screen.fullScreen = false;
		
    // set the app key for android
    AdinCube.SetAndroidAppKey("TEST_ANDROID_APP_KEY");

    // set the app key for iOS
    AdinCube.SetIOSAppKey("TEST_IOS_APP_KEY");

    // ask the user for consent
    AdinCube.UserConsent.Ask();

    // init interstitials
    AdinCube.Interstitial.Init();
}

/// <summary>
/// Unity runs OnEnable before Start, so these handlers are attached before Start asks for consent.
/// </summary>
void OnEnable ()
{
    // subscribe to AdinCube events you're interested in

    AdinCubeUserConsentEventManager.OnAccepted         += OnAccepted;
    AdinCubeUserConsentEventManager.OnDeclined         += OnDeclined;
    AdinCubeUserConsentEventManager.OnError            += OnError;
}

/// <summary>
/// Detaches the same handlers that OnEnable attached, so the consent events stop reaching this
/// object once it is disabled or destroyed.
/// </summary>
void OnDisable ()
{
    // unsunscribe from AdinCube events

    AdinCubeUserConsentEventManager.OnAccepted         -= OnAccepted;
    AdinCubeUserConsentEventManager.OnDeclined         -= OnDeclined;
    AdinCubeUserConsentEventManager.OnError            -= OnError;
}

void OnAccepted ()
{
    // log
    AdinCube.NativeLog("OnAccepted");
    AdinCube.NativeToast("OnAccepted");
}

void OnDeclined ()
{
    // log
    AdinCube.NativeLog("OnDeclined");
    AdinCube.NativeToast("OnDeclined");
}

void OnError (string errorCode)
{
    // log
    AdinCube.NativeLog("OnError: " + errorCode);
    AdinCube.NativeToast("OnError: " + errorCode);
}

/// <summary>
/// OnGUI can run several times per frame, once per GUI event, and the styles are rebuilt on every
/// call.
/// </summary>
public void OnGUI ()
{
    // create styles
    CreateStyles();

    // draw label
    GUI.Label(new Rect(40, 40, Screen.width - 80, 80), "Select your ad type", labelStyle);

    // draw interstitial button
    if (GUI.Button(new Rect(40, 180, Screen.width - 80, 120), "Interstitial", buttonStyle))
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("InterstitialScene");
    }

    // draw banner button
    if (GUI.Button(new Rect(40, 340, Screen.width - 80, 120), "Banner", buttonStyle))
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("BannerScene");
    }
		
    // draw rewarded video button
    if (GUI.Button(new Rect(40, 500, Screen.width - 80, 120), "Rewarded video", buttonStyle))
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("RewardedScene");
    }
}

/// <summary>
/// GUI.skin can only be used from inside OnGUI, which is why the styles are built from there.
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
