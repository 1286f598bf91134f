/*
 * Copies StickTo's world position onto this object every frame, leaving rotation unchanged.
 */
using UnityEngine;

public class StickToObject : MonoBehaviour
{
    public Transform StickTo;
    void Update()
    {
        transform.position = StickTo.position;
    }
}
