/// <summary>
/// Once this object's z drops below the player's z plus 1, it sends ballBehind with its tag to the
/// player and destroys itself.
/// </summary>
[System.Serializable]
public class ball : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject player;
	public virtual void  Start()
	{
		player = UnityEngine.GameObject.Find("player");
	}
	
	public virtual void  Update()
	{
		if (transform.position.z < player.transform.position.z + 1)
		{
			player.SendMessage("ballBehind", transform.tag);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
