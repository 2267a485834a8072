/*
 * Singleton that reports network reachability and raises an event when the network goes from
 * unreachable to reachable. IsAvailable asks Unity at most once per frame and caches the answer by
 * frame number. Update compares it with the previous frame's value.
 */
using UnityEngine;
using System;

public class InternetManager : Singleton<InternetManager>
{
        public event Action EventOnInternetEnabled;

        public bool IsAvailable
        {
                get
                {
                        if (checkFrame != Time.frameCount)
                        {
                                checkFrame = Time.frameCount;
                                isAvailable = Application.internetReachability != NetworkReachability.NotReachable;
                        }
                        return isAvailable;
                }
        }

        private bool lastFrameIsAvailable;

        private bool isAvailable;

        private int checkFrame = -1;

        private void Update()
        {
                // lastFrameIsAvailable starts false, so a device that is already online raises the
                // event on the first Update, provided something has subscribed.
                if(lastFrameIsAvailable == false && IsAvailable == true)
                        if (EventOnInternetEnabled != null)
                        {
                                EventOnInternetEnabled();
                                Debug.Log("interned has been enabled");
                        }

                lastFrameIsAvailable = IsAvailable;
        }
}
