using UnityEngine;

/// <summary>
/// The camera eases to its target's pose by speed a frame, as the ship model does, and shows the
/// cracked-screen overlay while the BrokenScreen event runs.
/// </summary>
public class CameraSmoothFollow : modelPhantom {

	public GameObject brokenScreen;

	public void BrokenScreen(bool show)
	{
		brokenScreen.SetActive(show);
	}
}
