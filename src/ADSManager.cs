using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using Object = System.Object;

/// <summary>
/// Persists across scenes so loading screens can reach it through instance; rewards go to whichever
/// of GameManager or MenuManager is assigned.
/// </summary>
public class ADSManager : MonoBehaviour
{
    public static ADSManager instance;
    public int RewardAmount = 5;

    private bool rewardedAdRequested = false;

    [Header("Admob Params")]
    public string BannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
    public string InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string RewardAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";
    public string InterstitialRewardAdUnitId;

    [Header("Others Functions")]
    public MenuManager _menuManager;
    public GameManager _gameManager;
    
    
    
    [Header("Ads funcs")]
    public string appId ;
    private BannerView bannerView;
    private InterstitialAd interstitialAd;
    private RewardedAd rewardedAd;
    private RewardedInterstitialAd rewardedInterstitialAd;

    [Header("EVENTS")]
    public UnityEvent OnAdLoadedEvent;
    public UnityEvent OnAdFailedToLoadEvent;
    public UnityEvent OnAdOpeningEvent;
    public UnityEvent OnAdFailedToShowEvent;
    public UnityEvent OnUserEarnedRewardEvent;
    public UnityEvent OnAdClosedEvent;

    #region UNITY MONOBEHAVIOR METHODS
    /// <summary>
    /// The interstitial starts loading at once, while the banner waits for SDK initialization.
    /// CheckRewardVideo first runs after 1 second, then every 20 seconds.
    /// </summary>
    public void Start()
    {
        //REQUIRED IN FOR IOS ONLY TO PLAY SOUNDS WHILE TESTING APP ON DEVICE INSTEAD OF SIMULATOR
        MobileAds.SetiOSAppPauseOnBackground(true);

        //INITIALIZATION OF GEVERNAL ADMOB
        MobileAds.Initialize(HandleInitCompleteAction);
        
        //PRELOAD INTERSTITIAL AD
        RequestAndLoadInterstitialAd();

        //PRELOAD VIDEO REWARD EVERY 20 SEC, EXCEPT IF FILLED
        InvokeRepeating("CheckRewardVideo", 1f, 20f);
    }

    /// <summary>
    /// DontDestroyOnLoad keeps this object across scenes; if another copy loads, its Awake takes
    /// over instance.
    /// </summary>
    public void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    #region HELPER METHODS
    
    //Regular Init method, when app launches
    private void HandleInitCompleteAction(InitializationStatus initstatus)
    {
        // Callbacks from GoogleMobileAds are not guaranteed to be called on
        // main thread.
        // In this example we use MobileAdsEventExecutor to schedule these calls on
        // the next Update() loop.
        MobileAdsEventExecutor.ExecuteInUpdate(() => { RequestBannerAd(); });
    }
    
    // Returns an ad request with custom ad targeting.
    public AdRequest CreateAdRequest()
    {
        // Plain request with no targeting; every load in this class uses it.
        return new AdRequest.Builder()
            .Build();
    }
    
    #endregion

    #region BANNER ADS

    //Create and Load Banner Ad
    public void RequestBannerAd()
    {
        // Clean up banner ad before creating a new one.
        if (this.bannerView != null)
        {
            // Only one banner is kept; the old native view is removed before a new bottom banner
            // replaces it.
            this.bannerView.Destroy();
        }

        // Create a smart banner at the bottom of the screen.
        this.bannerView = new BannerView(BannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Load a banner ad.
        this.bannerView.LoadAd(this.CreateAdRequest());
        
    }

    public void DestroyBannerAd()
    {
        // Clean up banner Ad
        if (bannerView != null)
        {
            this.bannerView.Destroy();
        }
    }
    #endregion
    
    #region INTERSTITIAL ADS
    //Method to request and load a new Interstitial ad
    public void RequestAndLoadInterstitialAd()
    {
        // Clean up interstitial ad before creating a new one.
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Destroy();
        }
    
        // An interstitial object is shown at most once, so a fresh one is created for each load.
        this.interstitialAd = new InterstitialAd(InterstitialAdUnitId);

        // A shown ad is replaced only once it has closed.
        this.interstitialAd.OnAdClosed += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() => { RequestAndLoadInterstitialAd(); });
        };
        
        // Load an interstitial ad
        this.interstitialAd.LoadAd(CreateAdRequest());
    }

    /// <summary>
    /// Needs Start to have run, since interstitialAd is null before the first load. A shown ad is
    /// replaced when it closes; a miss requests a new one at once.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
        else
        {
            RequestAndLoadInterstitialAd();
        }
    }
    
    public void DestroyInterstitialAd()
    {
        // Clean up Interstitial ad
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
    }
    
    #endregion

    #region REWARDED AD

    //Automatically check for Reward Ad loaded every 20 sec 
    private void CheckRewardVideo()
    {
        // The flag blocks repeat requests; it turns true as soon as rewardedAd is created, and a
        // failed load clears it again.
        if (rewardedAdRequested == false)
        {
            // Each request builds a new RewardedAd and forwards its six callbacks to the
            // UnityEvents.
            RequestAndLoadRewardedAd();
        }

        if (rewardedAd != null)
        {
            rewardedAdRequested = true;
        }
    }
    
    //Method to load a new reward video AND CHECK IF LOADED BEFORE SHOWING
    public void RequestAndLoadRewardedAd()
    {
        // Create new rewarded ad instance.
        rewardedAd = new RewardedAd(RewardAdUnitId);

        // Called when an ad request has successfully loaded.
        rewardedAd.OnAdLoaded += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() => { OnAdLoadedEvent.Invoke(); });
        };
        
        // Called when an ad request failed to load.
        rewardedAd.OnAdFailedToLoad += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() =>
            {
                rewardedAdRequested = false;
                OnAdFailedToLoadEvent.Invoke();
            });
        };
        
        // Called when an ad is shown.
        rewardedAd.OnAdOpening += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() => { OnAdOpeningEvent.Invoke(); });
        };
        
        // Called when an ad request failed to show.
        rewardedAd.OnAdFailedToShow += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() => { OnAdFailedToShowEvent.Invoke(); });
        };
        
         
        // Called when the user should be rewarded for interacting with the ad.
        rewardedAd.OnUserEarnedReward += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() => { OnUserEarnedRewardEvent.Invoke(); });
        };
        
         
        // Called when the ad is closed.
        rewardedAd.OnAdClosed += (sender, args) =>
        {
            MobileAdsEventExecutor.ExecuteInUpdate(() => { OnAdClosedEvent.Invoke(); });
        };
        
        // Load the rewarded ad with the request.
        rewardedAd.LoadAd(CreateAdRequest());
    }
    
    public void ShowRewardBasedVideo()
    {
        // With no loaded ad yet, one is requested and the caller must show again later.
        if (rewardedAd != null && rewardedAd.IsLoaded())
        {
            rewardedAd.Show();
            // Clearing the flag lets the next 20-second check request a fresh ad, so a replacement
            // starts loading at most about 20 seconds after a show.
            rewardedAdRequested = false;
        }
        else
        {
            // Load the rewarded ad with the request.
            RequestAndLoadRewardedAd();
        }
    }
    
    #endregion
    
    #region REWARDED INTERSTITIAL AD

    //Loads a rewarded interstitial ad.
    public void RequestAndLoadRewardedInterstitialAd()
    {
        // send the request to load the ad.
        RewardedInterstitialAd.LoadAd(InterstitialRewardAdUnitId, CreateAdRequest(),
            (RewardedInterstitialAd rewardedInterstitialAd, AdFailedToLoadEventArgs error) =>
            {
                // if error is not null, the load request failed.
                if (error != null)
                {
                    MobileAdsEventExecutor.ExecuteInUpdate(() => { });
                    return;
                }

                // Kept only while usable: dismissal or a failed show clears it, so Show is skipped
                // until the next successful load.
                this.rewardedInterstitialAd = rewardedInterstitialAd;
                MobileAdsEventExecutor.ExecuteInUpdate(() => { });

                // Register for ad events.
                this.rewardedInterstitialAd.OnAdDidPresentFullScreenContent += (sender, args) =>
                {
                    MobileAdsEventExecutor.ExecuteInUpdate(() => { });
                };
                this.rewardedInterstitialAd.OnAdDidDismissFullScreenContent += (sender, args) =>
                {
                    MobileAdsEventExecutor.ExecuteInUpdate(() => { });
                    this.rewardedInterstitialAd = null;
                };
                this.rewardedInterstitialAd.OnAdFailedToPresentFullScreenContent += (sender, args) =>
                {
                    MobileAdsEventExecutor.ExecuteInUpdate(() => { });
                    this.rewardedInterstitialAd = null;
                };
            });
    }

    //Presents the rewarded ad to the user with a callback for the reward.
    public void ShowRewardedInterstitialAd()
    {
        // Does nothing until RequestAndLoadRewardedInterstitialAd has stored an ad.
        if (rewardedInterstitialAd != null)
        {
            rewardedInterstitialAd.Show((Reward reward) =>
            {
                MobileAdsEventExecutor.ExecuteInUpdate(() => { });
            });
        }
    }
    
    #endregion
    
    /// <summary>
    /// GameManager takes precedence; with neither assigned, no reward is given. Both receive
    /// RewardAmount, 5 by default.
    /// </summary>
    public void HandleUserReward() 
    {
        if (_gameManager != null)
        {
            _gameManager.RewardPlayer(RewardAmount);
        }
        else if (_menuManager != null)
        {
            _menuManager.AddHealth(RewardAmount);
        }
    }
}
