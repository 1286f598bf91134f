/*
 * Bounces the player: any collision with an object tagged Player calls LongJump(true) on the
 * controller of the object named PlayerCharacter, which is looked up at Start.
 */
using UnityEngine;
using Invector.vEventSystems;
using Invector.vCharacterController;
using UnityEngine.AI;

public class PingPong : MonoBehaviour
{
    private vThirdPersonController _playerController;
    void Start()
    {
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            _playerController.LongJump(true);
        }
    }
}
