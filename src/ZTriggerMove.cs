/*
 * Unlocks the player's z movement while the player is inside this trigger and locks it again on
 * exit. An open zone (CloseZone false) also snaps the player's z to EntryPointButtom when the
 * player faces Back, or to EntryPointTop when facing Front.
 */
using Invector.vCharacterController;
using UnityEngine;

public class ZTriggerMove : MonoBehaviour
{
    private vThirdPersonController _playerController;
    public bool CloseZone;
    public GameObject EntryPointButtom;
    public GameObject EntryPointTop;
    
    void Start()
    {
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
    }
    
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (CloseZone)
            {
                _playerController.LockZMovement = false;
            }
            else
            {
                _playerController.LockZMovement = false;
                
                // An unassigned entry point fails the check and skips the snap; any other facing
                // direction also leaves z alone.
                if (_playerController.PlayerDirection == "Back" && EntryPointButtom)
                {
                    _playerController.transform.position = new Vector3(_playerController.transform.position.x,
                        _playerController.transform.position.y, EntryPointButtom.transform.position.z);
                }
                else if (_playerController.PlayerDirection == "Front" && EntryPointTop)
                {
                    _playerController.transform.position = new Vector3(_playerController.transform.position.x,
                        _playerController.transform.position.y, EntryPointTop.transform.position.z);
                }
            }
        }
    }
    
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Locks again on exit in both closed and open zones.
            _playerController.LockZMovement = true;
        }
    }
}
