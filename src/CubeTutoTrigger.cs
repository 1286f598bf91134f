/*
 * While any collider stays in this trigger, the tutorial cube panel shows if the level faces Front
 * or Back and hides otherwise; leaving the trigger also hides it. The rotation and tutorial
 * components are found by scene object name in Start.
 */
using UnityEngine;

public class CubeTutoTrigger : MonoBehaviour
{
    // ############### privates ############### 
    private RotateLevel _rotateLevel;
    private TutorialManager _tutorialManager;


    // ############### publics ############### 
    public GameObject theCubeObj;
    public GameObject theKeyObj;


    // Start is called before the first frame update
    void Start()
    {
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
        _tutorialManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
    }

    void OnTriggerStay(Collider other)
    {
        // Unity's bool conversion is false for an unassigned or destroyed object, so once both
        // objects are gone the panel stays hidden.
        if (theCubeObj || theKeyObj)
        {
            if (_rotateLevel.PlatformDirection == "Front" || _rotateLevel.PlatformDirection == "Back")
            {
                _tutorialManager.ShowCubePanel();
            }
            else
            {
                _tutorialManager.HideCubePanel();
            }
        }
        else
            {
                _tutorialManager.HideCubePanel();
            }

    }

    void OnTriggerExit(Collider other)
    {
        _tutorialManager.HideCubePanel();
    }

}
