/*
 * Spins this object about its y axis at spinSpeed degrees per second.
 */
using UnityEngine;

public class RotateContinuously : MonoBehaviour
{
    public int spinSpeed = 30;

    void Update()
    {
        transform.Rotate(0, spinSpeed * Time.deltaTime, 0);
    }
}
