/*
 * Turns the player's shield on for three seconds, toggling the Shield visual at the start and the
 * end; it must be run through StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour {



	public Shield myShield;

	public PlayerColl myPlayerColl;

	public IEnumerator ActivateShield()
	{
		myPlayerColl.shield=true;
		myShield.InvokeToggle();



		yield return new WaitForSeconds (3);
		
		myPlayerColl.shield=false;
		myShield.InvokeToggle ();
		
	}



}
