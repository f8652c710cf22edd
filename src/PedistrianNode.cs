using UnityEngine;

/// <summary>
/// A point of the pedestrians' path, linked to its neighbours.
/// </summary>
public class PedistrianNode : MonoBehaviour
{
    public PedistrianNode previousNode, nextNode;
}
