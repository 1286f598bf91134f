/*
 * Forwards left and right UI button presses to the RotateLevel component found on the Rotate_Level
 * object at Start.
 */
using UnityEngine;

public class BTNController : MonoBehaviour
{
    private RotateLevel _rotateLevel;

    void Start()
    {
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
    }

    public void RotateLeft()
    {
        _rotateLevel.RLeft();
    }

    public void RotateRight()
    {
        _rotateLevel.RRight();
    }    
}
