/*
 * Runs a push button that drives two platforms. While a collider stays in the trigger, both
 * platforms move toward their end points at Speed. Once it leaves, they return to their start
 * points at twice that speed. In both directions movement begins only after waitingTimer, which
 * enter and exit reset, reaches waitingTimeBeforeMoving. The button plays a down or up clip, and
 * _EnableContainer is shown only while the trigger is occupied.
 */
using UnityEngine;

public class MoveOnPush : MonoBehaviour
{
    public Transform PlatformToMove1;
    public Transform PlatformToMove2;
    public Transform StartPosition1;
    public Transform EndPosition1;

    public Transform StartPosition2;
    public Transform EndPosition2;

    public float Speed = 3f;
    public float waitingTimeBeforeMoving = 1f;
    public bool MoveForward;
    private float waitingTimer;
    Animator _TheAnimator;
    public bool IsPushed;
    public GameObject _EnableContainer;

    void Start()
    {
        _TheAnimator = GetComponent<Animator>();
        // The animator stays off until the first trigger entry, so no clip plays at start.
        _TheAnimator.enabled = false;
        _EnableContainer.SetActive(false);
    }
    void Update()
    {
        if(MoveForward)
        {
            // The timer grows by a fixed 0.02 per frame, not by elapsed time, so the default wait
            // of 1 lasts 50 frames at any frame rate.
            waitingTimer += 0.02f;
            if (waitingTimer >= waitingTimeBeforeMoving)
            {
                PlatformToMove1.position = Vector3.MoveTowards(PlatformToMove1.position, EndPosition1.position,Speed * Time.deltaTime);
                PlatformToMove2.position = Vector3.MoveTowards(PlatformToMove2.position, EndPosition2.position,Speed * Time.deltaTime);
            }

        }
        else
        {
            waitingTimer += 0.02f;
            if (waitingTimer >= waitingTimeBeforeMoving)
            {
                PlatformToMove1.position = Vector3.MoveTowards(PlatformToMove1.position, StartPosition1.position,(Speed * 2) * Time.deltaTime);
                PlatformToMove2.position = Vector3.MoveTowards(PlatformToMove2.position, StartPosition2.position, (Speed * 2) * Time.deltaTime);
            }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        waitingTimer = 0;
        // IsPushed keeps the down clip from restarting on each entry until an exit clears it.
        if (!IsPushed == true)
        {
            _TheAnimator.enabled = true;
            IsPushed = true;
            _TheAnimator.Play("PushButtonDown");
            _EnableContainer.SetActive(true);
        }
    }

    void OnTriggerStay(Collider Other)
    {
        MoveForward = true;
        _EnableContainer.SetActive(true);
        if (!IsPushed == true)
        {
            _TheAnimator.enabled = true;
            _TheAnimator.Play("PushButtonDown");
        }
    }

    void OnTriggerExit(Collider Other)
    {
        MoveForward = false;
        IsPushed = false;
        waitingTimer = 0;
        _TheAnimator.Play("PushButtonUp");
        _EnableContainer.SetActive(false);
    }
    /// <summary>
    /// These two callbacks need a Renderer on this object; disabling the component pauses Update
    /// while it is off screen.
    /// </summary>
    void OnBecameInvisible()
    {
        this.enabled = false;
    }

    void OnBecameVisible()
    {
        this.enabled = true;
    }
}
