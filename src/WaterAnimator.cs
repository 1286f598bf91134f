/*
 * Scrolls the main texture of this renderer's material at speedX and speedY per second, starting
 * from the material's current offset.
 */
using UnityEngine;

public class WaterAnimator : MonoBehaviour
{
    public float speedX = 0.1f;
    public float speedY = 0.1f;

    private float curX;
    private float curY;

    // Use this for initialization
    void Start()
    {
        curX = GetComponent<Renderer>().material.mainTextureOffset.x;
        curY = GetComponent<Renderer>().material.mainTextureOffset.y;
    }

    void FixedUpdate()
    {
        // Offsets grow without limit; at 0.1 per second the texture shifts one full repeat every
        // 10 seconds.
        curX += Time.deltaTime * speedX;
        curY += Time.deltaTime * speedY;
        // Update current offset
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(curX, curY));
    }
}
