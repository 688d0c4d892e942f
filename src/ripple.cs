/// <summary>
/// Holds a counter starting at 0.3 and a speed set by RippleSet.
/// </summary>
[System.Serializable]
public class ripple : UnityEngine.MonoBehaviour
{
	public float counter;
	public float speed;
	public ripple()
	{
		counter = 0.3f;
	}
	
	public virtual void  RippleSet(float sp)
	{
		speed = sp;
	}
}
