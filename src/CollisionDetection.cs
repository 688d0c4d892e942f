/*
 * Logs every collision this object's collider receives, plus a second message when the other
 * object is tagged good.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

	public void Start () {
	
	}
	
	public void Update () {
	
	}

    public void OnCollisionEnter(Collision coll)
    {
           
        Debug.Log("bumm");
       string  _colTag = coll.transform.tag;

        if (_colTag == "good")
            Debug.Log("Goood");

    }
}
