// Stand-in for the Invector third-person controller: only what the game's scripts call.
using UnityEngine;

namespace Invector.vCharacterController
{
    /// <summary>
    /// Plain character state that the host sets; no movement physics.
    /// </summary>
    public class vThirdPersonController : vMonoBehaviour
    {
        public Vector3 input;
        public bool isGrounded;
        public bool isInAirborne;
        public bool isJumping;
        public float verticalVelocity;
        public float longJumpSpeed = 10f;
        public bool AllowCasting;
        public bool IsFalling;
        public string PlayerDirection;
        public bool LockZMovement;
        public bool IsOnMovingPlatform;

        public Animator animator
        {
            get { return GetComponent<Animator>(); }
        }

        public void LongJump(bool value)
        {
            if (value)
            {
                isJumping = true;
                isInAirborne = true;
                isGrounded = false;
                verticalVelocity = longJumpSpeed;
            }
        }
    }
}
