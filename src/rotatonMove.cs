using UnityEngine;

/// <summary>
/// Turns the player around the tunnel's axis while the screen is held: the left half one way,
/// the right half the other.
/// </summary>
public class rotatonMove : MonoBehaviour {

	public float rotSpeed;
	public float sensitivity;
	// 1, or -1 while the Inverse event runs.
	public int inversion = 1;

	public void Start () {
		sensitivity = PlayerPrefs.GetFloat("sens", 1);
	}

	public void Update () {
		if (Input.GetMouseButton(0)) {
			float side = Input.mousePosition.x < Screen.width / 2 ? 1 : -1;
			transform.Rotate(0, 0, side * rotSpeed * sensitivity * inversion * Time.deltaTime);
		}
	}
}
