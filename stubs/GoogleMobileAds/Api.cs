// Stand-in for Google Mobile Ads: only what the game's scripts call; no network, nothing is a purchase.
using System;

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
            Shown = true;
        }

        public void Destroy()
        {
            Destroyed = true;
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public bool Shown;
        public bool Destroyed;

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
        }

        public void Destroy()
        {
            loaded = false;
            Destroyed = true;
        }
    }

    /// <summary>
    /// Loads at once; rewards once: a second Show raises OnAdFailedToShow.
    /// </summary>
    public class RewardedAd
    {
        public bool Loaded;
        public bool Shown;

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
            Loaded = true;
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            if (Shown)
            {
                if (OnAdFailedToShow != null)
                {
                    OnAdFailedToShow(this, EventArgs.Empty);
                }
                return;
            }
            Shown = true;
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnUserEarnedReward != null)
            {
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
