/// <summary>
/// Bobs the object up and down around its starting height: every 0.01 seconds it lerps y toward
/// destinyPos, and once within 1 unit it picks a new target of start plus -15 to 14.
/// </summary>
[System.Serializable]
public class floatingText : UnityEngine.MonoBehaviour
{
	private int _myStartPosition;
	public int destinyPos;
	private UnityEngine.RectTransform _myRectTransform;
	public float speed;
	public floatingText()
	{
		speed = 1f;
	}
	
	public virtual void  Start()
	{
		_myRectTransform = (UnityEngine.RectTransform) gameObject.GetComponent(typeof(UnityEngine.RectTransform));
		// The target starts at the truncated start height, so the first call already picks a
		// random target.
		destinyPos = _myStartPosition = (int)transform.position.y;
		InvokeRepeating("myUpdate", 0f, 0.01f);
	}
	
	public virtual void  myUpdate()
	{
		if (_myRectTransform.position.y - 1 > destinyPos || _myRectTransform.position.y + 1 < destinyPos)
		{
			UnityEngine.Debug.Log("moja poz " + destinyPos);
			UnityEngine.Vector3 newPosition = _myRectTransform.position;
			newPosition.y = UnityEngine.Mathf.Lerp(_myRectTransform.position.y, destinyPos, UnityEngine.Time.deltaTime * speed);
			_myRectTransform.position = newPosition;
		}
		else
		{
			UnityEngine.Debug.Log("nowa pozycja " + destinyPos);
			destinyPos = _myStartPosition + UnityEngine.Random.Range(-15, 15);
		}
	}
}
