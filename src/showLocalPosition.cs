/// <summary>
/// Records the local position on start in a public field and logs it.
/// </summary>
[System.Serializable]
public class showLocalPosition : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 myLocalPos;
	public virtual void  Start()
	{
		myLocalPos = transform.localPosition;
		UnityEngine.Debug.Log("pos local " + myLocalPos);
	}
}
