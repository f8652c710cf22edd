/*
 * Passes the inspector-set destination list to the behavior tree's WayPoints variable in Awake.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using System.Collections.Generic;

public class PublicController : MonoBehaviour
{
	public BehaviorTree behaviourTree;

	public List<GameObject> destinationList;

	void Awake ()
	{
		behaviourTree.SetVariableValue ("WayPoints", destinationList);
	}
}
