/*
 * Turns rewarded-video SDK callbacks into game events for a chosen reward type. Show records the
 * type, clears the flags and asks AdManager to play a video. Completion marks the video as watched
 * and raises the trigger, while hiding only raises the trigger. Update acts on the first trigger
 * it sees after Show, raising the watched or skipped event for that type once. Fetch notifications
 * are forwarded at once during gameplay; otherwise they are held until the game state is GAMEPLAY.
 */
using UnityEngine;
using System;

public class RewardedVideoShower : Singleton<RewardedVideoShower>
{
        /// <summary>
        /// Reading the property consumes the flag: a read that returns true resets it to false, so
        /// each raised trigger is acted on at most once.
        /// </summary>
        private bool SolveVideoTrigger
        {
                get
                {
                        if(solveVideoResult == true)
                        {
                                solveVideoResult = false;
                                return true;
                        }
                        else
                                return false;
                }
                set
                {
                        solveVideoResult = value;
                }
        }

        public bool HasVideo { get { return Singleton<AdManager>.Instance.HasRewardedVideo; } }

        public event Action EventOnVideoLoaded;

        public event Action EventOnSecondChanceVideoWatched;

        public event Action EventOnExtraSupershotVideoWathced;
        public event Action EventOnExtraSupershotVideoSkipped;

        private RewardType rewardType;
        private bool wasVideoWatched;
        private bool solveVideoResult;
        /// <summary>
        /// Starts true so Update ignores SDK callbacks that arrive before the first Show.
        /// </summary>
        private bool wasDecisionTaken = true;
        private bool videoLoadedDelayed;

        private void Start()
        {
                AdinCubeRewardedEventManager.OnAdFetched += OnRewardedVideoLoaded;
                // Completion sets both flags, while hiding sets only the trigger. A video closed
                // before completion is therefore reported as skipped. The result depends on which
                // callback Update sees first.
                AdinCubeRewardedEventManager.OnAdCompleted += () => { Debug.Log("Event on ad completed"); wasVideoWatched = true; SolveVideoTrigger = true; };
                AdinCubeRewardedEventManager.OnAdHidden += () => { Debug.Log("Event on ad shown"); SolveVideoTrigger = true; };
        }

        public void Show(RewardType rewardType)
        {
                SolveVideoTrigger = wasVideoWatched = wasDecisionTaken = false;

                this.rewardType = rewardType;

                Singleton<AdManager>.Instance.ShowRewardedVideo();
        }

        private void Update()
        {
                // The && short-circuits, so the trigger is read, and consumed, only while a
                // decision is pending. A later trigger stays set until the next Show clears it.
                if (wasDecisionTaken == false && SolveVideoTrigger == true)
                {
                        wasDecisionTaken = true;
                        if(wasVideoWatched == true)
                        {
                                wasVideoWatched = false;
                                switch (rewardType)
                                {
                                        case RewardType.ExtraSupershot:
                                                EventOnExtraSupershotVideoWathced?.Invoke();
                                                break;
                                        case RewardType.SecondChance:
                                                EventOnSecondChanceVideoWatched?.Invoke();
                                                break;
                                }
                        }
                        else
                        {
                                switch (rewardType)
                                {
                                        case RewardType.ExtraSupershot:
                                                EventOnExtraSupershotVideoSkipped?.Invoke();
                                                break;
                                        // A skipped second-chance video raises no event.
                                        case RewardType.SecondChance:

                                                break;
                                }
                        }
                }

                // Polled every frame so that a load deferred in OnRewardedVideoLoaded is delivered
                // on the first frame the game is in GAMEPLAY.
                if(videoLoadedDelayed == true && Singleton<InputManager>.Instance.CurrentState == GameState.GAMEPLAY) // in some ads networks ads are loaded as preroll (launch splash screen)
                {
                        videoLoadedDelayed = false;
                        EventOnVideoLoaded?.Invoke();
                }
        }

        public void OnRewardedVideoLoaded()
        {
                Debug.Log("On rewarded video loaded callback received");

                // Nothing is deferred when there are no subscribers, so a load that happens before
                // anyone subscribes is not replayed later.
                if (EventOnVideoLoaded != null)
                {
                        if(Singleton<InputManager>.Instance.CurrentState == GameState.GAMEPLAY)
                        {
                                EventOnVideoLoaded?.Invoke();
                        }
                        else
                                videoLoadedDelayed = true;
                }
        }
}
