using UnityEngine;

public class HitDragObj : MonoBehaviour {

    public HitDragObj()
    {

    }

    // Use this for initialization
    void Start () {


    }
	
	// Update is called once per frame
	void Update () {



    }


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag.Equals("Player2"))
        {
            // Inside a collision callback deltaTime is the fixed step. At 0.02 s this object moves
            // 20 units back and the other moves 10.
            transform.Translate(-Vector3.forward * 1000 * Time.deltaTime);
            col.gameObject.transform.Translate(-Vector3.forward * 500 * Time.deltaTime);
        }
    }
}
