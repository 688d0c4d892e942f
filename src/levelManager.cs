/*
 * Runs a timed cycle of special gameplay events on top of the default spawning. Start fills
 * LevelList with event names and schedules StartOfEvent to repeat. Each call draws a random name
 * and removes it from the list. It then runs the matching name+"Handler" method at once, schedules
 * EndOfEvent after eventTime and places a copy of the event controller at the spawner controller's
 * pose. Every listed name X relies on three methods found by name through Invoke: XHandler, X (run
 * from EnteringEvent) and EndOfX (run from ExitEvent). EndOfEvent restores default spawning and
 * lengthens both the quiet gap and the next event, while Pause and UnPause cancel and rebuild
 * these scheduled calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class levelManager : MonoBehaviour {
	
	public ScoreManager myScoreManager;
	public NewSpawn mySpawner;
	public  CameraMove myPlayerFollowMove;
	public  rotatonMove  myPlayerRotMove;
	public  newProceduralmeshMaking myMeshGenereting;
	public LightAndEffects myLightScript;
	public BarrierManager myBarrierManager;
	public SoundManager mySoundManager;
	public AchievManager myAchievManager;
	
	public Crease myCrease;
	public GameObject myGem;
	
	public Image levelBar;
	private float currLevelAmount;
	public int LevelTimeInSec;
	public float refreshBarRate;
	
	private string _curLevelName;
	
	
	public List<string> LevelList = new List<string>();
	
	public GameObject mySpawnerController;
	public GameObject myEventController;
	
	bool notStartedEvent = true;
	
	public FlippingText myFlippingText;
	
	public Animator myFlippingTextAnimator;
	public Text myLevelText;
	
	public CameraSmoothFollow myCameraRotating;
	
	/// <summary>
	/// True from StartOfEvent until EndOfEvent; UnPause reads it to decide whether the running
	/// event's end must be scheduled again.
	/// </summary>
	public bool iAmOnEvent;
	/// <summary>
	/// Seconds an event lasts before EndOfEvent runs; EndOfEvent adds 2 to it after every event.
	/// </summary>
	public float eventTime;
	/// <summary>
	/// Seconds of normal play between events; Start waits twice this before the first event, and
	/// EndOfEvent adds 5 after every event.
	/// </summary>
	public float noEventTime;
	
	/// <summary>
	/// Set by SetInvoke once the delayed calls from InvokeDelayed have run; from then on
	/// InvokeDelayed and CancelInvokeDelayed do nothing.
	/// </summary>
	private bool _isInvokeDone;
	
	private int _counter;
	/// <summary>
	/// Number of names in LevelList right after Start fills it, used as the divisor for the event
	/// achievement progress.
	/// </summary>
	private int _eventsInAll;
	/// <summary>
	/// Delay in seconds used by InvokeDelayed and by the EndSpawnWeb coroutine.
	/// </summary>
	private int _replaceDelay;
	
	public Color myBlackColor;
	
	
	public FlippingText myInfoButton;
	public GameObject myInfoPanel;
	
	/// <summary>
	/// Text shown by ShowInfo; each event's X method overwrites it, so the panel shows the text of
	/// the event entered last.
	/// </summary>
	public string _infoText;
	
	public void EventManager () 
	{			
	
	}
	
	
	
	public PanelManager myPanelManager;
	
	// Use this for initialization
	
	public void Start () 
	{
		currLevelAmount = LevelTimeInSec;
		
		// Puts tunnel and spawner into normal play before any event has run.
		SetDefaultSpawning();
		SetEventList();
		// Counted right after filling and before StartOfEvent starts removing names, so it holds
		// the full number of events.
		_eventsInAll = LevelList.Count;
		// The first event comes after twice the quiet gap, then one every gap plus event length.
		// For example, noEventTime 10 and eventTime 20 give a first event at 20 s and then one
		// every 30 s, until EndOfEvent replaces this schedule.
		InvokeRepeating("StartOfEvent", noEventTime*2, noEventTime + eventTime);
		
		
	
	}
	
	private void ShowInfoButton()
	{
		myInfoButton.AnimIn();	
	}
	public void HideInfoButton()
	{
		myInfoButton.AnimOut();	
	}
	
	public void ShowInfo()
	{
		myPanelManager.ShowPanel(myInfoPanel);
		// Requires a Text component on the info panel object itself.
		myInfoPanel.GetComponent<Text>().text = _infoText;
		HideInfoButton();
	}
	public void HideInfo()
	{
		myPanelManager.HidePanel(myInfoPanel);
	}
	
	public void ReplaceEventCotroller()
	{
		// Moves the event controller template itself, not a copy, to the spawner controller's
		// pose.
		myEventController.transform.position = mySpawnerController.transform.position;
		myEventController.transform.rotation = mySpawnerController.transform.rotation;
	}
	
	/// <summary>
	/// The names must match the event methods exactly, because StartOfEvent, EnteringEvent and
	/// ExitEvent build method names from them. Each call appends, so calling it twice lists every
	/// name twice.
	/// </summary>
	public void SetEventList()
	{
		LevelList.Add("DarknessEvent");
		LevelList.Add("BigMinesEvent");
		LevelList.Add("NoTunelEvent");
		LevelList.Add("BarriersEvent");
		LevelList.Add("PipesEvent");
		LevelList.Add("InverseEvent");
		LevelList.Add("FogEvent");
		LevelList.Add("EpilepsiaEvent");
		LevelList.Add("SinoTunelEvent");
		LevelList.Add("BrokenScreenEvent");
		
	}
	
	
	public void StartOfEvent()
	{
		iAmOnEvent = true;
	
		notStartedEvent = false;
		
		// Once every name has been drawn, only the flags are set and no further event starts.
		if(LevelList.Count!=0)
		{
		
			// The int overload of Random.Range excludes its upper bound, so the index always falls
			// inside the list.
			_curLevelName = LevelList[UnityEngine.Random.Range(0, LevelList.Count)];
			// Removing the drawn name lets each listed event run at most once per filling of the
			// list.
			LevelList.Remove(_curLevelName);

			// Runs the handler by name, e.g. "DarknessEventHandler" for "DarknessEvent".
			Invoke(_curLevelName + "Handler", 0);
			Invoke("EndOfEvent", eventTime);
			mySpawner.isOnEvent = true;

			// A new copy of the event controller goes to the spawner controller. This copy gets
			// the event name and true through levelInfo.Set, while EndOfEvent's copy only gets
			// levelName.
			GameObject myController =   Instantiate(myEventController,
														   				mySpawnerController.transform.position, 
																		mySpawnerController.transform.rotation)
																		as GameObject;
			
			myController.GetComponent<levelInfo>().Set(_curLevelName, true);
			// A per-event PlayerPrefs key marks events already seen, so EventCounter counts
			// distinct events across sessions and not repeats.
			if(PlayerPrefs.GetInt(_curLevelName, 0) == 0)
			{
				int counter = PlayerPrefs.GetInt("EventCounter", 0);
				counter++;
				PlayerPrefs.SetInt("EventCounter", counter);
				
				// Integer division by all the events, so the progress is 0 until every one has been seen.
				myAchievManager.UnlockAchievement(Achievements.Geograph, (counter/_eventsInAll));
				
				PlayerPrefs.SetInt(_curLevelName, 1);
				
			}
		}
		
	
	}
	/// <summary>
	/// Called with an event name such as "FogEvent"; the method of that exact name applies the
	/// event's effects and sets _infoText before the banner shows.
	/// </summary>
	public void EnteringEvent(string eventName)
	{
		ShowInfoButton();
		Invoke(eventName, 0);
		myFlippingText.SetText(eventName);
		mySoundManager.PlaySound(SoundsTypes.textIn);
		mySoundManager.ChangeTheme();
		myLevelText.text = eventName;
		myFlippingTextAnimator.SetTrigger("play");
	}
	
	public void EndOfEvent()
	{
		// Runs eventTime seconds after StartOfEvent and places a second controller copy that
		// carries only the level name.
		GameObject myController =   Instantiate(myEventController,
														   				mySpawnerController.transform.position, 
																		mySpawnerController.transform.rotation)
																		as GameObject;
			
			myController.GetComponent<levelInfo>().levelName =  _curLevelName;
		mySpawner.isOnEvent = false;	
		
		SetDefaultSpawning();
		iAmOnEvent = false;
		// Each event makes the next gap and event longer. With 10 and 20 these become 15 and 22,
		// so the next event starts 15 s later and then repeats every 37 s.
		noEventTime += 5;
		eventTime += 2;
		// Cancelling first keeps only one repeating StartOfEvent schedule alive.
		CancelInvoke("StartOfEvent");
		InvokeRepeating("StartOfEvent", noEventTime, noEventTime + eventTime);

	
	}
	/// <summary>
	/// Calls "EndOf" plus the name, e.g. EndOfFogEvent, to undo that event's effects.
	/// </summary>
	public void ExitEvent(string eventName)
	{
		HideInfoButton();
		myFlippingText.SetText("Boring Again...");
		mySoundManager.PlaySound(SoundsTypes.textIn);
		mySoundManager.ChangeTheme();
		myFlippingTextAnimator.SetTrigger("play");
		Invoke("EndOf"+eventName, 0);
	}
	
	public void Pause()
	{
		// Stops the cycle only; the effects of a running event stay in place until its end is
		// rescheduled by UnPause.
		CancelInvoke("StartOfEvent");
		CancelInvoke("EndOfEvent");
	}
	public void UnPause()
	{
		
		// Restarts with a full gap plus event before the next event. A running event gets a full
		// eventTime again, not the time it had left.
		InvokeRepeating("StartOfEvent", noEventTime+eventTime, noEventTime+eventTime);
		if(iAmOnEvent)
			Invoke("EndOfEvent", eventTime);
		
	}
	
	public void InvokeDelayed()
	{
		
		// Schedules the controller move, default spawning and SetInvoke together after
		// _replaceDelay seconds, unless they have already run once.
		if(!_isInvokeDone)
		{
			Debug.Log("rozpoczynam invoki ");
		
			
			Invoke("ReplaceEventCotroller", _replaceDelay);
			Invoke("SetDefaultSpawning", _replaceDelay);
			Invoke("SetInvoke", _replaceDelay);
		}
		
	}
	
	
	private void SetInvoke()
	{
		_isInvokeDone = true;
	}
	
	public void CancelInvokeDelayed()
	{
		// Pending delayed calls can only be stopped while they have not run yet.
		if(!_isInvokeDone)
		{
			Debug.Log("pausuje invoki ");
			CancelInvoke("ReplaceEventCotroller");
			CancelInvoke("SetDefaultSpawning");
			CancelInvoke("SetInvoke");
		}
		
	}
	
	public void LevelManager () 
	{
		
	}
	
	
	
	
	
	public void RandomSpawnerAmount()
	{
		// The int Range excludes 6, so the spawner amount is 1 to 5.
		mySpawner.UpdateSpawners(UnityEngine.Random.Range(1,6), 1);
	}
	
	
	
	public void DarknessEvent()
	{
		// Paired with the ToggleInvoking call in EndOfDarknessEvent, so the light script's toggle
		// flips once on entry and once on exit.
		myLightScript.ToggleInvoking();
		myLightScript.RemoteChangeLight(myBlackColor);
			
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.02f;
		RenderSettings.fogColor = Color.black;
		myCrease.enabled = false;
		
		
		_infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
	}
	private void DarknessEventHandler()
	{
		
		Debug.Log(" zaczynam spawnic Darnkes ");
	
		// Lights the gem so it can be seen in the dark; SetDefaultSpawning switches the light off
		// again at the end of the event.
		myGem.GetComponent<Light>().enabled = true;
		mySpawner.spinSpeed = 15;
		mySpawner.UpdateSpawners(3, 2*mySpawner.ratio);
		
	
	}
	public void EndOfDarknessEvent()
	{
		Debug.Log(" koncze Event Dark");
		CancelInvoke("DarnkessEventHandler");
		CancelInvoke("DarknessEvent");
		myCrease.enabled = true;
		myLightScript.ToggleInvoking();
	}
	
	
	
	//=====================================EVENTS=========================================	
	
	public void BigMinesEvent()
	{
		_infoText = "Sometimes there are really BIG MINES, they harm you even more, try to fit into a gap and pass them while they're spinning";
		myLightScript.RemoteChangeLight(Color.red);
	
		
	}
	private void BigMinesEventHandler()
	{

		
		Debug.Log(" zaczynam Miny ");
		// Paired with the ToggleInvoking call in EndOfBigMinesEvent.
		myLightScript.ToggleInvoking();
		mySpawner.UpdateSpawners( 2, 2*mySpawner.ratio);
		// Cleared again by SetDefaultSpawning when the event ends.
		mySpawner.spawnBigMines = true;

	
		
	}
	public void EndOfBigMinesEvent()
	{
		myLightScript.ToggleInvoking();
		CancelInvoke("BigMinesEvent");
		CancelInvoke("BigMinesHandler");
		
	}
	//==================================================================================
	public void BarriersEvent()
	{
		myBarrierManager.doBarriers = true;
		_infoText = "Oh No!, What shall i do when i see a wall? BREAK IT! Tap the Seal with your finger to destroy the obstacle.";
		
		
	}
	
	private void StopSpawningBarries()
	{
		Debug.Log("koncze spawnic");
		mySpawner.StopSpawningBarrier();
		CancelInvoke("StopSpawningBarries");
		
	}
	
	private void BarriersEventHandler()
	{

		Debug.Log(" zaczynam Bariery ");
		mySpawner.UpdateSpawners( 0, 1 );
		
		
		
		mySpawner.SpawnBarrier();
	}
	
	public void EndOfBarriersEvent()
	{
		myBarrierManager.EndEvent("barriers");
		CancelInvoke("BarriersEvent");
		CancelInvoke("BarriersEventHandler");
	}
	//==================================================================================
	
	public void PipesEvent()
	{

		myBarrierManager.doWeb = true;
		Debug.Log("skoncze spawnic za "+_replaceDelay);
		_infoText = "Slide your finger to destroy pipes! Or maybe you are able to avoid them?";
		myBarrierManager.StartIntro();
		
		
	}
	/// <summary>
	/// Coroutine that waits _replaceDelay seconds before ending web spawning; it only runs when
	/// started with StartCoroutine.
	/// </summary>
	public IEnumerator EndSpawnWeb()
	{
		Debug.Log("koncze spawnic");
		yield return new WaitForSeconds(_replaceDelay);
		mySpawner.EndSpawnWeb();
	
	}
	
	private void PipesEventHandler()
	{

		Debug.Log(" zaczynam Pipy ");
		mySpawner.UpdateSpawners( 1, 1 );
		mySpawner.SpawnWeb();
	}
	
	public void EndOfPipesEvent()
	{
		myBarrierManager.EndEvent("pipes");
		CancelInvoke("PipesEvent");
		CancelInvoke("PipesEventHandler");
	}
	//==================================================================================
	
	
	public void NoTunelEvent()
	{
		_infoText = "It's Simple, there is no tunel. Or isn't it? Try to quess where you are heading and don't  touch the mines!";
		
	}
	private void NoTunelEventHandler()
	{
		// Turned back off by SetDefaultSpawning at the end of the event.
		myMeshGenereting.NoTunel = true;
	}
	
	
	public void EndOfNoTunelEvent()
	{
		CancelInvoke("NoTunelEvent");
		CancelInvoke("NoTunelEventHandler");
	}
	//==================================================================================
	
	
	public void FogEvent()
	{
		_infoText = "Mist in the air, be carefull!";
		// The repeat rate is twice the frame time at the moment of this call, so it roughly
		// follows the frame rate the event started at.
		InvokeRepeating("SmothFogIn", 0, Time.deltaTime*2);
	
	}
	
	private void SmothFogIn()
	{
		// Each call moves fog start toward -450, fog end toward 200 and Crease intensity toward
		// 0.3 by the fraction Time.deltaTime of the remaining distance. At 60 fps that is about
		// 1.7%, so a start of 0 becomes about -7.5 on the first call. Within 15 of -450 the values
		// snap to their targets.
		if(RenderSettings.fogStartDistance-15 > -450)
		{
			RenderSettings.fogStartDistance =  Mathf.Lerp(RenderSettings.fogStartDistance, -450, Time.deltaTime);   
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 200, Time.deltaTime);
			myCrease.intensity = Mathf.Lerp(myCrease.intensity, 0.3f, Time.deltaTime);
		}
		else
		{
			RenderSettings.fogStartDistance =  -450; 
			RenderSettings.fogEndDistance = 200;
			myCrease.intensity = 0.3f;	
			CancelInvoke("FogEvent");
		}
	}
	
	private void SmothFogOut()
	{
		// Reverse of SmothFogIn: eases toward 0, 300 and intensity 2. Once the start is within 15
		// of 0 it snaps there and cancels its own repeat.
		if(RenderSettings.fogStartDistance+15 < 0)
		{
			RenderSettings.fogStartDistance =  Mathf.Lerp(RenderSettings.fogStartDistance, 0, Time.deltaTime);   
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 300, Time.deltaTime);
			myCrease.intensity = Mathf.Lerp(myCrease.intensity, 2, Time.deltaTime);
		}
		else
		{
			RenderSettings.fogStartDistance =  0; 
			RenderSettings.fogEndDistance = 300;
			myCrease.intensity = 2;
			CancelInvoke("SmothFogOut");
		}
	}
	
	private void FogEventHandler()
	{

	}
	
	public void EndOfFogEvent()
	{
		CancelInvoke("SmothFogIn");
		// The fade-in stops wherever it had reached, and the fade-out repeats at the current frame
		// time.
		InvokeRepeating("SmothFogOut", 0, Time.deltaTime);
		CancelInvoke("FogEvent");
		CancelInvoke("FogEventHandler");
	}
	//==================================================================================
	public void InverseEvent()
	{
		_infoText = "WHOOPS, thigs got inversed from now!";
		// Flips the player's rotation direction; EndOfInverseEvent sets it back to 1.
		myPlayerRotMove.inversion = -1;
	}
	private void InverseEventHandler()
	{
		
	}
	
	public void EndOfInverseEvent()
	{
		myPlayerRotMove.inversion = 1;
		CancelInvoke("InverseEvent");
		CancelInvoke("InverseEventHandler");
		
	}
	//==================================================================================
	
	
	public void EpilepsiaEvent()
	{
		_infoText = "Gosh, stay focused!";
		myLightScript.ToggleInvoking();
		myLightScript.StartEpilepsiaLoop();
	}
	private void EpilepsiaEventHandler()
	{
	
	}
	
	public void EndOfEpilepsiaEvent()
	{
		myLightScript.ToggleInvoking();
		myLightScript.EndEpilepsiaLoop();
		CancelInvoke("EpilepsiaEvent");
		CancelInvoke("EpilepsiaEventHandler");
		// Finishing the epilepsia event unlocks this achievement with progress 1.
		myAchievManager.UnlockAchievement(Achievements.IAmBlind, 1);
	}
	
	//==================================================================================
	
	public void SinoTunelEvent()
	{
		_infoText = "sin(x) = a/c";
	}
	
	private void SinoTunelEventHandler()
	{
		// SetDefaultSpawning turns the sine movement off again after the event.
		myMeshGenereting.SinusMovement(true);
	}
	
	
	public void EndOfSinoTunelEvent()
	{
		CancelInvoke("SinoTunelEvent");
		CancelInvoke("SinoTunelEventHandler");
	}
	
	//==================================================================================
	
	public void SpiralEvent()
	{
		_infoText = "You spin my head right round, round round...";
		myMeshGenereting.Spiral(false);
	}
	
	private void SpiralEventHandler()
	{

		myMeshGenereting.Spiral(true);
	}
	
	
	public void EndOfSpiralEvent()
	{
		CancelInvoke("SpiralEvent");
		CancelInvoke("SpiralEventHandler");
	}
	

	//==================================================================================
	public void BrokenScreenEvent()
	{
		_infoText = "Huston we have a problem";
		// EndOfBrokenScreenEvent calls BrokenScreen(false) to undo this.
		myCameraRotating.BrokenScreen(true);
	}
	
	private void BrokenScreenEventHandler()
	{


	}
	public void EndOfBrokenScreenEvent()
	{
		myCameraRotating.BrokenScreen(false);
		CancelInvoke("BrokenScreenEvent");
		CancelInvoke("BrokenScreenEventHandler");
	}
	//==================================================================================
	
	public void AccelleratorEvent()
	{
		myLightScript.ToggleInvoking();
		myLightScript.RemoteChangeLight(myBlackColor);
			
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.02f;
		RenderSettings.fogColor = Color.black;
		myCrease.enabled = false;
		
		
		_infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
	}
	
	private void AccelleratorEventHandler()
	{
		
		Debug.Log(" zaczynam spawnic Darnkes ");
	
		myGem.GetComponent<Light>().enabled = true;
		mySpawner.spinSpeed = 15;
		mySpawner.UpdateSpawners(3, 2*mySpawner.ratio);
		
	
	}
	public void AccelleratorOfDarknessEvent()
	{
		Debug.Log(" koncze Event Dark");
		CancelInvoke("DarnkessEventHandler");
		CancelInvoke("DarknessEvent");
		myCrease.enabled = true;
		myLightScript.ToggleInvoking();
	}
	//==================================================================================
	
	
	
	public void SetDefaultSpawning()
	{
		Debug.Log(" defaul spawning akeawueuawe");
		// Undoes the handlers' tunnel and spawner changes: no-tunnel mode, big mines, gem light,
		// sine movement, barriers and webs. It runs at Start, after every EndOfEvent and from
		// InvokeDelayed.
		myMeshGenereting.NoTunel = false;
		mySpawner.spawnBigMines = false;
		myGem.GetComponent<Light>().enabled = false;
		
		// With no arguments, the spawner falls back to its own default amounts.
		mySpawner.UpdateSpawners();
		myMeshGenereting.SinusMovement(false);
		mySpawner.StopSpawningBarrier();
		mySpawner.EndSpawnWeb();
	}
	
	public void ChangeTunelMat()
	{
		
	}
	
	public void ChangeGemMat()
	{
		
	}
	
	
	public void RestrictedCountdown()
	{
		_counter++;
	}
}
