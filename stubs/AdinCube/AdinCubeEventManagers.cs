// Stand-in for the AdinCube ad SDK's event managers: static events the game subscribes to, raised by AdinCube.
using System;

public static class AdinCubeUserConsentEventManager
{
    public static event Action OnAccepted;
    public static event Action OnDeclined;
    public static event Action<string> OnError;

    internal static void RaiseOnAccepted() => OnAccepted?.Invoke();
    internal static void RaiseOnDeclined() => OnDeclined?.Invoke();
    internal static void RaiseOnError(string error) => OnError?.Invoke(error);

    internal static void Clear()
    {
        OnAccepted = null;
        OnDeclined = null;
        OnError = null;
    }
}

public static class AdinCubeInterstitialEventManager
{
    public static event Action OnAdCached;
    public static event Action OnAdShown;
    public static event Action<string> OnError;
    public static event Action OnAdClicked;
    public static event Action OnAdHidden;

    internal static void RaiseOnAdCached() => OnAdCached?.Invoke();
    internal static void RaiseOnAdShown() => OnAdShown?.Invoke();
    internal static void RaiseOnError(string error) => OnError?.Invoke(error);
    /// <summary>
    /// Nothing in AdinCube calls this, so no click ever arrives in this stub, unlike a real ad SDK,
    /// where tapping a shown ad raises it.
    /// </summary>
    internal static void RaiseOnAdClicked() => OnAdClicked?.Invoke();
    internal static void RaiseOnAdHidden() => OnAdHidden?.Invoke();

    internal static void Clear()
    {
        OnAdCached = null;
        OnAdShown = null;
        OnError = null;
        OnAdClicked = null;
        OnAdHidden = null;
    }
}

public static class AdinCubeBannerEventManager
{
    public static event Action OnAdLoaded;
    public static event Action OnAdShown;
    public static event Action<string> OnError;
    public static event Action OnAdClicked;

    internal static void RaiseOnAdLoaded() => OnAdLoaded?.Invoke();
    internal static void RaiseOnAdShown() => OnAdShown?.Invoke();
    internal static void RaiseOnError(string error) => OnError?.Invoke(error);
    internal static void RaiseOnAdClicked() => OnAdClicked?.Invoke();

    internal static void Clear()
    {
        OnAdLoaded = null;
        OnAdShown = null;
        OnError = null;
        OnAdClicked = null;
    }
}

public static class AdinCubeRewardedEventManager
{
    public static event Action OnAdCompleted;
    public static event Action OnAdFetched;
    public static event Action<string> OnFetchError;
    public static event Action OnAdShown;
    public static event Action<string> OnError;
    public static event Action OnAdClicked;
    public static event Action OnAdHidden;

    internal static void RaiseOnAdCompleted() => OnAdCompleted?.Invoke();
    internal static void RaiseOnAdFetched() => OnAdFetched?.Invoke();
    internal static void RaiseOnFetchError(string error) => OnFetchError?.Invoke(error);
    internal static void RaiseOnAdShown() => OnAdShown?.Invoke();
    internal static void RaiseOnError(string error) => OnError?.Invoke(error);
    internal static void RaiseOnAdClicked() => OnAdClicked?.Invoke();
    internal static void RaiseOnAdHidden() => OnAdHidden?.Invoke();

    internal static void Clear()
    {
        OnAdCompleted = null;
        OnAdFetched = null;
        OnFetchError = null;
        OnAdShown = null;
        OnError = null;
        OnAdClicked = null;
        OnAdHidden = null;
    }
}
