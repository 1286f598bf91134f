/*
 * Pivot that turns the level a quarter turn about y. Rotate subtracts 90 from the current yaw for
 * Right or adds 90 for Left, drops any x and z tilt, and tweens there with DOTween over Duration
 * seconds. When the tween ends, it calls RotateLevel.OnRotateComplete.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class RotPoint : MonoBehaviour
{
    public RotateLevel _rotateLevel;
    public float Duration = .75f;
    public void Rotate(RotateDirection direction)
    {
        Vector3 currentRotation = gameObject.transform.rotation.eulerAngles;
        switch (direction)
        {
            case RotateDirection.Right:
                currentRotation = new Vector3(0, currentRotation.y - 90, 0);
                break;
            case RotateDirection.Left:
                currentRotation = new Vector3(0, currentRotation.y + 90, 0);
                break;
        }
        // For example, a yaw of 90 with Right tweens to 0.
        gameObject.transform.DORotate(currentRotation, Duration).OnComplete(() =>
        {
            _rotateLevel.OnRotateComplete();

        });

    }
}
