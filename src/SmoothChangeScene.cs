/// <summary>
/// Fades a dark overlay image and the music together. Out darkens to opaque, mutes, then loads the
/// scene index it was given; In and InNoVolume clear the overlay while raising the volume to 1 or
/// 0.3. Each fade step cancels the opposite schedules, so a later fade takes over from an earlier
/// one.
/// </summary>
[System.Serializable]
public class SmoothChangeScene : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioSource myAudio;
	public UnityEngine.UI.Image myDarkImage;
	private int _myLevelInt;
	public virtual void  Out(int i)
	{
		UnityEngine.Debug.Log("staram sie");
		// Repeats at the frame time measured when Out is called.
		InvokeRepeating("DarkenBackGround", 0f, UnityEngine.Time.deltaTime);
		_myLevelInt = i;
	}
	
	public virtual void  In()
	{
		InvokeRepeating("AnissoBackGround", 0f, UnityEngine.Time.deltaTime);
	}
	
	public virtual void  InNoVolume()
	{
		InvokeRepeating("AnissoBackGroundNoVolume", 0f, UnityEngine.Time.deltaTime);
	}
	
	public void  DarkenBackGround()
	{
		// The lerp toward 250/255 only approaches its target, so the loop stops at 248/255 and
		// snaps. With deltaTime 0.02, the first step from alpha 0 reaches 0.2 × 0.98 ≈ 0.196.
		if (myDarkImage.color.a < 248/255f)
		{
			CancelInvoke("AnissoBackGround");
			CancelInvoke("AnissoBackGroundNoVolume");
			UnityEngine.Debug.Log(" bardzo staram sie");
			UnityEngine.Color newColor = myDarkImage.color;
			newColor.a = UnityEngine.Mathf.Lerp(myDarkImage.color.a, 250/255f, UnityEngine.Time.deltaTime * 10);
			myDarkImage.color = newColor;
			myAudio.volume = UnityEngine.Mathf.Lerp(myAudio.volume, 0f, UnityEngine.Time.deltaTime * 1.3f);
		}
		else
		{
			UnityEngine.Color finalColor = myDarkImage.color;
			finalColor.a = 1f;
			myDarkImage.color = finalColor;
			myAudio.volume = 0f;
			CancelInvoke("DarkenBackGround");
			UnityEngine.Application.LoadLevel(_myLevelInt);
		}
	}
	
	private void  AnissoBackGround()
	{
		// Stops once alpha is 0.1 or less, then snaps alpha to 0 and the volume to 1.
		if (myDarkImage.color.a > 0.1f)
		{
			CancelInvoke("DarkenBackGround");
			UnityEngine.Color newColor = myDarkImage.color;
			newColor.a = UnityEngine.Mathf.Lerp(myDarkImage.color.a, 0f, UnityEngine.Time.deltaTime * 2);
			myDarkImage.color = newColor;
			myAudio.volume = UnityEngine.Mathf.Lerp(myAudio.volume, 1f, UnityEngine.Time.deltaTime * 2);
		}
		else
		{
			UnityEngine.Color finalColor = myDarkImage.color;
			finalColor.a = 0f;
			myDarkImage.color = finalColor;
			myAudio.volume = 1f;
			CancelInvoke("AnissoBackGround");
		}
	}
	
	private void  AnissoBackGroundNoVolume()
	{
		if (myDarkImage.color.a > 0.1f)
		{
			CancelInvoke("DarkenBackGround");
			UnityEngine.Color newColor = myDarkImage.color;
			newColor.a = UnityEngine.Mathf.Lerp(myDarkImage.color.a, 0f, UnityEngine.Time.deltaTime * 2);
			myDarkImage.color = newColor;
			myAudio.volume = UnityEngine.Mathf.Lerp(myAudio.volume, 0.3f, UnityEngine.Time.deltaTime * 2);
		}
		else
		{
			myAudio.volume = 0.3f;
			UnityEngine.Color finalColor = myDarkImage.color;
			finalColor.a = 0f;
			myDarkImage.color = finalColor;
			CancelInvoke("AnissoBackGroundNoVolume");
		}
	}
}
