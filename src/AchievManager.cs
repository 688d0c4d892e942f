/*
 * Maps each Achievements value to a fixed identifier string and asks the assigned
 * GoogleServicesManager to unlock it, always with a progress value of 100. BarrierManager calls it
 * once its barrier count and swipe combo pass their thresholds.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class AchievManager : MonoBehaviour {

    public GoogleServicesManager myGoogleServicesManager;

	public void UnlockAchievement(Achievements name,float progress)
	{
	string achievmentIdName=null;

		switch(name)
		{
		
				case Achievements.Accidentless:		achievmentIdName="ACHIEVEMENT_ID_ACCIDENTLESS";			break;
				case Achievements.IAmBlind:			achievmentIdName="ACHIEVEMENT_ID_IAMBLIND";			break;
				case Achievements.DodgeMaster:		achievmentIdName="ACHIEVEMENT_ID_DODGEMASTER";			break;
				case Achievements.Geograph:			achievmentIdName="ACHIEVEMENT_ID_GEOGRAPH";			break;
				case Achievements.Destroyer:		achievmentIdName="ACHIEVEMENT_ID_DESTROYER";			break;
				case Achievements.Slasher:			achievmentIdName="ACHIEVEMENT_ID_SLASHER";			break;
	   }

		try{
			myGoogleServicesManager.UnlockAchievement(achievmentIdName,100);
		}
		finally
		{

            Debug.Log("stgh got wrong");

		}

	}
}
