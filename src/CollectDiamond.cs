/*
 * When a collider named PlayerCharacter enters the trigger, tells the GameManager, looked up by
 * name at Start, to fade to the next level.
 */
using UnityEngine;

public class CollectDiamond : MonoBehaviour
{
    private GameManager _gameManager;
    
    void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void OnTriggerEnter (Collider plyr)
    {
        if(plyr.gameObject.name == ("PlayerCharacter"))
        {
            _gameManager.NextLevelFadeIn();
        }
    }
}
