/*
 * On Awake, gives the assigned Rigidbody one random impulse: x and z between -0.1 and 0.25, and y
 * between MinYForce and MaxYForce.
 */
using UnityEngine;

public class RandomForce : MonoBehaviour
{
    public Rigidbody rb;
    public float MinYForce = 0.2f;
    public float MaxYForce = 0.25f;

    void Awake()
    {
        rb.AddForce(Random.Range(-0.1f, 0.25f), Random.Range(MinYForce, MaxYForce), Random.Range(-0.1f, 0.25f), ForceMode.Impulse);
    }
} 
