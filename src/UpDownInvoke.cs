/*
 * Drives an UpDownMove and an Animator from player collisions. The Animator stays disabled until
 * the first player contact. Entering plays a pressed-down animation, staying tells the mover its
 * direction and to move, and leaving stops it, turns rotation correction back on and plays the
 * matching release animation. Up_Direction chooses between the Up and Down animation pairs and the
 * direction handed to the mover.
 */
using UnityEngine;

public class UpDownInvoke : MonoBehaviour
{
    public UpDownMove _upDownMove;
    public bool Up_Direction = false;
    public Animator _TheAnimator;
    private void Start()
    {
        _TheAnimator.enabled = false;
    }

    private void OnCollisionEnter(Collision Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            _TheAnimator.enabled = true;
            if (Up_Direction)
            {
                _TheAnimator.Play("UpDownUp_Down");
            }
            else
            {
                _TheAnimator.Play("UpDownDown_Down");
            }
        }
    }

    /// <summary>
    /// Runs every physics step while the player stays; UpDownMove.Update recomputes Rot_Correction
    /// from StartMoving each frame, so StartMoving is the flag that decides behaviour.
    /// </summary>
    private void OnCollisionStay(Collision Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            if (Up_Direction)
            {
                _upDownMove.IsUpDirection = true;
            }
            else
            {
                _upDownMove.IsUpDirection = false;
            }
            _upDownMove.StartMoving = true;
            _upDownMove.Rot_Correction = false;
        }
    }

    private void OnCollisionExit(Collision Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            _upDownMove.StartMoving = false;
            _upDownMove.Rot_Correction = true;
            if (Up_Direction)
            {
                _TheAnimator.Play("UpDownUp_Up");
            }
            else
            {
                _TheAnimator.Play("UpDownDown_Up");
            }
        }
    }
}
