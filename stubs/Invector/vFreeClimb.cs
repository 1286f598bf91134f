// Stand-in for the Invector third-person controller: only what the game's scripts call.
using UnityEngine;

namespace Invector.vCharacterController.vActions
{
    public class vFreeClimb : vMonoBehaviour
    {
        [System.Serializable]
        public class vDragInfo
        {
            public bool inDrag;
        }

        public vDragInfo dragInfo = new vDragInfo();
    }
}
