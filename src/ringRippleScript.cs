/// <summary>
/// Grows and fades an image ring: every rate seconds until the countdown runs out, it lowers alpha
/// by half the last frame time, widens x by frame time times speed and keeps y at 1.5 times x.
/// </summary>
[System.Serializable]
public class ringRippleScript : UnityEngine.MonoBehaviour
{
	public float speed;
	private float counter;
	public int CountDown;
	public int desiredSize;
	public float rate;
	private UnityEngine.UI.Image myImage;
	public UnityEngine.AnimationCurve myCurveAniso;
	public UnityEngine.AnimationCurve myCurveSize;
	public virtual void  Start()
	{
		InvokeRepeating("PsuedoThread", 0f, rate);
		myImage = (UnityEngine.UI.Image) gameObject.GetComponent(typeof(UnityEngine.UI.Image));
		counter = CountDown;
	}
	
	public virtual void  PsuedoThread()
	{
		if (counter > 0)
		{
			counter -= (1 * rate);
			UnityEngine.Color newColor = myImage.color;
			newColor.a -= UnityEngine.Time.deltaTime / 2;
			myImage.color = newColor;
			UnityEngine.Debug.Log("rofie");
			UnityEngine.Vector3 widerScale = transform.localScale;
			widerScale.x += UnityEngine.Time.deltaTime * speed;
			transform.localScale = widerScale;
			UnityEngine.Vector3 tallerScale = transform.localScale;
			tallerScale.y = transform.localScale.x * 1.5f;
			transform.localScale = tallerScale;
		}
		else
		{
			CancelInvoke("PsuedoThread");
		}
	}
	
	public virtual float GetPoints(UnityEngine.AnimationCurve curve)
	{
		// Maps elapsed countdown to curve time in tenths, e.g. CountDown 5 with counter 3
		// evaluates at 0.2.
		return curve.Evaluate((CountDown - counter) / 10);
	}
}
