// Stand-in for the ragdoll helper: ragdolled switches the Animator off and the child Rigidbodies
// to physics, and back, and prints it.
using UnityEngine;

public class RagdollHelper : MonoBehaviour
{
    bool isRagdolled;

    public bool ragdolled
    {
        get { return isRagdolled; }
        set
        {
            isRagdolled = value;
            GetComponent<Animator>().enabled = !value;
            foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) body.isKinematic = !value;
            Debug.Log("[ragdoll] " + name + (value ? " ragdolled" : " not ragdolled"));
        }
    }
}
