/*
 * Waits changeSceneDelay whole seconds, starting from Awake, then begins loading sceneToLoad
 * asynchronously without keeping the returned operation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen_Mobile : MonoBehaviour
{
    public string sceneToLoad;

    [Range(0, 5)] public int changeSceneDelay = 1;

    void Awake()
    {
        StartCoroutine(WaitForLoad());
    }

    public IEnumerator WaitForLoad()
    {
        yield return new WaitForSeconds(changeSceneDelay);
        SceneManager.LoadSceneAsync(sceneToLoad);
    }
}
