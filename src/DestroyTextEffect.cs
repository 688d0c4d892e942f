/// <summary>
/// Destroys the grandparent object, with its children, five seconds after waking.
/// </summary>
[System.Serializable]
public class DestroyTextEffect : UnityEngine.MonoBehaviour
{
	public virtual void  Awake()
	{
		UnityEngine.Object.Destroy(transform.parent.parent.gameObject, 5);
	}
}
