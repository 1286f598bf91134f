/*
 * Locks or unlocks one level-select button from the saved highest unlocked level. On click, it
 * loads that level through the LevelLoadStatic scene if saved health is above 0, and otherwise
 * shows the fail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UnlockLevels : MonoBehaviour
{
    public int LevelNumber;
    public GameObject LockImage;
    int Max_Unlocked_Lvl;
    public Button LevelButton;
    int HealthCounter;
    public GameObject FailPanel;
    void Start()
    {
        Max_Unlocked_Lvl = PlayerPrefs.GetInt("MaxUnlockedLvl");
        // Levels up to the saved maximum are playable, so with MaxUnlockedLvl 3, levels 1 to 3 are
        // open and 4 is locked. A missing key reads as 0 and locks every level numbered 1 or
        // higher.
        if (Max_Unlocked_Lvl >= LevelNumber)
        {
            LockImage.SetActive(false);
            LevelButton.interactable = true;
        }
        else
        {
            LockImage.SetActive(true);
            LevelButton.interactable = false;
        }
    }

    public void PlayLevel()
    {
        SoundManager.instance.Button01SFX();
        /* Play the level if the player health is more then 0 */
        HealthCounter = PlayerPrefs.GetInt("PHealth");
        if (HealthCounter > 0)
        {
            FailPanel.SetActive(false);

            // The chosen level number is saved under this key before the loader scene starts.
            PlayerPrefs.SetInt("LevelToLoadStatic", LevelNumber);
            ADSManager.instance.DestroyBannerAd();
            SceneManager.LoadScene("LevelLoadStatic");
        }
        else
        {
            FailPanel.SetActive(true);
        }

    }
}
