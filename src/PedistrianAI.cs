using UnityEngine;

/// <summary>
/// Walks a pedestrian to its node and on along the path: to the previous nodes for direction 0, to
/// the next ones for 1.
/// </summary>
public class PedistrianAI : MonoBehaviour
{
    public enum State { IDLE, PATROL }

    public State state;
    public int direction;
    public float speed = 1.5f;
    GameObject destination;

    public void SetAgentDestination(GameObject node)
    {
        destination = node;
    }

    void Update()
    {
        if (state != State.PATROL || destination == null)
            return;
        Vector3 toNode = destination.transform.position - transform.position;
        float stepLength = speed * Time.deltaTime;
        if (toNode.magnitude > stepLength)
        {
            transform.LookAt(destination.transform);
            transform.position += toNode.normalized * stepLength;
            return;
        }
        transform.position = destination.transform.position;
        PedistrianNode node = destination.GetComponent<PedistrianNode>();
        PedistrianNode following = direction == 0 ? node.previousNode : node.nextNode;
        destination = following == null ? null : following.gameObject;
    }
}
