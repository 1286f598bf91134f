/*
 * Sets the tutorial's door-exited flag when any collider enters this trigger, without checking
 * what entered.
 */
using UnityEngine;

public class TutoGoToGame : MonoBehaviour
{
    // ############### publics ############### 
    [Header("Objects")]
    public TutorialManager _tutorialManager;

    void OnTriggerEnter(Collider other)
    {
        _tutorialManager.TutoDoorExited = true;


    }
}
