// Stand-in for the AdinCube ad SDK: app keys, consent dialog, interstitial, banner and rewarded ads, no network; results arrive as posted callbacks.
using System;
using UnityEngine;

namespace AdinCubeSDK
{
    public static class AdinCube
    {
        private static string androidAppKey;
        private static string iosAppKey;
        private static int session;

        // Host hook: the full-screen ad on screen now: null, "interstitial" or "rewarded".
        public static string ShownAd { get; private set; }

        public static void SetAndroidAppKey(string key)
        {
            androidAppKey = key;
        }

        public static void SetIOSAppKey(string key)
        {
            iosAppKey = key;
        }

        public static void NativeLog(string message)
        {
            Console.WriteLine("AdinCube log: " + message);
        }

        public static void NativeToast(string message)
        {
            // In this stub the toast is only printed to the console, whereas a toast in the real
            // SDK appears on the device screen.
            Console.WriteLine("AdinCube toast: " + message);
        }

        // Host hook: the user watched the shown ad to the end.
        public static void FinishAd()
        {
            EndAd(true);
        }

        // Host hook: the user closed the shown ad early.
        public static void CloseAd()
        {
            EndAd(false);
        }

        // Host hook: a fresh program start; forgets keys, ad state, pending callbacks and subscribers.
        public static void Reset()
        {
            session++;
            androidAppKey = iosAppKey = null;
            ShownAd = null;
            UserConsent.IsAsking = false;
            Interstitial.cached = Interstitial.loading = false;
            Banner.Hide();
            Rewarded.ready = false;
            AdinCubeUserConsentEventManager.Clear();
            AdinCubeInterstitialEventManager.Clear();
            AdinCubeBannerEventManager.Clear();
            AdinCubeRewardedEventManager.Clear();
        }

        private static bool Online
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        // Delivers an SDK callback at the start of the next frame step, unless Reset came first.
        private static void Later(Action action)
        {
            int posted = session;
            Host.Post(() =>
            {
                if (posted == session)
                {
                    action();
                }
            });
        }

        private static void EndAd(bool watched)
        {
            if (ShownAd == null)
            {
                throw new InvalidOperationException("No full-screen ad is shown.");
            }
            string ad = ShownAd;
            ShownAd = null;
            if (ad == "rewarded")
            {
                if (watched)
                {
                    Later(AdinCubeRewardedEventManager.RaiseOnAdCompleted);
                }
                Later(AdinCubeRewardedEventManager.RaiseOnAdHidden);
            }
            else
            {
                Later(AdinCubeInterstitialEventManager.RaiseOnAdHidden);
                if (Online)
                {
                    Interstitial.Load();
                }
            }
        }

        public static class UserConsent
        {
            // Host hook: the consent dialog is open and waits for Answer.
            public static bool IsAsking { get; internal set; }

            public static void Ask()
            {
                if (string.IsNullOrEmpty(androidAppKey) && string.IsNullOrEmpty(iosAppKey))
                {
                    Later(() => AdinCubeUserConsentEventManager.RaiseOnError("no app key"));
                    return;
                }
                IsAsking = true;
            }

            // Host hook: the user answers the open consent dialog.
            public static void Answer(bool accepted)
            {
                if (!IsAsking)
                {
                    throw new InvalidOperationException("The consent dialog is not open.");
                }
                IsAsking = false;
                if (accepted)
                {
                    Later(AdinCubeUserConsentEventManager.RaiseOnAccepted);
                }
                else
                {
                    Later(AdinCubeUserConsentEventManager.RaiseOnDeclined);
                }
            }
        }

        public static class Interstitial
        {
            internal static bool cached;
            internal static bool loading;

            public static void Init()
            {
                if (!Online)
                {
                    Later(() => AdinCubeInterstitialEventManager.RaiseOnError("no internet"));
                    return;
                }
                Load();
            }

            /// <summary>
            /// No ad is downloaded here: whenever reachability is not NotReachable, the ad counts
            /// as cached one frame step later and never fails. A real ad SDK loads the ad over the
            /// network, and that load can fail.
            /// </summary>
            internal static void Load()
            {
                if (cached || loading)
                {
                    return;
                }
                loading = true;
                Later(() =>
                {
                    loading = false;
                    cached = true;
                    AdinCubeInterstitialEventManager.RaiseOnAdCached();
                });
            }

            public static bool IsReady()
            {
                return cached;
            }

            public static void Show()
            {
                if (!cached || ShownAd != null)
                {
                    string error = cached ? "ad already shown" : "no ad";
                    Later(() => AdinCubeInterstitialEventManager.RaiseOnError(error));
                    return;
                }
                cached = false;
                ShownAd = "interstitial";
                Later(AdinCubeInterstitialEventManager.RaiseOnAdShown);
            }
        }

        public static class Banner
        {
            public enum Size { Standard, Large, Leaderboard, MediumRectangle }

            public enum Position { TopCenter, BottomCenter }

            private static int request;
            private static Size shownSize;

            // Host-readable: a banner is on screen (and where).
            public static bool IsShown { get; private set; }
            public static Position ShownPosition { get; private set; }

            /// <summary>
            /// The banner only counts as shown in this stub, and nothing is drawn. A Show or Hide
            /// that comes before the next frame step bumps request, and that drops this one.
            /// </summary>
            public static void Show(Size size, Position position)
            {
                int mine = ++request;
                if (!Online)
                {
                    Later(() => AdinCubeBannerEventManager.RaiseOnError("no internet"));
                    return;
                }
                Later(() =>
                {
                    if (mine != request)
                    {
                        return; // hidden or replaced before it loaded
                    }
                    shownSize = size;
                    ShownPosition = position;
                    IsShown = true;
                    AdinCubeBannerEventManager.RaiseOnAdLoaded();
                    AdinCubeBannerEventManager.RaiseOnAdShown();
                });
            }

            public static void Hide()
            {
                request++;
                IsShown = false;
            }

            // Height in screen pixels (density 2) of the visible banner; 0 when none.
            public static int GetHeight()
            {
                if (!IsShown)
                {
                    return 0;
                }
                // Heights are fixed sizes times a density of 2 whatever the screen, so Large gives
                // 180 and MediumRectangle gives 500.
                switch (shownSize)
                {
                    case Size.Large:
                    case Size.Leaderboard:
                        return 90 * 2;
                    case Size.MediumRectangle:
                        return 250 * 2;
                    default:
                        return 50 * 2;
                }
            }
        }

        public static class Rewarded
        {
            internal static bool ready;

            public static void Fetch()
            {
                if (!Online)
                {
                    Later(() => AdinCubeRewardedEventManager.RaiseOnFetchError("no internet"));
                    return;
                }
                // Fetch likewise succeeds one frame step later, with nothing downloaded, while the
                // device reports any reachability.
                Later(() =>
                {
                    ready = true;
                    AdinCubeRewardedEventManager.RaiseOnAdFetched();
                });
            }

            public static bool IsReady()
            {
                return ready;
            }

            public static void Show()
            {
                if (!ready || ShownAd != null)
                {
                    string error = ready ? "ad already shown" : "no ad";
                    Later(() => AdinCubeRewardedEventManager.RaiseOnError(error));
                    return;
                }
                ready = false;
                ShownAd = "rewarded";
                Later(AdinCubeRewardedEventManager.RaiseOnAdShown);
            }
        }
    }
}
