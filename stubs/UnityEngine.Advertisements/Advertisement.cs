// Plain stand-in for the Unity Ads service: ready once initialised; Show answers Finished at
// once, as test mode does. No ad is shown or fetched.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool _initialized;

		public static void Initialize(string gameId, bool testMode) { _initialized = true; Debug.Log("[ads] initialised"); }
		public static bool isReady() { return _initialized; }
		public static void Show() { Show(null, null); }
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[ads] showing an ad");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
