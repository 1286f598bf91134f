/*
 * Runs the main menu. Start creates or clamps the saved health and progress keys in PlayerPrefs,
 * shows health on two labels and requests a banner ad. Each button handler plays a click sound,
 * drops the banner and loads a scene. Play is allowed only by the cached health count, which
 * AddHealth raises and saves back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour 
{

    public int InitialHealth = 10;
    int HealthCounter;
    public Text PlayerHealthTxt;
    public Text PlayerHealthTxtTwo;
    public GameObject FailPanel;
    public string PreviousScene;
    void Start()
    {
        /* ads */
        ADSManager.instance._menuManager = this;
        // Registers this menu with the ADSManager singleton and clears its game-manager reference.
        ADSManager.instance._gameManager = null;

        /* PlayerPrefs */
        if (PlayerPrefs.HasKey("PHealth"))
        {
            // A saved health of zero or below is written back as 0 before display, so a stored -3
            // shows as 0.
            if (PlayerPrefs.GetInt("PHealth") <= 0)
            {
                PlayerPrefs.SetInt("PHealth", 0);
            }
            PlayerHealthTxt.text = PlayerPrefs.GetInt("PHealth").ToString();
            PlayerHealthTxtTwo.text = PlayerPrefs.GetInt("PHealth").ToString();
        }
        else
        {
            PlayerPrefs.SetInt("PHealth", InitialHealth);
            PlayerHealthTxt.text = InitialHealth.ToString();
            PlayerHealthTxtTwo.text = InitialHealth.ToString();
        }
        // On a first run the progress keys start at level 1; existing values are left untouched.
        if (!PlayerPrefs.HasKey("LevelToLoad"))
        {
            PlayerPrefs.SetInt("LevelToLoad", 1);
        }
        if (!PlayerPrefs.HasKey("MaxUnlockedLvl"))
        {
            PlayerPrefs.SetInt("MaxUnlockedLvl", 1);
        }
        /* End PlayerPrefs */

        HealthCounter = PlayerPrefs.GetInt("PHealth");

        ADSManager.instance.RequestBannerAd();


    }
    public void PlayButton()
        {
        SoundManager.instance.Button01SFX();
        // Until the GameFirstPlay key exists, Play always opens the tutorial whatever the health;
        // nothing in this class sets that key.
        if (!PlayerPrefs.HasKey("GameFirstPlay"))
        {
            /* Specific to start the first tutorial level */
            ADSManager.instance.DestroyBannerAd();
            SceneManager.LoadScene("Tutorial");
            return;
        }
        // Uses the value cached in Start or updated by AddHealth, not a fresh PlayerPrefs read.
        if (HealthCounter > 0)
        {
            FailPanel.SetActive(false);
            ADSManager.instance.DestroyBannerAd();
            SceneManager.LoadScene("LevelLoad");
        }
        else
        {
            FailPanel.SetActive(true);
        }
    }

    public void HowToPlayButton()
    {
        SoundManager.instance.Button01SFX();
        ADSManager.instance.DestroyBannerAd();
        SceneManager.LoadScene("Tutorial");
    }
    public void WorldsBtn()
    {
        SoundManager.instance.Button01SFX();
        ADSManager.instance.DestroyBannerAd();
        SceneManager.LoadScene("Worlds");
    }

    public void BTNBack()
    {
        SoundManager.instance.Button01SFX();
        ADSManager.instance.DestroyBannerAd();
        SceneManager.LoadSceneAsync(PreviousScene);
    }
    public void BTNClosePanel()
    {
        SoundManager.instance.Button01SFX();
        FailPanel.SetActive(false);
    }

    public void AddHealth(int HAmount)
    {
        // No upper bound is applied; for example, 0 health plus a reward of 5 gives 5, which is
        // saved and shown on both labels.
        HealthCounter = HealthCounter + HAmount;
        PlayerPrefs.SetInt("PHealth", HealthCounter);
        PlayerHealthTxt.text = HealthCounter.ToString();
        PlayerHealthTxtTwo.text = HealthCounter.ToString();
    }
    public void WatchVideo()
    {
        SoundManager.instance.Button01SFX();
        ADSManager.instance.ShowRewardBasedVideo();
    }
    //just for testing admob reward video
    public void testreward()
    {
        AddHealth(5);
    }




}
