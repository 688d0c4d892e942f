using UnityEngine;

/// <summary>
/// The visible ship model eases after the player's ship by speed a frame.
/// </summary>
public class modelPhantom : MonoBehaviour {

	public Transform target;
	public float speed;

	public void Update () {
		transform.position = Vector3.Lerp(transform.position, target.position, speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, speed);
	}
}
