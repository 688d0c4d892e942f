/// <summary>
/// Destroys this object when a trigger contact involves an object tagged wall.
/// </summary>
[System.Serializable]
public class destroy : UnityEngine.MonoBehaviour
{
	public virtual void  OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.tag == "wall")
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
