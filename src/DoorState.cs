/*
 * Plays the door's DoorOpen animation and records that the door is open.
 */
using UnityEngine;

public class DoorState : MonoBehaviour
{
    public bool IsDoorOpen;

    public void PlayDoorAnim()
    {
        GetComponent<Animator>().Play("DoorOpen");
        IsDoorOpen = true;
    }
}
