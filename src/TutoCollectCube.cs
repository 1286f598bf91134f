/*
 * Marks the tutorial cube as collected on TutorialManager when an object named PlayerCharacter
 * enters this trigger; other colliders are ignored.
 */
using UnityEngine;

public class TutoCollectCube : MonoBehaviour
{

    // ############### publics ############### 
    [Header("To Assign :")]
    public TutorialManager _tutorialManager;

    void OnTriggerEnter(Collider plyr)
    {
        if(plyr.gameObject.name == "PlayerCharacter")
        {
            _tutorialManager.TutoCubeCollected = true;
        }
    }
}
