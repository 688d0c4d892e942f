using UnityEngine;

/// <summary>
/// The camera eases to its target's pose by speed a frame and shows the cracked-screen overlay
/// while the BrokenScreen event runs.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {

	public Transform target;
	public float speed;
	public GameObject brokenScreen;

	public void Update () {
		transform.position = Vector3.Lerp(transform.position, target.position, speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, speed);
	}

	public void BrokenScreen(bool show)
	{
		brokenScreen.SetActive(show);
	}
}
