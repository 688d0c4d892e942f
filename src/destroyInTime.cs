/// <summary>
/// Destroys this object lifeTime seconds after it wakes.
/// </summary>
[System.Serializable]
public class destroyInTime : UnityEngine.MonoBehaviour
{
	public float lifeTime;
	public virtual void  Awake()
	{
		UnityEngine.Object.Destroy(gameObject, lifeTime);
	}
}
