/*
 * Static helper whose DrawLine call returns without drawing or changing anything.
 */
using UnityEngine;

namespace Invector
{
    public static class vDebug
    {
        public static void DrawLine(Vector3 origin, Vector3 destination, float lineWidth = 0.01f)
        {
        }
    }
}
