/*
 * Reads the level number saved under "LevelToLoadStatic" in PlayerPrefs, shows that level's
 * picture and name, shows an interstitial ad, then loads the scene "Level" plus that number after
 * one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelLoaderStatic : MonoBehaviour
{
    public List<string> LevelsNames = new List<string>();
    public List<Sprite> LevelsPictures = new List<Sprite>();
    private string SceneToLoad;
    private int level_to_load;
    
    public Image LevelImage;
    public Text LevelName;
    
    void Start()
    {
        level_to_load = PlayerPrefs.GetInt("LevelToLoadStatic");
        // The saved number is 1-based: a value of 2 reads element 1 of LevelsPictures and
        // LevelsNames, so it must be at least 1 and within both lists.
        LevelImage.sprite = LevelsPictures[level_to_load-1];
        LevelName.text = "Loading " + LevelsNames[level_to_load-1] + "...";
        SceneToLoad = "Level" + level_to_load.ToString();
        ADSManager.instance.ShowInterstitialAd();
        StartCoroutine(LoadNextLevel());
    }
    
    IEnumerator  LoadNextLevel()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneToLoad);
    }
}
