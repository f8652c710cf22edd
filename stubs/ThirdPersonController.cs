// Stand-in for Opsive's Third Person Controller: the character controller itself is not rebuilt.
// Events are printed, the controller is a plain component, and the respawner moves its object.
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public static class EventHandler
    {
        public static void ExecuteEvent<T>(object obj, string eventName, T arg1)
        {
            Debug.Log("[event] " + eventName + "(" + arg1 + ") on " + obj);
        }
    }

    public class RigidbodyCharacterController : MonoBehaviour { }

    public class CharacterRespawner : MonoBehaviour
    {
        public Transform loc;

        /// <summary>Moves the character to loc's position and rotation.</summary>
        public void Spawn()
        {
            transform.position = loc.position;
            transform.rotation = loc.rotation;
        }
    }
}
