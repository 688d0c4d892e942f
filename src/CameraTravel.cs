/*
 * Snapshots the object's start position, rotation and name as a named camera destination.
 */
using UnityEngine;

public class CameraTravel : MonoBehaviour {

    public Vector3 pos;
    public Quaternion rot;

    public string myName;

    public void Start()
    {
        pos = transform.position;
        rot = transform.rotation;
        myName = transform.name;
       
    }

}
