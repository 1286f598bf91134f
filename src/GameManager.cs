using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Invector.vCharacterController;

/// <summary>
/// Level state on the object named "GameManager": pickups, lives, the player's respawn and the
/// move to the next level.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int CubesCounter;
    public bool KeyCollected;
    public RectTransform CubetargetPosition;
    public RectTransform KeytargetPosition;

    public bool PlayerIsDead;
    public GameObject _FailedPanel;
    public int HealthCounter;
    public float FadeTime = 1f;

    private vThirdPersonController _playerController;
    private Vector3 PlayerStartPosition;

    void Start()
    {
        // In a level the rewarded video pays out here instead of in the menu.
        ADSManager.instance._gameManager = this;
        ADSManager.instance._menuManager = null;

        HealthCounter = PlayerPrefs.GetInt("PHealth");

        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
        PlayerStartPosition = _playerController.transform.position;
    }

    public void CubeCollected()
    {
        CubesCounter++;
        SoundManager.instance.CollectCubeSFX();
    }

    public void KeyPickUp()
    {
        KeyCollected = true;
        SoundManager.instance.CollectCubeSFX();
    }

    public void DisableInput()
    {
        _playerController.enabled = false;
    }

    public void RemoveHealth()
    {
        HealthCounter--;
        PlayerPrefs.SetInt("PHealth", HealthCounter);
    }

    /// <summary>
    /// The video is watched from the failed panel, so the panel hides and the player respawns.
    /// </summary>
    public void RewardPlayer(int amount)
    {
        HealthCounter += amount;
        PlayerPrefs.SetInt("PHealth", HealthCounter);
        _FailedPanel.SetActive(false);
        DeathFadeIn();
    }

    public void DeathFadeIn()
    {
        StartCoroutine(RespawnPlayer());
    }

    IEnumerator RespawnPlayer()
    {
        yield return new WaitForSeconds(FadeTime);

        _playerController.transform.position = PlayerStartPosition;
        foreach (Renderer playerRenderer in _playerController.GetComponentsInChildren<Renderer>())
        {
            playerRenderer.enabled = true;
        }
        PlayerIsDead = false;
        _playerController.enabled = true;
        _playerController.verticalVelocity = 0;

        foreach (SpawnManager spawnManager in FindObjectsOfType<SpawnManager>())
        {
            spawnManager.RespawnObjects();
        }
    }

    public void NextLevelFadeIn()
    {
        StartCoroutine(SoundManager.instance.FadeSound());
        StartCoroutine(LoadNextLevel());
    }

    IEnumerator LoadNextLevel()
    {
        yield return new WaitForSeconds(FadeTime);

        // The active scene is "Level<N>"; the next one is N + 1.
        int nextLevel = int.Parse(SceneManager.GetActiveScene().name.Substring("Level".Length)) + 1;
        PlayerPrefs.SetInt("LevelToLoad", nextLevel);
        PlayerPrefs.SetInt("MaxUnlockedLvl", Mathf.Max(PlayerPrefs.GetInt("MaxUnlockedLvl"), nextLevel));
        SceneManager.LoadScene("LevelLoad");
    }
}
