/*
 * Opens the store page from a button, passing a fixed market URI to Application.OpenURL.
 */
using UnityEngine;


public class RateApp : MonoBehaviour {

    public const string AppMarketLink = "market://details?id=com.VeltaNix.StackBalls";

    public void ButtonListenerRateApp()
    {
        Application.OpenURL(AppMarketLink);
    }

}
