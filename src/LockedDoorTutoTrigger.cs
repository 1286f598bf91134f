/*
 * The locked-door tutorial dialog shows when something enters this trigger while the door is
 * closed and the level faces Front; it hides in every other case and on exit.
 */
using UnityEngine;

public class LockedDoorTutoTrigger : MonoBehaviour
{

    // ############### privates ############### 
    private RotateLevel _rotateLevel;

    // ############### publics ############### 
    public DoorState _doorState;
    public GameObject TutoPanelDialog;



    // Start is called before the first frame update
    void Start()
    {
        _rotateLevel =  GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
    }

    void OnTriggerEnter(Collider other)
    {
        // This check runs only on entry, so rotating the level or opening the door while still
        // inside leaves the dialog as it was.
        if(_doorState.IsDoorOpen == false)
        {
            if(_rotateLevel.PlatformDirection == "Front")
            {
                TutoPanelDialog.SetActive(true);
            }
            else
            {
                TutoPanelDialog.SetActive(false);
            }
        }
        else
        {
            TutoPanelDialog.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        TutoPanelDialog.SetActive(false);
    }
}
