/*
 * Runs a tutorial as a chain of dialog panels: Start hides every panel, tap button and trigger,
 * disables all touch controls with their sprites shown, then starts the first dialog. Each
 * ContinueOnTap method plays a click and starts a coroutine that hides the current panel, shows
 * the next and, after delays, unlocks some controls and reveals the next tap button. After the
 * sixth tap the in-level triggers come on and other scripts call the Show/Hide panel methods.
 * Update watches three public flags and, when all are true, clears the triggers and shows the
 * final panel, whose button loads LevelLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class TutorialManager : MonoBehaviour
{
    [Header("Global Vars")]
    public bool TutoCubeCollected;
    public bool TutoKeyCollected;
    public bool TutoDoorExited;

    [Header("Play Buttons")]
    public TouchButton RightButton;
    public TouchButton LeftButton;
    public TouchButton UpButton;
    public TouchButton DownButton;
    public TouchButton SpinRightButton;
    public TouchButton SpinLeftButton;
    public TouchButton JumpButton;
    
    [Header("Buttons Sprites")]
    public GameObject RightButtonSprite;
    public GameObject LeftButtonSprite;
    public GameObject UpButtonSprite;
    public GameObject DownButtonSprite;
    public GameObject SpinRightButtonSprite;
    public GameObject SpinLeftButtonSprite;
    public GameObject JumpButtonSprite;
    
    [Header("Tuto Buttons")]
    public Button TaptocontinueOne;
    public Button TaptocontinueTwo;
    public Button TaptocontinueThree;
    public Button TaptocontinueFour;
    public Button TaptocontinueFive;
    public Button TaptocontinueSix;
    public Button TaptoPlay;

    [Header("Panels")]
    public GameObject TutoDialogOne;
    public GameObject TutoDialogTwo;
    public GameObject TutoDialogThree;
    public GameObject TutoDialogFour;
    public GameObject TutoDialogFive;
    public GameObject TutoDialogSix;
    public GameObject TutoDialogVines;
    public GameObject TutoDialogMoveVines;
    public GameObject TutoDialogDoor;
    public GameObject TutoDialogCube;
    public GameObject TutoDialogFinal;

    [Header("In Platform Objects")]
    public GameObject VinesTriggerObject;
    public GameObject MoveOnVinesTriggerObject;
    public GameObject OpenDoorTrigger;
    public GameObject CubeKeyTrigger;


    void Start()
    {
        // GameFirstPlay is stored as 1 as soon as the tutorial scene starts, before any step is
        // completed.
        PlayerPrefs.SetInt("GameFirstPlay",1);

        TaptocontinueOne.gameObject.SetActive(false);
        // The first three tap buttons are also given a disabled image; their coroutines activate
        // the object first and enable the image only after a delay, so the button stays invisible
        // for that wait.
        TaptocontinueOne.image.enabled = false;
        TutoDialogOne.SetActive(false);

        TaptocontinueTwo.gameObject.SetActive(false);
        TaptocontinueTwo.image.enabled = false;
        TutoDialogTwo.SetActive(false);

        TaptocontinueThree.gameObject.SetActive(false);
        TaptocontinueThree.image.enabled = false;
        TutoDialogThree.SetActive(false);

        // Tap buttons four to six keep their image enabled, so they appear as soon as their
        // coroutine activates them.
        TaptocontinueFour.gameObject.SetActive(false);        
        TutoDialogFour.SetActive(false);

        TaptocontinueFive.gameObject.SetActive(false);        
        TutoDialogFive.SetActive(false);

        TaptocontinueSix.gameObject.SetActive(false);        
        TutoDialogSix.SetActive(false);

        TutoDialogVines.SetActive(false);
        VinesTriggerObject.SetActive(false);
        TutoDialogMoveVines.SetActive(false);
        MoveOnVinesTriggerObject.SetActive(false);
        OpenDoorTrigger.SetActive(false);
        TutoDialogDoor.SetActive(false);
        TutoDialogCube.SetActive(false);
        TutoDialogFinal.SetActive(false);

        TaptoPlay.gameObject.SetActive(false);

        // Every touch control starts disabled with its sprite shown; the step coroutines hide the
        // sprite and enable the control together.
        RightButton.enabled = false;
        LeftButton.enabled = false;
        UpButton.enabled = false;
        DownButton.enabled = false;
        SpinRightButton.enabled = false;
        SpinLeftButton.enabled = false;
        JumpButton.enabled = false;

        RightButtonSprite.SetActive(true);
        LeftButtonSprite.SetActive(true);
        UpButtonSprite.SetActive(true);
        DownButtonSprite.SetActive(true);
        SpinRightButtonSprite.SetActive(true);
        SpinLeftButtonSprite.SetActive(true);
        JumpButtonSprite.SetActive(true);

        StartCoroutine(BeginStartCoroutine());
    }

    void Update()
    {
        // Starts FinalCoroutine in any frame where all three flags are true.
        if (TutoCubeCollected == true && TutoKeyCollected == true && TutoDoorExited == true)
        {
            StartCoroutine(FinalCoroutine());
        }
    }

    IEnumerator BeginStartCoroutine()
    {
        // Waits 2 s before the first dialog, then 10 s more before its tap button's image shows,
        // 12 s after Start.
        yield return new WaitForSeconds(2f);
        TutoDialogOne.SetActive(true);
        TaptocontinueOne.gameObject.SetActive(true);
        yield return new WaitForSeconds(10f);
        TaptocontinueOne.image.enabled = true;
    }

    IEnumerator FinalCoroutine()
    {
        // The four in-level triggers are removed at once; the final panel and play button appear 4
        // s later.
        Destroy(VinesTriggerObject);
        Destroy(MoveOnVinesTriggerObject);
        Destroy(OpenDoorTrigger);
        Destroy(CubeKeyTrigger);

        yield return new WaitForSeconds(4f);
        TutoDialogFinal.SetActive(true);
        TaptoPlay.gameObject.SetActive(true);
    }

    public void ContinueOnTapOne()
    {
        SoundManager.instance.Button01SFX();
        StartCoroutine(TextTwoCoroutine());
    }

    IEnumerator TextTwoCoroutine()
    {
        TaptocontinueOne.gameObject.SetActive(false);
        TutoDialogOne.SetActive(false);
        TutoDialogTwo.SetActive(true);
        TaptocontinueTwo.gameObject.SetActive(true);

        // Dialog two's tap button becomes visible 10 s after tap one.
        yield return new WaitForSeconds(10f);
        TaptocontinueTwo.image.enabled = true;
    }

    public void ContinueOnTapTwo()
    {
        SoundManager.instance.Button01SFX();
        StartCoroutine(TextThreeCoroutine());
    }
    IEnumerator TextThreeCoroutine()
    {
        TaptocontinueTwo.gameObject.SetActive(false);
        TutoDialogTwo.SetActive(false);
        TutoDialogThree.SetActive(true);
        TaptocontinueThree.gameObject.SetActive(true);

        // Dialog three's tap button becomes visible after only 3 s.
        yield return new WaitForSeconds(3f);
        TaptocontinueThree.image.enabled = true;
    }

    public void ContinueOnTapThree()
    {
        SoundManager.instance.Button01SFX();
        StartCoroutine(TextFourCoroutine());
    }
    IEnumerator TextFourCoroutine()
    {
        TaptocontinueThree.gameObject.SetActive(false);
        TutoDialogThree.SetActive(false);
        TutoDialogFour.SetActive(true);

        // Left and right unlock 1 s after the tap; the next tap button appears 5 s later, 6 s
        // after the tap.
        yield return new WaitForSeconds(1f);
        RightButtonSprite.SetActive(false);
        LeftButtonSprite.SetActive(false);
        RightButton.enabled = true;
        LeftButton.enabled = true;

        yield return new WaitForSeconds(5f);
        TaptocontinueFour.gameObject.SetActive(true);
    }

    public void ContinueOnTapFour()
    {
        SoundManager.instance.Button01SFX();
        StartCoroutine(TextFiveCoroutine());
    }
    IEnumerator TextFiveCoroutine()
    {
        TaptocontinueFour.gameObject.SetActive(false);
        TutoDialogFour.SetActive(false);
        TutoDialogFive.SetActive(true);

        // Jump unlocks 1 s after the tap, and the next tap button 3 s after that.
        yield return new WaitForSeconds(1f);
        JumpButtonSprite.SetActive(false);
        JumpButton.enabled = true;

        yield return new WaitForSeconds(3f);
        TaptocontinueFive.gameObject.SetActive(true);
    }

    public void ContinueOnTapFive()
    {
        SoundManager.instance.Button01SFX();
        StartCoroutine(TextSixCoroutine());
    }
    IEnumerator TextSixCoroutine()
    {
        TaptocontinueFive.gameObject.SetActive(false);
        TutoDialogFive.SetActive(false);
        TutoDialogSix.SetActive(true);

        // Up, down and both spin controls unlock together after 1 s; the sixth tap button appears
        // 4 s after the tap.
        yield return new WaitForSeconds(1f);
        SpinRightButtonSprite.SetActive(false);
        SpinLeftButtonSprite.SetActive(false);
        UpButtonSprite.SetActive(false);
        DownButtonSprite.SetActive(false);
        UpButton.enabled = true;
        DownButton.enabled = true;
        SpinRightButton.enabled = true;
        SpinLeftButton.enabled = true;

        yield return new WaitForSeconds(3f);
        TaptocontinueSix.gameObject.SetActive(true);
    }

    /// <summary>
    /// Last step has no coroutine: it closes dialog six and activates the vines, move-on-vines and
    /// door triggers; CubeKeyTrigger is set neither here nor in Start, so it keeps its scene state.
    /// </summary>
    public void ContinueOnTapSix()
    {
        SoundManager.instance.Button01SFX();
        TaptocontinueSix.gameObject.SetActive(false);
        TutoDialogSix.SetActive(false);
        VinesTriggerObject.SetActive(true);
        MoveOnVinesTriggerObject.SetActive(true);
        OpenDoorTrigger.SetActive(true);
    }

    /// <summary>
    /// Each Show/Hide pair only toggles its panel, so repeated calls from a trigger every physics
    /// step are harmless.
    /// </summary>
    public void ShowVinesPanel()
    {
        TutoDialogVines.SetActive(true);
    }

    public void HideVinesPanel()
    {
        TutoDialogVines.SetActive(false);
    }

    public void ShowMoveOnVinesPanel()
    {
        TutoDialogMoveVines.SetActive(true);
    }

    public void HideMoveOnVinesPanel()
    {
        TutoDialogMoveVines.SetActive(false);
    }

    public void ShowDoorPanel()
    {
        TutoDialogDoor.SetActive(true);
    }

    public void HideDoorPanel()
    {
        TutoDialogDoor.SetActive(false);
    }

    public void ShowCubePanel()
    {
        TutoDialogCube.SetActive(true);
    }

    public void HideCubePanel()
    {
        TutoDialogCube.SetActive(false);
    }

    /// <summary>
    /// Loads the LevelLoad scene by name, which must be in the build's scene list.
    /// </summary>
    public void TutoPlayButton()
    {
        SoundManager.instance.Button01SFX();
        SceneManager.LoadScene("LevelLoad");
    }
}
