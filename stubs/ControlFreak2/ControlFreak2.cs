// Stand-in for Control Freak 2: only what the game's scripts call.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Input.GetKeyDown(key);
        }
    }

    public class TouchButton : MonoBehaviour
    {
    }
}
