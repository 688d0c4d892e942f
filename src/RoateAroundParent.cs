[System.Serializable]
public class RoateAroundParent : UnityEngine.MonoBehaviour
{
	private int spinSpeed;
	public bool doUp;
	public bool doRight;
	public bool doForward;
	public float speedRange;
	public virtual void  Start()
	{
		// Re-rolls until the speed is non-zero. The cast truncates toward zero, so a speedRange
		// of 1 or less leaves the speed at 0 and the object does not spin.
		while (spinSpeed == 0 && speedRange > 1)
		{
			spinSpeed = (int)UnityEngine.Random.Range(-speedRange, speedRange);
		}
	}
	
	public virtual void  Update()
	{
		if (doUp)
		{
			// Each enabled axis adds its own rotation around the parent's position, at 50 ×
			// spinSpeed degrees per second.
			transform.RotateAround(transform.parent.position, transform.up, UnityEngine.Time.deltaTime * 50 * spinSpeed);
		}
		if (doRight)
		{
			transform.RotateAround(transform.parent.position, transform.right, UnityEngine.Time.deltaTime * 50 * spinSpeed);
		}
		if (doForward)
		{
			transform.RotateAround(transform.parent.position, transform.forward, UnityEngine.Time.deltaTime * 50 * spinSpeed);
		}
	}
}
