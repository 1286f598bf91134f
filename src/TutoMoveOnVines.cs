/*
 * While any collider stays in this trigger, the move-on-vines tutorial panel shows if the level
 * faces Front and hides otherwise; leaving always hides it. The check repeats every physics step,
 * so the panel follows level rotation.
 */
using UnityEngine;

public class TutoMoveOnVines : MonoBehaviour
{
    // ############### privates ############### 
    private TutorialManager _tutorialManager;
    private RotateLevel _rotateLevel;


    // Start is called before the first frame update
    void Start()
    {
        _tutorialManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
    }

    void OnTriggerStay(Collider other)
    {
        if(_rotateLevel.PlatformDirection == "Front")
        {
            _tutorialManager.ShowMoveOnVinesPanel();
        }
        else
        {
            _tutorialManager.HideMoveOnVinesPanel();
        }
    }
    void OnTriggerExit(Collider other)
    {
        _tutorialManager.HideMoveOnVinesPanel();
    }
}
