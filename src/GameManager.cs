/*
 * Sets up a round. It shows an ad on some scene loads, fixes the frame rate, fades the scene in,
 * spreads the base speed over the player, camera, mesh generator and spawner, and activates the
 * chosen model. StartGame enables the level, score, movement and mesh components. Every 5 seconds
 * SpeedUp raises the speed along myHardnesCurve toward maxGameSpeed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

	public ScoreManager myScoreManager;
	public NewSpawn mySpawner;
	public CameraMove myPlayerFollowMove;
	public rotatonMove myPlayerRotMove;
	public newProceduralmeshMaking myMeshGenereting;
	public LightAndEffects myLightScript;
	public CameraSmoothFollow myCameraFollow;
	public modelPhantom myPhantomFollow;
	public levelManager myLevelManager;

	public float _CurrentSpeed;



	public float maxGameSpeed;



	public SmoothChangeScene mySmoothChangeScene;
	public FastBloom myBloom;

	public GameObject[] myModels;
	public Texture[] myTiles;

	public Material myMaterial;
      /// <summary>
      /// Static, so it survives scene reloads; because it is read before being incremented in
      /// Start, an ad is attempted on the 2nd, 5th, 8th... load, and only when one is ready.
      /// </summary>
      public static int gamesPlayed=2;

	public AnimationCurve myHardnesCurve;
	private float _myEvaulationTime;
	
	public int myGameTime;
	public int GameSpeed;
  
	public void Start () {
		
		if (Advertisement.isReady () && gamesPlayed % 3 == 0) {
			Advertisement.Show();
		}
      
		gamesPlayed++;

		Application.targetFrameRate=60;

		mySmoothChangeScene.InNoVolume();
      
		UpdateGameSpeed();
		InvokeRepeating("SpeedUp",5,5);
      
		LoadPreferences ();
      
		if (PlayerPrefs.GetInt ("bloom", 1) == 0)
			myBloom.enabled = false;

	}

	public void StartGame()
	{

		myLevelManager.enabled=true;
		myScoreManager.enabled=true;
		myPlayerFollowMove.enabled=true;
		myMeshGenereting.enabled=true;
	}


	public void UpdateGameSpeed()
	{
		//PLAYER
		_CurrentSpeed = GameSpeed;
		myPlayerRotMove.rotSpeed=GameSpeed;
		
		myPlayerFollowMove.speed=GameSpeed;
		
		
		//LEVELGENERATOR
		myMeshGenereting.speed=maxGameSpeed;
		
		myCameraFollow.speed=myPhantomFollow.speed=GameSpeed/60f;
		
		
		
		// Both ratios are scaled from their current values, so each call compounds; for a
		// maxGameSpeed of 100, the mesh ratio is halved and the spawner ratio multiplied by 1.5.
		myMeshGenereting.ratio=myMeshGenereting.ratio/(maxGameSpeed/50);
	
		myMeshGenereting.omega.x=myMeshGenereting.omega.z=GameSpeed/5f;

		//SPAWNER
		
		mySpawner.ratio=mySpawner.ratio*(150/maxGameSpeed);
		
	}

	public float GetSpeed()
	{
		
		
		// Each call advances the curve time by 5/myGameTime; called every 5 seconds, the curve
		// time reaches 1 after myGameTime seconds.
		_myEvaulationTime += (5f / myGameTime)*1f;
		
		Debug.Log (" ewaluacja " + _myEvaulationTime);
		Debug.Log (" wartosc walacja " + myHardnesCurve.Evaluate (_myEvaulationTime));
		
		Debug.Log (" wartosc " + myHardnesCurve.Evaluate (_myEvaulationTime)*(maxGameSpeed-GameSpeed));
		
		return myHardnesCurve.Evaluate (_myEvaulationTime)*(maxGameSpeed-GameSpeed);
	}
	
	public void SpeedUp()
	{
		// Example: GameSpeed 50, maxGameSpeed 100 and a curve value of 0.4 give 50 + 0.4*50 = 70,
		// which is within the clamp, and the camera followers then get 70/60.
		_CurrentSpeed = myPlayerFollowMove.speed = Mathf.Clamp(GameSpeed+GetSpeed(),GameSpeed,maxGameSpeed);
		
		myCameraFollow.speed=myPhantomFollow.speed =_CurrentSpeed/60;
		
		myPlayerFollowMove.speed = _CurrentSpeed;
		
		myPlayerRotMove.rotSpeed+=0.0005f*GameSpeed;
		
		myScoreManager.scoreSpeed+=1;
		
		myCameraFollow.speed=myPhantomFollow.speed = _CurrentSpeed/60;
	}
	
	
	
	
	

	
	
	public void Play()
	{
		
		mySmoothChangeScene.Out(1);
	}
	
	public void Menu()
	{
		
		mySmoothChangeScene.Out(0);
	}



	public void LoadPreferences()
	{
		PickModel(PlayerPrefs.GetString("chosenModel","SkyReaver"));
	}


	private void PickTile(string  name)
	{
		foreach (var tile in myTiles) {
			
			if(tile.name==name)
				myMaterial.mainTexture=tile;
			
		}
	}
	
	/// <summary>
	/// Activates every model whose name matches and leaves the others as they are.
	/// </summary>
	public void PickModel(string name)
	{
		foreach (var model in myModels) {
			
			if(model.name==name)
				model.SetActive(true);
		}
	}

}
