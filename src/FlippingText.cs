/*
 * Slides a UI text between its starting local position and endPos with one-second HOTween tweens,
 * and sets its string. Start records the starting local position and caches the Text component, so
 * AnimOut and SetText rely on Start having run. TriggerAnim slides the text in, waits two seconds,
 * then slides it back.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using UnityEngine.UI;

public class FlippingText : MonoBehaviour {

	
	public Vector3 startRot;
	public Vector3 startPosLocal;
	public Vector3 startPos;
	public Vector3 endRot;
	public Vector3 endPos;
	private bool _myTrigger=true;
	Vector3 pos;
	// Use this for initialization
	public void Start () {
	
		startPosLocal=transform.localPosition;
		startPos=transform.position;

		_myText=gameObject.GetComponent(typeof(Text)) as Text;

		}
	
	// Update is called once per frame
	public void Update () {
	
	}


	public void AnimIn()
	{
		HOTween.To(this.transform,1,"localPosition",endPos);
	}

	
	public void AnimOut()
	{
		HOTween.To(this.transform,1,"localPosition",startPosLocal);
	}


	public IEnumerator TriggerAnim()
	{


		HOTween.To(this.transform,1,"localPosition",endPos);

		
		yield return new WaitForSeconds (2);




		HOTween.To(this.transform,1,"localPosition",startPosLocal);
		


	}


    private Text _myText;
	public void SetText(string txt)
	{
		_myText.text=txt;
	}
}
