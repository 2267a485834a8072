/*
 * Base for pooled reward objects that break open after enough shots. OnGet activates the object
 * and rolls a starting hardness, which Amount keeps. Each shot subtracts its power, and once
 * hardness falls below 1 the subclass's OnOpen runs and the snow-destroy sound plays. The
 * parameterless OnShot hook then runs on every shot, including the one that opens the reward.
 */
using UnityEngine;
using System;

namespace GameReward
{
        public abstract class Reward : MonoBehaviour, IPoolable
        {
                [Header("Settings")]
                [SerializeField]
                private int minHardness = 3;
                [SerializeField]
                private float hardnessRandomness = 0.5f;

                private int currentHanrdness;

                public int CurrentHardness => currentHanrdness;
                public int Amount { get; private set; }

                public abstract event Action EventOnOpened;

                protected abstract void OnShot();

                protected abstract void OnOpen();

                public abstract void Pool();

                public void OnShot(int power)
                {
                        currentHanrdness -= power;
                        // A value below 1 covers zero and negative hardness, so any later shot
                        // also runs OnOpen and plays the sound again.
                        if (currentHanrdness < 1)
                        {
                                OnOpen();
                                Singleton<AudioManager>.Instance.OnSnowDestroy();
                        }

                        OnShot();
                }

                /// <summary>
                /// Truncates minHardness times a random fraction: with 3 and 0.5, a value of 0.9
                /// gives 3 + (int)1.35 = 4, so results are always 3 or 4. The result is also stored
                /// in currentHanrdness.
                /// </summary>
                public int CalculateHardness()
                {
                        return currentHanrdness = minHardness + (int)(UnityEngine.Random.value * hardnessRandomness * minHardness);
                }

                public virtual void OnGet()
                {
                        gameObject.SetActive(true);
                        // Amount keeps the rolled starting hardness, because currentHanrdness is
                        // used up by shots.
                        Amount = currentHanrdness = CalculateHardness();
                }

                public void OnPut()
                {
                        gameObject.SetActive(false);
                }
        }
}
