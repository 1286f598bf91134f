// Stand-in for Google Mobile Ads: only what the game's scripts call; no network, nothing is a purchase.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class InitializationStatus
    {
    }

    public static class MobileAds
    {
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        public static void Initialize(Action<InitializationStatus> initCompleteAction)
        {
            // The callback runs at once, inside Initialize; the real SDK finishes initializing
            // asynchronously and calls back later.
            initCompleteAction(new InitializationStatus());
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// A banner shows as soon as it loads.
    /// </summary>
    public class BannerView
    {
        public bool Shown;
        public bool Destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            // The banner counts as shown as soon as LoadAd is called, with no request sent. A real
            // banner loads over the network and shows only once an ad arrives.
            Shown = true;
        }

        public void Destroy()
        {
            Destroyed = true;
        }
    }

    /// <summary>
    /// With no screen here, a shown ad stays up until the next frame, when the user closes it.
    /// </summary>
    public class InterstitialAd
    {
        bool loaded;
        public bool Shown;
        public bool Destroyed;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Shown = true;
            MobileAdsEventExecutor.ExecuteInUpdate(() =>
            {
                if (OnAdClosed != null && !Destroyed)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            loaded = false;
            Destroyed = true;
        }
    }

    /// <summary>
    /// Loads at once unless NoFill is set; a loaded ad rewards once, and Show on an ad that is not
    /// loaded raises OnAdFailedToShow.
    /// </summary>
    public class RewardedAd
    {
        public static bool NoFill;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdFailedToShow;
        public event EventHandler<Reward> OnUserEarnedReward;
        public event EventHandler<EventArgs> OnAdClosed;

        public RewardedAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (NoFill)
            {
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                }
                return;
            }
            loaded = true;
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                if (OnAdFailedToShow != null)
                {
                    OnAdFailedToShow(this, EventArgs.Empty);
                }
                return;
            }
            loaded = false;
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnUserEarnedReward != null)
            {
                // Opening, reward and close all fire inside Show, one after another. In the real
                // SDK the ad plays full screen and these events come later, the reward only if the
                // user watches enough.
                OnUserEarnedReward(this, new Reward());
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// LoadAd calls back at once with a loaded ad; it rewards once, like RewardedAd.
    /// </summary>
    public class RewardedInterstitialAd
    {
        public bool Shown;

        public event EventHandler<EventArgs> OnAdDidPresentFullScreenContent;
        public event EventHandler<EventArgs> OnAdDidDismissFullScreenContent;
        public event EventHandler<EventArgs> OnAdFailedToPresentFullScreenContent;

        public static void LoadAd(string adUnitId, AdRequest request, Action<RewardedInterstitialAd, AdFailedToLoadEventArgs> adLoadCallback)
        {
            adLoadCallback(new RewardedInterstitialAd(), null);
        }

        public void Show(Action<Reward> userRewardEarnedCallback)
        {
            if (Shown)
            {
                if (OnAdFailedToPresentFullScreenContent != null)
                {
                    OnAdFailedToPresentFullScreenContent(this, EventArgs.Empty);
                }
                return;
            }
            Shown = true;
            if (OnAdDidPresentFullScreenContent != null)
            {
                OnAdDidPresentFullScreenContent(this, EventArgs.Empty);
            }
            userRewardEarnedCallback(new Reward());
            if (OnAdDidDismissFullScreenContent != null)
            {
                OnAdDidDismissFullScreenContent(this, EventArgs.Empty);
            }
        }
    }
}
