/*
 * Spawns pedestrians from a fixed set of objects when this object enters PedistrianPoint triggers,
 * and removes pedestrians that leave its trigger. activePedistrians counts the enabled ones, and
 * the coroutine checks it before EnablePedistrian picks an inactive object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PediController : MonoBehaviour
{
	public GameObject[] pediObjects;
	public int activePedistrians;
	[HideInInspector]
	public int pedistrianCounter;

	public float  waitTime;

	void Start ()
	{
	}

	void EnablePedistrian (PedistrianNode point)
	{
        
		// Takes the first inactive pedestrian; the coroutine only calls this while
		// activePedistrians is below the array length.
		for (int i = 0; i < pediObjects.Length; i++) {
			if (pediObjects [i].activeSelf == false) {
				pedistrianCounter = i;
				break;
			}
		}
		// The integer Random.Range(0, 10) gives 0 to 9. Even values send the pedestrian toward the
		// previous node and odd ones toward the next, about half each way.
		float rand = Random.Range (0, 10);
		if (rand % 2 == 0) {
			pediObjects [pedistrianCounter].GetComponent<PedistrianAI> ().direction = 0;
			pediObjects [pedistrianCounter].GetComponent<PedistrianAI> ().SetAgentDestination (point.previousNode.gameObject);
		} else {
			pediObjects [pedistrianCounter].GetComponent<PedistrianAI> ().direction = 1;
			pediObjects [pedistrianCounter].GetComponent<PedistrianAI> ().SetAgentDestination (point.nextNode.gameObject);
		}
		pediObjects [pedistrianCounter].GetComponent<PedistrianAI> ().state = PedistrianAI.State.PATROL;
		pediObjects [pedistrianCounter].transform.position = point.gameObject.transform.position;
		pediObjects [pedistrianCounter].transform.rotation = point.gameObject.transform.rotation;
		pediObjects [pedistrianCounter].SetActive (true);
		activePedistrians++;
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag ("PedistrianPoint")) {
			Debug.Log ("Entered in PediPoint");
			StartCoroutine (EnableAfterWait (col));
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.CompareTag ("Pedistrian")) {
			Debug.Log ("Ped Removed");
			col.gameObject.SetActive (false);
			activePedistrians--;
		}
	}

	IEnumerator EnableAfterWait (Collider col)
	{
		// A zero-second wait resumes on a later frame before the count is checked.
		yield return new WaitForSeconds (0);
		if ((pediObjects.Length > 0) && (activePedistrians < pediObjects.Length)) {
			EnablePedistrian (col.gameObject.GetComponent<PedistrianNode> ());
		}
		yield return new WaitForSeconds (0);
	}
}
