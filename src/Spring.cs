/*
 * Tracks whether the player touches the spring through collisions; PerformLongJump calls
 * LongJump(true) on the controller of the object named "PlayerCharacter" only while touching and
 * while the controller reports being on a moving platform.
 */
using Invector.vCharacterController;
using UnityEngine;

public class Spring : MonoBehaviour
{
    private vThirdPersonController _playerController;
    private bool OnSpring;

    void Start()
    {
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
    }
    
    public void PerformLongJump()
    {
        if (_playerController != null && _playerController.IsOnMovingPlatform)
        {
            if (OnSpring)
            {
                _playerController.LongJump(true);
            }
        }
    }
    
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            OnSpring = true;
        }
    }

    private void OnCollisionExit(Collision other)
    {
        // Any collider leaving clears the flag, not only the player.
        OnSpring = false;
    }
}
