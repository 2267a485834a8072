/*
 * Keeps a rewarded video ready through AdinCube's static Rewarded API and its static event
 * manager. Awake subscribes five private handlers, and OnDestroy removes the same five. ShowVideo
 * records the caller's listener and clears the finished flag before asking the SDK to show. Each
 * handler forwards to that listener through ?., so a null listener is skipped, and OnAdHidden
 * drops the listener before fetching again. FetchRewardedVideo asks for a video only when IsReady
 * reports none.
 */
using AdinCubeSDK;
using AppodealAds.Unity.Common;
using UnityEngine;

/// <summary>
/// Rewarded video through AdinCube. A video is fetched at start, after each show and when the
/// internet comes; the SDK's events are passed on to the listener of the current show.
/// </summary>
public class AdManager : Singleton<AdManager>
{
    /// <summary>
    /// Slot in PlayerPrefs of the disabled ads flag
    /// </summary>
    public const string adsDisabled = "adsDisabled";

    /// <summary>
    /// Receiver of the current show; it is null after ShowRewardedVideo (which passes null) and
    /// after OnAdHidden, and then every handler skips its call.
    /// </summary>
    private IRewardedVideoAdListener listener;
    /// <summary>
    /// Set only by OnAdCompleted and cleared at each ShowVideo, so onRewardedVideoClosed learns
    /// whether the video ran to the end.
    /// </summary>
    private bool isVideoFinished;

    public bool IsAdsDisabled
    {
        // A missing key reads as 0, so ads count as enabled until the slot holds exactly 1.
        get { return PlayerPrefs.GetInt(adsDisabled, 0) == 1; }
    }

    public bool HasRewardedVideo
    {
        get { return AdinCube.Rewarded.IsReady(); }
    }

    protected override void Awake()
    {
        base.Awake();

        Singleton<InternetManager>.Instance.EventOnInternetEnabled += FetchRewardedVideo;

        AdinCubeRewardedEventManager.OnAdFetched += OnAdFetched;
        AdinCubeRewardedEventManager.OnFetchError += OnFetchError;
        AdinCubeRewardedEventManager.OnAdShown += OnAdShown;
        AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
        AdinCubeRewardedEventManager.OnAdHidden += OnAdHidden;
    }

    private void Start()
    {
        FetchRewardedVideo();
    }

    private void OnDestroy()
    {
        AdinCubeRewardedEventManager.OnAdFetched -= OnAdFetched;
        AdinCubeRewardedEventManager.OnFetchError -= OnFetchError;
        AdinCubeRewardedEventManager.OnAdShown -= OnAdShown;
        AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
        AdinCubeRewardedEventManager.OnAdHidden -= OnAdHidden;
    }

    private void FetchRewardedVideo()
    {
        if (!HasRewardedVideo)
            AdinCube.Rewarded.Fetch();
    }

    public void ShowRewardedVideo()
    {
        ShowVideo(null);
    }

    public void ShowVideo(IRewardedVideoAdListener listener)
    {
        this.listener = listener;
        isVideoFinished = false;
        AdinCube.Rewarded.Show();
    }

    #region AdinCube events

    private void OnAdFetched()
    {
        // A fetch made while no show is running, such as the one from Start, reaches no listener.
        listener?.onRewardedVideoLoaded();
    }

    private void OnFetchError(string error)
    {
        listener?.onRewardedVideoFailedToLoad();
    }

    private void OnAdShown()
    {
        listener?.onRewardedVideoShown();
    }

    private void OnAdCompleted()
    {
        isVideoFinished = true;
        // The amount 1 and the type "video" are fixed here, not read from the SDK.
        listener?.onRewardedVideoFinished(1, "video");
    }

    private void OnAdHidden()
    {
        listener?.onRewardedVideoClosed(isVideoFinished);
        // The listener is dropped before the next fetch, so that fetch's result is not sent to the
        // listener that just closed.
        listener = null;
        FetchRewardedVideo();
    }

    #endregion
}
