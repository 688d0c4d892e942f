using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows an ad and, when it was watched to the end, sends OnAddFinished to the caller.
/// </summary>
public class AddsManager : MonoBehaviour {

	public void ShowAd(GameObject caller)
	{
		if (!Advertisement.isReady())
			return;
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => {
			if (result == ShowResult.Finished)
				caller.SendMessage("OnAddFinished");
		};
		Advertisement.Show(null, options);
	}
}
