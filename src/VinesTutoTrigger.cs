/*
 * Shows the vines tutorial panel while any collider stays in this trigger and the level faces
 * Front, hiding it when the level turns away or the collider leaves.
 */
using UnityEngine;

public class VinesTutoTrigger : MonoBehaviour
{
    private TutorialManager _tutorialManager;
    private RotateLevel _rotateLevel;

    void Start()
    {
        _tutorialManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
    }

    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        // Checked on every physics step, so rotating the level while inside swaps the panel
        // straight away.
        if (_rotateLevel.PlatformDirection == "Front")
        {
            _tutorialManager.ShowVinesPanel();
        }
        else
        {
            _tutorialManager.HideVinesPanel();
        }
        
    }
    
    void OnTriggerExit(Collider other)
    {
        _tutorialManager.HideVinesPanel();
    }
}
