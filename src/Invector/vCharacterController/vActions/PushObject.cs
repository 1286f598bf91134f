/*
 * Plays a push animation when the player walks sideways into a "Pushable" trigger while facing it.
 * Update recomputes IsMoving each frame and clears the push state whenever it is false. The
 * trigger callbacks start the animation once per push and reset it on exit. Start must cache the
 * controller and PlayerHandle from the same GameObject before Update runs.
 */
using UnityEngine;
using Invector;
using Invector.vCharacterController;

namespace Invector.vCharacterController.vActions
{
    [vClassHeader("Generic Animation", "Use this script to trigger a simple animation.")]
    public class PushObject : vMonoBehaviour
    {
        #region Variables

        private vThirdPersonController _playerController;
        private PlayerHandle _playerHandle;

        private bool isPushing;
        private bool IsMoving;

        public string animationClip;

        #endregion

        #region Trigger Functions

        protected virtual void Start()
        {
            _playerController = GetComponent<vThirdPersonController>();
            _playerHandle = GetComponent<PlayerHandle>();
        }

        private void Update()
        {
            // Moving means non-zero horizontal input, not jumping, and PlayerHandle reporting a
            // pushable ahead.
            IsMoving = _playerController.input.x != 0 && !_playerController.isJumping && _playerHandle.IsFacingPushable;
            if(!IsMoving)
            {
                _playerController.animator.SetBool("IsPushing", false);
                isPushing = false;
            }
        }

        private void OnTriggerStay(Collider Other)
        {
            // The isPushing guard stops the cross-fade from restarting on every physics step while
            // contact lasts.
            if (Other.gameObject.tag == "Pushable" && IsMoving && !isPushing)
            {
                isPushing = true;
                PlayAnimation();
                _playerController.animator.SetBool("IsPushing", true);
            }
        }

        private void OnTriggerExit(Collider Other)
        {
            if(Other.gameObject.tag == "Pushable")
            {
                isPushing = false;
                _playerController.animator.SetBool("IsPushing", false);
            }
        }

        public virtual void PlayAnimation()
        {
            // Blends into the animator state named by animationClip with a 0.1 transition.
            _playerController.animator.CrossFade(animationClip, 0.1f);
        }

        #endregion
    }
}
