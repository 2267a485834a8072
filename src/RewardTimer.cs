/*
 * Counts down to the next claimable reward and swaps the timer display for a claim button when the
 * countdown expires. Awake sets the target time from the file saved under TimeMemoryID when
 * timeToWait is -1; otherwise it sets it timeToWait seconds from now. Update refreshes at most
 * once per updateInterval while the timer object is active, passing the remaining time to the base
 * SetTimer. RewardBtn restarts the countdown for rewardInterval seconds, saves the new target,
 * adds bonus to the ruby count, and plays the animation and the sound.
 */
using UnityEngine;
using System;

public class RewardTimer : Timer
{
        [Header("References")]
        [SerializeField]
        private GameObject timer;
        [SerializeField]
        private GameObject button;
        [SerializeField]
        private new Animation animation;
        [SerializeField]
        private AudioClip audioClip;

        [Header("Settings")]
        [SerializeField]
        private float updateInterval = 1f;
        [SerializeField]
        private int rewardInterval;
        [SerializeField]
        private int bonus = 50;

        [Header("Debug")]
        [SerializeField]
        private int timeToWait = 10;

        private DateTime rewardTime;
        private float updateTimerIn;

        public const string TimeMemoryID = "lrt";

        protected override void Awake()
        {
                base.Awake();

                // When no file has been saved, Saver.Load returns default(DateTime), which is long
                // past, so the claim button appears on the first refresh.
                if (timeToWait == -1)
                {
                        rewardTime = Saver.Load<DateTime>(TimeMemoryID);
                }
                else
                {
                        rewardTime = DateTime.Now.AddSeconds(timeToWait);
                }
        }

        private void Update()
        {
                if(Time.time > updateTimerIn && timer.activeSelf == true)
                {
                        TimeSpan timeSpan = rewardTime - DateTime.Now;

                        if(timeSpan.TotalSeconds < 0)
                        {
                                timer.SetActive(false);
                                button.SetActive(true);
                        }
                        else
                        {
                                SetTimer(timeSpan);
                        }

                        updateTimerIn = Time.time + updateInterval;
                }
        }

        public void RewardBtn()
        {
                timer.SetActive(true);
                button.SetActive(false);

                rewardTime = DateTime.Now.AddSeconds(rewardInterval);
                Saver.Save<DateTime>(TimeMemoryID, rewardTime);

                Singleton<RubyCounter>.Instance.Count += bonus;

                animation.Play();
                Singleton<AudioManager>.Instance.Play(audioClip);
        }
}
