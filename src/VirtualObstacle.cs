/*
 * When the player enters this trigger, moves the object named "PlayerCharacter" so its z matches
 * MoveTo while keeping its x and y.
 */
using Invector.vCharacterController;
using UnityEngine;

public class VirtualObstacle : MonoBehaviour
{
    private vThirdPersonController _playerController;
    public Transform MoveTo;

    void Start()
    {
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Only z changes, so the player stays at the same height and horizontal position.
            Vector3 newPos = _playerController.transform.position;
            newPos.z = MoveTo.position.z;
            _playerController.transform.position = newPos;
        }
    }
}
