/*
 * Logs which of five humanoid bones the Animator can resolve at Start. It ragdolls the object
 * through its RagdollHelper when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class GetBones : MonoBehaviour
{
    Animator anim;

    int i;
    public Vector3 tempBone;
    public GameObject tempBoneObject;

    void Start()
    {
        anim = GetComponent<Animator>();

        if (anim.GetBoneTransform(HumanBodyBones.LeftUpperArm))
        {
            Debug.Log("Found " + i);
        }
        // The counter advances whether or not a bone is found, so each logged number names a bone:
        // 0 for the left upper arm through 4 for the left foot.
        i++;

        if (anim.GetBoneTransform(HumanBodyBones.RightHand))
        {
            Debug.Log("Found " + i);
        }
        i++;
        if (anim.GetBoneTransform(HumanBodyBones.Head))
        {
            Debug.Log("Found " + i);
        }
        i++;
        if (anim.GetBoneTransform(HumanBodyBones.Neck))
        {

            Debug.Log("Found " + i);
        }
        i++;

        if (anim.GetBoneTransform(HumanBodyBones.LeftFoot))
        {
            Debug.Log("Found " + i);
        }
        i++;

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            RagdollHelper ragdollHelper = GetComponent<RagdollHelper>();
            ragdollHelper.ragdolled = true;
        }
    }
}
