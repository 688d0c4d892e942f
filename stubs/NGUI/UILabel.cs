// Stand-in for NGUI's UILabel: a text and a colour.
public class UILabel : UnityEngine.Behaviour
{
	public string text = "";
	public UnityEngine.Color color = UnityEngine.Color.white;
}
