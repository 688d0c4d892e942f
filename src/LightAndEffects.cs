/// <summary>
/// Fades the camera background, a light, scene fog and two materials toward a target color. col
/// holds the shown color and _randomCol the target. Every 0.1 seconds, while _notTheColor is set,
/// ReducedUpdate lerps col one step toward the target and copies it out. RandomColor supplies a new
/// target every 8 seconds, and other public calls set the target or swap in random flashes.
/// </summary>
[System.Serializable]
public class LightAndEffects : UnityEngine.MonoBehaviour
{
	private UnityEngine.Color col;
	private UnityEngine.Color _randomCol;
	public UnityEngine.Camera cam;
	public UnityEngine.Light mylight;
	public UnityEngine.Material myMaterial;
	public UnityEngine.Material gemMaterial;
	public bool InvokeToggle;
	/// <summary>
	/// Gates ReducedUpdate: set when a new target arrives, cleared once col equals the target.
	/// </summary>
	private bool _fluctuationToggle;
	private bool _notTheColor;
	private UnityEngine.Color _fluctuateColor;
	public LightAndEffects()
	{
		InvokeToggle = true;
		_fluctuationToggle = true;
	}
	
	public virtual void  Start()
	{
		ToggleInvoking();
		InvokeRepeating("ReducedUpdate", 0f, 0.1f);
	}
	
	public virtual void  ReducedUpdate()
	{
		if (_notTheColor)
		{
			ChangeLight();
			ChangeTileColor();
		}
	}
	
	/// <summary>
	/// InvokeToggle starts true, so the call from Start begins the 8-second schedule; each later
	/// call flips between cancelling and restarting it.
	/// </summary>
	public virtual void  ToggleInvoking()
	{
		if (InvokeToggle)
		{
			InvokeToggle = false;
			InvokeRepeating("RandomColor", 0f, 8f);
		}
		else
		{
			InvokeToggle = true;
			CancelInvoke("RandomColor");
		}
	}
	
	/// <summary>
	/// Rerolls recursively while the color is too dark: (0.1, 0.2, 0.1) has length about 0.245,
	/// below 0.4, so another color is drawn.
	/// </summary>
	private void  RandomColor()
	{
		_randomCol = new UnityEngine.Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
		_notTheColor = true;
		UnityEngine.Vector3 sum = new UnityEngine.Vector3(_randomCol.r, _randomCol.g, _randomCol.b);
		UnityEngine.Debug.Log(sum.magnitude);
		if (sum.magnitude < 0.4f)
		{
			RandomColor();
		}
	}
	
	/// <summary>
	/// Nudges each channel by -0.2 to 0.21 and clamps it to 0..1, so 0.95 plus 0.15 ends at 1.
	/// </summary>
	private void  SetColorAround()
	{
		_randomCol.r = UnityEngine.Mathf.Clamp(_randomCol.r + UnityEngine.Random.Range(-0.2f, 0.21f), 0f, 1f);
		_randomCol.g = UnityEngine.Mathf.Clamp(_randomCol.g + UnityEngine.Random.Range(-0.2f, 0.21f), 0f, 1f);
		_randomCol.b = UnityEngine.Mathf.Clamp(_randomCol.b + UnityEngine.Random.Range(-0.2f, 0.21f), 0f, 1f);
		_notTheColor = true;
	}
	
	public virtual void  ChangeLight()
	{
		if (col != _randomCol)
		{
			if (!_notTheColor)
			{
				_notTheColor = true;
			}
			col = UnityEngine.Color.Lerp(col, _randomCol, UnityEngine.Time.deltaTime);
			cam.backgroundColor = col;
			mylight.color = col;
			UnityEngine.RenderSettings.fogColor = col;
		}
		else
		{
			_notTheColor = false;
		}
	}
	
	/// <summary>
	/// Alternate calls start and stop a 2-second SetColorAround schedule. The immediate nudge is
	/// then overwritten by myCol, so the target starts exactly at myCol and later nudges drift from
	/// there.
	/// </summary>
	public virtual void  BackgroundFluctuationToggle(UnityEngine.Color myCol)
	{
		if (_fluctuationToggle)
		{
			InvokeRepeating("SetColorAround", 0f, 2f);
		}
		else
		{
			CancelInvoke("SetColorAround");
		}
		_fluctuationToggle = !_fluctuationToggle;
		SetColorAround();
		_randomCol = myCol;
	}
	
	private void  _camBgCoroutine()
	{
		if (cam.backgroundColor == col)
		{
			cam.backgroundColor = UnityEngine.Color.Lerp(cam.backgroundColor, _fluctuateColor, UnityEngine.Time.deltaTime * 3);
		}
		else
		{
			SetColorAround();
		}
	}
	
	public virtual void  RemoteChangeLight(UnityEngine.Color specCol)
	{
		_randomCol = specCol;
		_notTheColor = true;
		// Repeats at the frame time measured at this call, and FastchangeLight cancels it once col
		// reaches the target; ReducedUpdate also steps toward the same target meanwhile.
		InvokeRepeating("FastchangeLight", 0f, UnityEngine.Time.deltaTime);
	}
	
	private void  FastchangeLight()
	{
		if (col != _randomCol)
		{
			if (!_notTheColor)
			{
				_notTheColor = true;
			}
			col = UnityEngine.Color.Lerp(col, _randomCol, UnityEngine.Time.deltaTime * 2);
			cam.backgroundColor = col;
			mylight.color = col;
		}
		else
		{
			_notTheColor = false;
			CancelInvoke("FastchangeLight");
		}
	}
	
	public virtual void  ChangeTileColor()
	{
		myMaterial.color = col.linear;
		gemMaterial.color = col;
	}
	
	/// <summary>
	/// Alpha is subtracted too, so an opaque (0.2, 0.5, 1, 1) yields (0.8, 0.5, 0, 0).
	/// </summary>
	public virtual UnityEngine.Color InverseColor(UnityEngine.Color getCol)
	{
		return UnityEngine.Color.white - getCol;
	}
	
	/// <summary>
	/// Replaces the 0.1-second fade with a random color every 0.05 seconds, written straight to all
	/// targets; EndEpilepsiaLoop swaps them back.
	/// </summary>
	public virtual void  StartEpilepsiaLoop()
	{
		InvokeRepeating("BruteChangeLight", 0f, 0.05f);
		CancelInvoke("ReducedUpdate");
	}
	
	public virtual void  EndEpilepsiaLoop()
	{
		InvokeRepeating("ReducedUpdate", 0f, 0.1f);
		CancelInvoke("BruteChangeLight");
	}
	
	private void  BruteChangeLight()
	{
		col = new UnityEngine.Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
		cam.backgroundColor = col;
		mylight.color = col;
		UnityEngine.RenderSettings.fogColor = col;
		myMaterial.color = col.linear;
		gemMaterial.color = col;
	}
	
	private void  FullUpdate()
	{
		ChangeLightEpilepsia();
		ChangeTileColor();
	}
	
	private void  ChangeLightEpilepsia()
	{
		if (col != _randomCol)
		{
			if (!_notTheColor)
			{
				_notTheColor = true;
			}
			col = UnityEngine.Color.Lerp(col, _randomCol, UnityEngine.Time.deltaTime * 3);
			cam.backgroundColor = col;
			mylight.color = col;
			UnityEngine.RenderSettings.fogColor = col;
		}
		else
		{
			_notTheColor = false;
		}
	}
	
	private void  RandomColorEpilepsia()
	{
		UnityEngine.Debug.Log("zmieniam kolorek");
		_randomCol = new UnityEngine.Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
		_notTheColor = true;
		UnityEngine.Vector3 sum = new UnityEngine.Vector3(_randomCol.r, _randomCol.g, _randomCol.b);
		UnityEngine.Debug.Log(sum.magnitude);
		if (sum.magnitude < 0.2f)
		{
			RandomColor();
		}
	}
}
