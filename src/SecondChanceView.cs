/*
 * Second-chance offer after a lost round. Paying 50 rubies or finishing a rewarded video raises
 * EventOnContinueGame, and the no button raises EventOnNotContinueGame. Each time the view is
 * shown, each button is enabled only if its option is available.
 */
using UnityEngine;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class SecondChanceView : MonoBehaviour, IRewardedVideoAdListener
{
    [Header("Buttons")]
    [SerializeField] Button rubyButton = null;
    [SerializeField] Button videoButton = null;

    public const int secondChanceRubyPrice = 50;

    bool isVideoWatched;

    public event System.Action EventOnContinueGame;
    public event System.Action EventOnNotContinueGame;

    public bool IsReady => Singleton<RubyCounter>.Instance.Count >= secondChanceRubyPrice || Singleton<AdManager>.Instance.HasRewardedVideo;

    private void OnEnable()
    {
        rubyButton.interactable = Singleton<RubyCounter>.Instance.Count >= secondChanceRubyPrice;
        videoButton.interactable = Singleton<AdManager>.Instance.HasRewardedVideo;
    }

    public void ButtonListenerVideo()
    {
        Singleton<AdManager>.Instance.ShowVideo(this);
    }

    public void ButtonListenerRuby()
    {
        // The Count setter saves the reduced total and updates the label before the game
        // continues.
        Singleton<RubyCounter>.Instance.Count -= secondChanceRubyPrice;
        EventOnContinueGame?.Invoke();
    }

    public void NoButtonListener()
    {
        EventOnNotContinueGame?.Invoke();
    }

    void Update()
    {
        // The video callback only sets a flag, and the continue event is raised here on the next
        // frame the view is active, not inside the ad callback.
        if(isVideoWatched)
        {
            isVideoWatched = false;
            EventOnContinueGame?.Invoke();
        }
    }

    #region ad
    public void onRewardedVideoLoaded() { }
    public void onRewardedVideoFailedToLoad() { }
    public void onRewardedVideoShown() { }
    public void onRewardedVideoFinished(int amount, string name) { isVideoWatched = true; }
    public void onRewardedVideoClosed(bool finished) { }
    #endregion
}
