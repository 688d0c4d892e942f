/// <summary>
/// Holds references to the stat sliders, price label, buy button and a parent transform, and logs
/// its local position on start.
/// </summary>
[System.Serializable]
public class statsPanel : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Slider sliderAgility;
	public UnityEngine.UI.Slider sliderPower;
	public UnityEngine.UI.Slider sliderSpeed;
	public UnityEngine.UI.Slider sliderWeigth;
	public UnityEngine.UI.Text priceLabel;
	public UnityEngine.UI.Button buyButton;
	public UnityEngine.Transform myParent;
	public virtual void  Start()
	{
		UnityEngine.Debug.Log(transform.localPosition);
	}
	
	/// <summary>
	/// Searches only direct children and returns the Slider of the first one named exactly Slider,
	/// or null if none is.
	/// </summary>
	private UnityEngine.UI.Slider GetSliderFromChild(UnityEngine.Transform parent)
	{
		UnityEngine.Transform child;
		System.Collections.IEnumerator enumerator = parent.GetEnumerator();
		while (enumerator.MoveNext())
		{
			child = (UnityEngine.Transform) enumerator.Current;
			if (child.name == "Slider")
			{
				return (UnityEngine.UI.Slider) child.gameObject.GetComponent(typeof(UnityEngine.UI.Slider));
			}
		}
		return null;
	}
}
