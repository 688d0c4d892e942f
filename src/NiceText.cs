/// <summary>
/// Shows a string with a random animation index below animatorCount, then after 3.6 seconds sets
/// the index to -1 and clears the text; stopping earlier coroutines keeps their clear from wiping
/// newer text.
/// </summary>
[System.Serializable]
public class NiceText : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text myText;
	public UnityEngine.Animator myAnimator;
	public int animatorCount;
	public virtual void  NiceTextShow(string myString)
	{
		myText.text = myString;
		StopAllCoroutines();
		StartCoroutine(AcitvateText());
	}
	
	private System.Collections.IEnumerator AcitvateText()
	{
		myAnimator.SetInteger("show", UnityEngine.Random.RandomRange(0, animatorCount));
		yield return new UnityEngine.WaitForSeconds(3.6f);
		myAnimator.SetInteger("show", -1);
		myText.text = string.Empty;
	}
}
