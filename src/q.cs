/*
 * Runs a cycle of random gameplay events, driving each one by method names passed to Unity's
 * Invoke. StartOfEvent draws a name from LevelList, removes it and invokes that name plus
 * "Handler". EnteringEvent then invokes the bare name, which sets up lights, fog, spawners, tunnel
 * mesh or camera, and schedules a return to default spawning. EndOfEvent invokes "EndOf" plus the
 * name to undo the setup. _curLevelName ties these three calls together, so they must come in that
 * order. Each setup also fills _infoText for the info panel, and the first sighting of an event is
 * counted in PlayerPrefs toward an achievement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class q:MonoBehaviour{	
	public ScoreManager myScoreManager;
	public NewSpawn mySpawner;
	public CameraMove myPlayerFollowMove;
	public rotatonMove myPlayerRotMove;
	public newProceduralmeshMaking myMeshGenereting;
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

	/// <summary>
	/// Set by StartOfEvent; EnteringEvent and EndOfEvent build method names from it, so every entry
	/// of LevelList must exactly match a method name in this class.
	/// </summary>
	private string _curLevelName;
	public List<string> LevelList = new List<string>();
	
	//extra events controle Handling
	public GameObject mySpawnerController;
	public GameObject myEventController;
	// extra states
	private bool notStartedEvent = true;
	//UI
	public FlippingText myFlippingText;
	public Animator myFlippingTextAnimator;
	public Text myLevelText;
	// playerState
	public CameraSmoothFollow myCameraRotating;
	/// <summary>
	/// True from StartOfEvent until EndOfEvent.
	/// </summary>
	public bool iAmOnEvent;
	/// <summary>
	/// False while the reset scheduled by InvokeDelayed is still pending; SetInvoke makes it true
	/// once that reset has fired, and from then on CancelInvokeDelayed does nothing.
	/// </summary>
	private bool _isInvokeDone = false;
	private int _counter = 0;
	private int _eventsInAll = 0;
	/// <summary>
	/// Delay in seconds for InvokeDelayed, BarriersEvent and EndSpawnWeb; it starts at 0 and
	/// nothing shown changes it.
	/// </summary>
	private int _replaceDelay = 0;

	public Color myBlackColor;
	public FlippingText myInfoButton;
	public GameObject myInfoPanel;
	public string _infoText;
	public PanelManager myPanelManager;

	public void Start(){
		// After five seconds, moves the event controller onto the spawner controller's pose.
		Invoke("ReplaceEventCotroller",5);
		currLevelAmount = LevelTimeInSec;

		SetDefaultSpawning();
		SetEventList();
		// Read after SetEventList fills the list, so it holds the full count before any event is
		// removed; StartOfEvent divides by it.
		_eventsInAll = LevelList.Count;
	}
	/// <summary>
	/// EnteringEvent shows this button, and ShowInfo and EndOfEvent hide it.
	/// </summary>
	private void ShowInfoButton(){
		myInfoButton.AnimIn();
	}
	public void HideInfoButton(){
		myInfoButton.AnimOut();
	}
	public void ShowInfo(){
		myPanelManager.ShowPanel(myInfoPanel);
		((Text)myInfoPanel.GetComponent(typeof(Text))).text = _infoText;
		HideInfoButton();
	}
	public void HideInfo(){
		myPanelManager.HidePanel(myInfoPanel);
	}

	public void ReplaceEventCotroller(){
		myEventController.transform.position = mySpawnerController.transform.position;
		myEventController.transform.rotation = mySpawnerController.transform.rotation;
	}

	public void EndOfEvent(){
		ReplaceEventCotroller();
		HideInfoButton();
		myFlippingText.SetText("Boring Again...");
		mySoundManager.PlaySound(SoundsTypes.textIn);
		mySoundManager.ChangeTheme();
		myFlippingTextAnimator.SetTrigger("play");
		// For "FogEvent" this calls EndOfFogEvent, so every listed name needs a matching EndOf
		// method.
		Invoke("EndOf"+_curLevelName,0);
		iAmOnEvent = false;
	}
	/// <summary>
	/// Invoke finds methods only by these strings, so renaming a method without updating its entry
	/// here leaves the call unmatched.
	/// </summary>
	public void SetEventList(){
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

	public void StartOfEvent(){		
		ReplaceEventCotroller();
		iAmOnEvent = true;
		notStartedEvent = false;

		// Because each picked name is removed, every event comes up at most once until the list is
		// refilled; on an empty list only the controller move and the two flags take effect.
		if(LevelList.Count != 0){
			_curLevelName = LevelList[Random.Range(0,LevelList.Count)];
			LevelList.Remove(_curLevelName);
			// Handlers run here at the start, before the bare-named setup that EnteringEvent
			// invokes; for example "FogEvent" calls FogEventHandler now and FogEvent later.
			Invoke(_curLevelName+"Handler",0);

			mySpawner.isOnEvent = true;

			if(PlayerPrefs.GetInt(_curLevelName,0) == 0){
				// The PlayerPrefs key named after the event marks it as seen, so only a first-ever
				// sighting raises EventCounter; with ten names, the ninth new event gives 9/10 = 0
				// and the tenth gives 1.
				int _events = PlayerPrefs.GetInt("EventCounter",0);
				_events++;
				PlayerPrefs.SetInt("EventCounter", _events);
				// Integer division by all the events, so the progress is 0 until every one has been seen.
				myAchievManager.UnlockAchievement(Achievements.Geograph, _events/_eventsInAll);
				PlayerPrefs.SetInt(_curLevelName,1);
			}
		}
	}
	public void EnteringEvent(){
		mySpawner.isOnEvent = false;
		this.ShowInfoButton();
		// The flag is cleared after this line and before InvokeDelayed; without that, the guard
		// would skip scheduling the reset.
		Invoke(_curLevelName,0);
		_isInvokeDone = false;
		InvokeDelayed();
		myFlippingText.SetText(_curLevelName);
		mySoundManager.PlaySound(SoundsTypes.textIn);
		mySoundManager.ChangeTheme();
		myLevelText.text = _curLevelName;
		myFlippingTextAnimator.SetTrigger("play");
	}

	/// <summary>
	/// Schedules three calls with the same delay; SetInvoke comes last and marks the batch as done.
	/// </summary>
	public void InvokeDelayed(){
		if(!_isInvokeDone){
			Debug.Log("rozpoczynam invoki ");
			Invoke("ReplaceEventCotroller",_replaceDelay);
			Invoke("SetDefaultSpawning", _replaceDelay);
			Invoke("SetInvoke", _replaceDelay);
		}
	}
	private void SetInvoke(){
		_isInvokeDone = true;
	}

	/// <summary>
	/// Cancels the pending reset by name, but only while it has not yet fired.
	/// </summary>
	public void CancelInvokeDelayed(){
		if(!_isInvokeDone){
			Debug.Log("pausuje invoki ");
			CancelInvoke("ReplaceEventCotroller");
			CancelInvoke("SetDefaultSpawning");
			CancelInvoke("SetInvoke");
		}
	}

	public void LevelManager(){
	}

	public void RandomSpawnerAmount(){
		// The integer Random.Range excludes its upper bound, so the first argument is 1 to 5.
		mySpawner.UpdateSpawners(Random.Range(1,6),1);
	}

	public void DarknessEvent(){
		myLightScript.ToggleInvoking();
		myLightScript.RemoteChangeLight(myBlackColor);
		RenderSettings.fog = true;
		RenderSettings.fogDensity = .02f;
		RenderSettings.fogColor = Color.black;
		myCrease.enabled = false;
		_infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
	}
	private void DarknessEventHandler(){
		Debug.Log(" zaczynam spawnic Darnkes ");
		// Lights the gem so it stands out in the black fog; SetDefaultSpawning switches this light
		// off again.
		myGem.GetComponent<Light>().enabled = true;
		mySpawner.spinSpeed = 15;
		mySpawner.UpdateSpawners(3,2*mySpawner.ratio);
	}
	public void EndOfDarknessEvent(){
		Debug.Log(" koncze Event Dark");
		CancelInvoke("DarnkessEventHandler");
		CancelInvoke("DarknessEvent");
		myCrease.enabled = true;
		myLightScript.ToggleInvoking();
	}

	public void BigMinesEvent(){
		myLightScript.RemoteChangeLight(Color.red);
		_infoText = "Sometimes there are really BIG MINES, they harm you even more, try to fit into a gap and pass them while they're spinning";
	}
	private void BigMinesEventHandler(){
		Debug.Log(" zaczynam Miny ");
		myLightScript.ToggleInvoking();
		mySpawner.UpdateSpawners(2,2*mySpawner.ratio);
		mySpawner.spawnBigMines = true;
	}
	public void EndOfBigMinesEvent(){
		// This pairs with the toggle in BigMinesEventHandler, so the light script's invoking is
		// flipped back once the event ends.
		myLightScript.ToggleInvoking();
		CancelInvoke("BigMinesEvent");
		CancelInvoke("BigMinesHandler");
	}

	public void BarriersEvent(){
		Debug.Log("skoncze spawnic za "+_replaceDelay);
		// Stops barrier spawning once _replaceDelay has passed after setup.
		Invoke("StopSpawningBarries",_replaceDelay);
		myBarrierManager.doBarriers = true;
		_infoText = "Oh No!, What shall i do when i see a wall? BREAK IT! Tap the Seal with your finger to destroy the obstacle.";
	}
	private void StopSpawningBarries(){
		Debug.Log("koncze spawnic");
		mySpawner.StopSpawningBarrier();
		CancelInvoke("StopSpawningBarries");
	}
	private void BarriersEventHandler(){
		Debug.Log(" zaczynam Bariery ");
		mySpawner.UpdateSpawners(0,0);
		mySpawner.SpawnBarrier();
	}
	public void EndOfBarriersEvent(){
		myBarrierManager.EndEvent("barriers");
		CancelInvoke("BarriersEvent");
		CancelInvoke("BarriersEventHandler");
	}

	public void PipesEvent(){
		myBarrierManager.doWeb = true;
		Debug.Log("skoncze spawnic za "+_replaceDelay);
		_infoText = "Slide your finger to destroy pipes! Or maybe you are able to avoid them?";
		myBarrierManager.StartIntro();
	}

	/// <summary>
	/// A coroutine, so it runs only through StartCoroutine; it waits _replaceDelay seconds, then
	/// ends web spawning.
	/// </summary>
	public IEnumerator EndSpawnWeb(){
		Debug.Log("koncze spawnic");
		yield return new WaitForSeconds(_replaceDelay);
		mySpawner.EndSpawnWeb();
	}

	private void PipesEventHandler(){
		Debug.Log(" zaczynam Pipy ");
		mySpawner.UpdateSpawners(1,1);
		mySpawner.SpawnWeb();
	}

	public void EndOfPipesEvent(){
		myBarrierManager.EndEvent("pipes");
		CancelInvoke("PipesEvent");
		CancelInvoke("PipesEventHandler");
	}

	public void NoTunelEvent(){
		_infoText = "It's Simple, there is no tunel. Or isn't it? Try to quess where you are heading and don't  touch the mines!";
	}
	private void NoTunelEventHandler(){
		myMeshGenereting.NoTunel = true;
	}
	public void EndOfNoTunelEvent(){
		CancelInvoke("NoTunelEvent");
		CancelInvoke("NoTunelEventHandler");
	}

	public void FogEvent(){
		_infoText = "Mist in the air, be carefull!";
		// The repeat interval is twice the frame time at the moment of this call and stays fixed
		// after that.
		InvokeRepeating("SmothFogIn",0, Time.deltaTime*2);
	}
	private void SmothFogIn(){
		// Each call moves fogStartDistance a fraction of deltaTime toward -450; from 0 with
		// deltaTime 0.02, the first step gives -9. The else branch runs once the value reaches
		// -435 or lower.
		if(RenderSettings.fogStartDistance-15 > -450){
			RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, -450, Time.deltaTime);
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 200, Time.deltaTime);
			myCrease.intensity = Mathf.Lerp(myCrease.intensity, 0.3f, Time.deltaTime);
		}else{
			// Snaps to the exact targets, because the lerp only closes the gap without ever
			// reaching it.
			RenderSettings.fogStartDistance = -450;
			RenderSettings.fogEndDistance = 200;
			myCrease.intensity = 0.3f;
			CancelInvoke("FogEvent");
		}
	}
	private void SmothFogOut(){
		// Runs while the fog start is below -15, then snaps to 0, 300 and intensity 2 and cancels
		// itself.
		if(RenderSettings.fogStartDistance+15 < 0){
			RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, 0, Time.deltaTime);
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 300, Time.deltaTime);
			myCrease.intensity = Mathf.Lerp(myCrease.intensity, 2, Time.deltaTime);
		}else{
			RenderSettings.fogStartDistance = 0;
			RenderSettings.fogEndDistance = 300;
			myCrease.intensity = 2;
			CancelInvoke("SmothFogOut");
		}
	}
	private void FogEventHandler(){
	}
	public void EndOfFogEvent(){
		// SmothFogIn is cancelled before SmothFogOut starts, so the two repeating calls cannot
		// pull the fog in opposite directions.
		CancelInvoke("SmothFogIn");
		InvokeRepeating("SmothFogOut",0, Time.deltaTime);
		CancelInvoke("FogEvent");
		CancelInvoke("FogEventHandler");
	}

	public void InverseEvent(){
		_infoText = "WHOOPS, thigs got inversed from now!";
		// Restored to 1 by EndOfInverseEvent.
		myPlayerRotMove.inversion = -1;		
	}
	private void InverseEventHandler(){	
	}
	public void EndOfInverseEvent(){
		myPlayerRotMove.inversion = 1;		
		CancelInvoke("InverseEvent");
		CancelInvoke("InverseEventHandler");
	}

	public void EpilepsiaEvent(){
		_infoText = "Gosh, stay focused!";
		myLightScript.ToggleInvoking();
		myLightScript.StartEpilepsiaLoop();
	}
	private void EpilepsiaEventHandler(){
	}
	public void EndOfEpilepsiaEvent(){
		myLightScript.ToggleInvoking();
		myLightScript.EndEpilepsiaLoop();		
		CancelInvoke("EpilepsiaEvent");
		CancelInvoke("EpilepsiaEventHandler");
		// The IAmBlind achievement is granted with value 1 each time this event ends.
		myAchievManager.UnlockAchievement(Achievements.IAmBlind, 1);
	}

	public void SinoTunelEvent(){
		_infoText = "sin(x) = a/c";
		// The handler passes true at StartOfEvent, and this setup passes false later at
		// EnteringEvent, so false is the last value set.
		myMeshGenereting.SinusMovement(false);
	}
	private void SinoTunelEventHandler(){
		myMeshGenereting.SinusMovement(true);
	}
	public void EndOfSinoTunelEvent(){
		CancelInvoke("SinoTunelEvent");
		CancelInvoke("SinoTunelEventHandler");
	}
	public void SpiralEvent(){
		_infoText = "You spin my head right round, round round...";
		myMeshGenereting.Spiral(false);
	}
	private void SpiralEventHandler(){
		myMeshGenereting.Spiral(true);
	}
	public void EndOfSpiralEvent(){
		CancelInvoke("SpiralEvent");
		CancelInvoke("SpiralEventHandler");
	}

	public void BrokenScreenEvent(){
		_infoText = "Huston we have a problem";
		// EndOfBrokenScreenEvent passes false to undo this.
		myCameraRotating.BrokenScreen(true);
	}
	private void BrokenScreenEventHandler(){
	}
	public void EndOfBrokenScreenEvent(){
		myCameraRotating.BrokenScreen(false);
		CancelInvoke("BrokenScreenEvent");
		CancelInvoke("BrokenScreenEventHandler");
	}

	/// <summary>
	/// Repeats DarknessEvent's setup step for step.
	/// </summary>
	public void AccelleratorEvent(){
		myLightScript.ToggleInvoking();
		myLightScript.RemoteChangeLight(myBlackColor);
		RenderSettings.fog = true;
		RenderSettings.fogDensity = .02f;
		RenderSettings.fogColor = Color.black;
		myCrease.enabled = false;
		_infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
	}
	private void AccelleratorEventHandler(){
		Debug.Log(" zaczynam spawnic Darnkes ");
		myGem.GetComponent<Light>().enabled = true;
		mySpawner.spinSpeed = 15;
		mySpawner.UpdateSpawners(3,2*mySpawner.ratio);
	}
	public void AccelleratorOfDarknessEvent(){
		Debug.Log(" koncze Event Dark");
		CancelInvoke("DarnkessEventHandler");
		CancelInvoke("DarknessEvent");
		myCrease.enabled = true;
		myLightScript.ToggleInvoking();
	}



	//DEFAULTS


	public void SetDefaultSpawning(){
		// Runs at Start and again after _replaceDelay from EnteringEvent, so handler choices such
		// as NoTunel or spawnBigMines last only until this reset.
		Debug.Log(" defaul spawning akeawueuawe");
		myMeshGenereting.NoTunel = false;
		mySpawner.spawnBigMines = false;
		myGem.GetComponent<Light>().enabled = false;
		mySpawner.UpdateSpawners();
	}

	public void ChangeTunelMat(){
	}

	public void ChangeGemMat(){
	}

	public void RestrictedCountdown(){
		_counter++;
	}

	public void Main () {

	}
}
