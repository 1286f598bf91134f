/*
 * Opens the tutorial door and shows the door panel when something enters this trigger while the
 * level faces Front; the panel hides on exit.
 */
using UnityEngine;

public class OpenDoorTutoTrigger : MonoBehaviour
{
    // ############### privates ############### 
    private RotateLevel _rotateLevel;
    private TutorialManager _tutorialManager;

    // ############### publics ############### 
    public DoorState _doorState;

    // Start is called before the first frame update
    void Start()
    {
        _rotateLevel =  GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
        _tutorialManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();

    }

    void OnTriggerEnter(Collider other)
    {
        // A closed door plays its open animation and door sound before the panel appears, while an
        // already open door only shows the panel. If the level faces another way, entering changes
        // nothing.
        if(_doorState.IsDoorOpen == false)
        {
            if(_rotateLevel.PlatformDirection == "Front")
            {
                _doorState.PlayDoorAnim();
                SoundManager.instance.OpenDoorSFX();
                _tutorialManager.ShowDoorPanel();
            }        
        }
        else
            {
                if(_rotateLevel.PlatformDirection == "Front")
                {
                    _tutorialManager.ShowDoorPanel();
                }
            }        

    }

    void OnTriggerExit(Collider other)
    {
        _tutorialManager.HideDoorPanel();
    }
}
