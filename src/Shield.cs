/// <summary>
/// Shows the object and scrolls its material's texture offset about 30 times a second; the next
/// InvokeToggle stops scrolling and hides it.
/// </summary>
[System.Serializable]
public class Shield : UnityEngine.MonoBehaviour
{
	public UnityEngine.Material myMat;
	private bool toggle;
	public virtual void  Start()
	{
	}
	
	public virtual void  InvokeToggle()
	{
		if (toggle)
		{
			toggle = false;
			CancelInvoke("ChangeTilig");
			gameObject.active = false;
		}
		else
		{
			gameObject.active = true;
			toggle = true;
			InvokeRepeating("ChangeTilig", 0f, 1/30f);
		}
	}
	
	public virtual void  ChangeTilig()
	{
		// Both offsets swing between 0.5 and 1.5, x slowly and y faster.
		float xoffset = -UnityEngine.Mathf.Cos(UnityEngine.Time.time / 2.5f) * 0.5f + 1;
		float yoffset = UnityEngine.Mathf.Sin(UnityEngine.Time.time * 2) * 0.5f + 1;
		myMat.mainTextureOffset = new UnityEngine.Vector2(xoffset, yoffset);
	}
}
