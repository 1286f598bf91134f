/*
 * Reads the level number saved under "LevelToLoad" in PlayerPrefs, shows that level's picture and
 * name on the loading screen, shows an interstitial ad, then loads the scene named "Level" plus
 * that number after 0.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public List<string> LevelsNames = new List<string>();
    public List<Sprite> LevelsPictures = new List<Sprite>();
    private string SceneToLoad;
    private int level_to_load;
    public Image LevelImage;
    public Text LevelName;
    
    void Start()
    {
        level_to_load = PlayerPrefs.GetInt("LevelToLoad");
        // Level numbers start at 1 while the lists start at 0, so level 3 reads element 2 of both
        // lists.
        LevelImage.sprite = LevelsPictures[level_to_load-1];
        LevelName.text = "Loading " + LevelsNames[level_to_load-1] + "...";
        SceneToLoad = "Level" + level_to_load.ToString();
        ADSManager.instance.ShowInterstitialAd();
        StartCoroutine(LoadNextLevel());
    }
    
    IEnumerator  LoadNextLevel()
    {
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene(SceneToLoad);
    }
}
