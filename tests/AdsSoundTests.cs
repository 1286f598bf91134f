/*
 * Drives the menu and level scenes through scripted play steps to check rewarded videos adding
 * lives, the ads manager that persists across scenes with its banner and interstitial, rewarded
 * interstitials, and the sound manager's music, effects, fading and audio toggle. Each test loads
 * a scene, acts through Play steps or direct method calls followed by EngineHost.Step, then
 * asserts on PlayerPrefs values, UI text and the ad and audio objects. The Ad helper reads private
 * fields of the shared ADSManager.instance by reflection, so those field names must match the
 * manager's fields exactly.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsSoundTests : GameTest
{
    /// <summary>
    /// Reads a non-public instance field of the ADSManager singleton; a misspelled name makes
    /// GetField return null and the call throw, and a wrong T throws InvalidCastException.
    /// </summary>
    static T Ad<T>(string field)
    {
        return (T)typeof(ADSManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ADSManager.instance);
    }

    [Fact]
    public void WatchVideoGivesFiveLivesAndPlayWorksAgain()
    {
        PlayerPrefs.SetInt("GameFirstPlay", 1);
        PlayerPrefs.SetInt("PHealth", 0);
        Load("Menu");
        // With PHealth at 0, one watched video is expected to take lives from 0 to 5, shown both
        // in the Lives text and the stored PHealth.
        Play("wait 1", "tap Play", "tap WatchVideo");
        Assert.Equal("5", Get<Text>("Lives").text);
        Assert.Equal(5, PlayerPrefs.GetInt("PHealth"));
        // testreward grants a second reward directly, so 5 + 5 = 10 appears in the fail panel's
        // lives text.
        Get<MenuManager>("MenuManager").testreward();
        Assert.Equal("10", Get<Text>("FailLives").text);
        // Closing must hide the fail panel, and with lives restored Play must now reach LevelLoad.
        Play("tap Close");
        Assert.False(Get<MenuManager>("MenuManager").FailPanel.activeSelf);
        Play("tap Play");
        Assert.Equal("LevelLoad", Scene);
    }

    [Fact]
    public void AdsManagerStaysAcrossScenesAndRunsTheBanner()
    {
        Load("Menu");
        ADSManager ads = ADSManager.instance;
        int loaded = 0;
        // Counts OnAdLoadedEvent calls; exactly one load must arrive after the wait.
        ads.OnAdLoadedEvent.AddListener(() => loaded++);
        // The menu's banner is kept so it can be checked after the scene changes.
        BannerView banner = Ad<BannerView>("bannerView");
        Assert.True(banner.Shown);
        // The ad's callbacks reach the events in the next frame, on the main thread.
        Play("wait 1.1");
        Assert.Equal(1, loaded);
        // Leaving for Worlds must destroy the old banner and put a new, live one in the same
        // field, while the ADSManager found in the new scene is the same instance.
        Play("tap Worlds");
        Assert.True(banner.Destroyed);
        Assert.False(Ad<BannerView>("bannerView").Destroyed);
        Assert.Same(ads, Get<ADSManager>("ADSManager"));
    }

    [Fact]
    public void SoundPlaysMusicEffectsAndFades()
    {
        Load("Menu");
        SoundManager sound = Get<SoundManager>("SoundManager");
        // Effects play on the SoundManager object's own AudioSource, while music runs on the
        // separate Background Music source.
        AudioSource effects = Get<AudioSource>("SoundManager");
        AudioSource music = Get<AudioSource>("Background Music");
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioOn"));
        // FadeSound runs as a coroutine and must have stopped the music within the 2-second wait.
        sound.StartCoroutine(sound.FadeSound());
        Play("wait 2");
        Assert.False(music.isPlaying);
        Play("tap Worlds");
        // Single() requires exactly one clip on the effects source, so tapping Worlds plays
        // Button01 once.
        Assert.Equal("Button01", effects.played.Single().name);
    }

    [Fact]
    public void RewardedAdRewardsOnceUntilTheNextCheck()
    {
        Load("Menu");
        MenuManager menu = Get<MenuManager>("MenuManager");
        Play("wait 1");
        // Two calls in the same frame must give only one reward of 5 (PHealth 15), because the
        // single loaded ad is used up; after the 20-second wait a fresh ad is loaded and a third
        // call takes PHealth to 20.
        menu.WatchVideo();
        menu.WatchVideo();
        EngineHost.Step();
        Assert.Equal(15, PlayerPrefs.GetInt("PHealth"));
        Play("wait 20");
        menu.WatchVideo();
        EngineHost.Step();
        Assert.Equal(20, PlayerPrefs.GetInt("PHealth"));
    }

    [Fact]
    public void FailedRewardedLoadIsRequestedAgainAtTheNextCheck()
    {
        // NoFill makes the first load fail; clearing it before the 20-second wait lets the next
        // request succeed, so one WatchVideo then rewards once, reaching 15.
        RewardedAd.NoFill = true;
        Load("Menu");
        Play("wait 1.1");
        RewardedAd.NoFill = false;
        Play("wait 20");
        Get<MenuManager>("MenuManager").WatchVideo();
        EngineHost.Step();
        Assert.Equal(15, PlayerPrefs.GetInt("PHealth"));
    }

    [Fact]
    public void RewardInALevelGoesToItsGameManager()
    {
        PlayerPrefs.SetInt("GameFirstPlay", 1);
        Load("Menu");
        Play("wait 1", "tap Play", "wait 1");
        GameManager gm = Get<GameManager>("GameManager");
        // Inside a level the reward goes to the GameManager: HealthCounter and PHealth must both
        // reach 15 and the failed panel opened here must close.
        gm._FailedPanel.SetActive(true);
        Play("tap WatchVideo");
        Assert.Equal(15, gm.HealthCounter);
        Assert.Equal(15, PlayerPrefs.GetInt("PHealth"));
        Assert.False(gm._FailedPanel.activeSelf);
    }

    [Fact]
    public void LoadingScreenShowsTheInterstitialAndLoadsAnother()
    {
        Load("Menu");
        // The interstitial loaded in the menu must be shown when LevelLoad opens; after one step
        // it is destroyed and a new, already loaded ad takes its field.
        InterstitialAd first = Ad<InterstitialAd>("interstitialAd");
        Load("LevelLoad");
        Assert.True(first.Shown);
        EngineHost.Step();
        InterstitialAd next = Ad<InterstitialAd>("interstitialAd");
        Assert.True(first.Destroyed);
        Assert.NotSame(first, next);
        Assert.True(next.IsLoaded());
        // An ad on screen is replaced only after it closes.
        ADSManager.instance.ShowInterstitialAd();
        Assert.False(next.Destroyed);
        Assert.Same(next, Ad<InterstitialAd>("interstitialAd"));
    }

    [Fact]
    public void RewardedInterstitialLoadsAndShowsOnce()
    {
        Load("Menu");
        ADSManager.instance.RequestAndLoadRewardedInterstitialAd();
        RewardedInterstitialAd ad = Ad<RewardedInterstitialAd>("rewardedInterstitialAd");
        Assert.NotNull(ad);
        // Showing clears the field to null, so this ad is shown only once per load.
        ADSManager.instance.ShowRewardedInterstitialAd();
        Assert.True(ad.Shown);
        Assert.Null(Ad<RewardedInterstitialAd>("rewardedInterstitialAd"));
    }

    [Fact]
    public void AudioButtonTurnsSoundOffAndBackOn()
    {
        Load("Menu");
        SoundManager sound = Get<SoundManager>("SoundManager");
        AudioSource music = sound.bgmAudio;
        // Each tap flips AudioOn between 1 and 0, swaps the button sprite and mutes or unmutes the
        // same bgmAudio source rather than creating a new one.
        Play("tap Audio");
        Assert.Equal(0, PlayerPrefs.GetInt("AudioOn"));
        Assert.Equal("AudioOff", sound.AudioButton.image.sprite.name);
        Assert.True(music.mute);
        Play("tap Audio");
        Assert.Equal(1, PlayerPrefs.GetInt("AudioOn"));
        Assert.Equal("AudioOn", sound.AudioButton.image.sprite.name);
        Assert.False(music.mute);
        Assert.Same(music, sound.bgmAudio);
    }

    [Fact]
    public void OnlyZeroOrOneToggles()
    {
        // A stored 2 is neither on nor off: the tap must leave it at 2, with effects still on, the
        // AudioOn sprite shown and music unmuted.
        const int stored = 2;
        PlayerPrefs.SetInt("AudioOn", stored);
        Load("Menu");
        SoundManager sound = Get<SoundManager>("SoundManager");
        Play("tap Audio");
        Assert.Equal(stored, PlayerPrefs.GetInt("AudioOn"));
        Assert.True(sound.SFXisOn);
        Assert.Equal("AudioOn", sound.AudioButton.image.sprite.name);
        Assert.False(sound.bgmAudio.mute);
    }

    /// <summary>
    /// With AudioOn 0 no effect reaches the effects source; with 1 all five clips play in call
    /// order, joined here by spaces.
    /// </summary>
    [Theory]
    [InlineData(0, "")]
    [InlineData(1, "Button01 OpenDoor CollectCube PlayerDeath LevelUp")]
    public void EffectsPlayOnlyWhenSoundIsOn(int audioOn, string heard)
    {
        PlayerPrefs.SetInt("AudioOn", audioOn);
        Load("Menu");
        SoundManager sound = Get<SoundManager>("SoundManager");
        sound.Button01SFX();
        sound.OpenDoorSFX();
        sound.CollectCubeSFX();
        sound.PlayerDeathSFX();
        sound.LevelUpSFX();
        Assert.Equal(heard, string.Join(" ", Get<AudioSource>("SoundManager").played.Select(c => c.name)));
    }

    [Fact]
    public void SeveralTracksChainAndPauseMutesTheMusic()
    {
        // Registers a scene whose sound manager has a second background clip; with two tracks the
        // music must not loop and must move on to the second clip within 60 seconds.
        EngineHost.RegisterScene("Music", () => Scenes.Sound(Scenes.Canvas()).backgroundMusic.Add(AudioClip.Create("Second", 44100, 2, 44100, false)));
        Load("Music");
        SoundManager sound = Get<SoundManager>("SoundManager");
        Assert.Equal("Music", sound.bgmAudio.clip.name);
        Assert.False(sound.bgmAudio.loop);
        Play("wait 60");
        Assert.Equal("Second", sound.bgmAudio.clip.name);
        // MuteOnPause and UnMuteUnPause switch mute on bgmAudio off and on again.
        sound.MuteOnPause();
        Assert.True(sound.bgmAudio.mute);
        sound.UnMuteUnPause();
        Assert.False(sound.bgmAudio.mute);
    }
}
