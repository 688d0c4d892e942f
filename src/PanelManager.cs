/*
 * Shows and hides modal panels over the running game. ShowPanel starts a repeating fade that
 * darkens a background image and lowers the music pitch to zero, then pauses the spawner, mesh
 * generator, score, level and movement components. HidePanel runs the reverse fade and resumes
 * them. Each fade repeats at the frame time measured when it starts and stops itself once it
 * reaches its threshold.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelManager : MonoBehaviour {


	public Image _myBgImage;

	public GameObject TrueLoseItPanel;

	
	public Image TimeBar;
	private float _timer;
	public float TimeCountDown;

	public bestIntepretor myInterpretor;
	public LightAndEffects myLightScript;
	public NewSpawn mySpawnScript;
	public rotatonMove myRotationMove;
	public PlayerColl myPlayerColl;
	public newProceduralmeshMaking myMeshGenerator;
	public CameraMove myPlayerMove;
	public ScoreManager myScoreManger;
	public levelManager  myLevelManager;


	public AudioSource myAudio;
	
	
	public void Start () {
	
	}

	public void ShowPanel(GameObject panel)
	{
		BackGroundFunction(0);

		panel.SetActive (true);

		PauseBackground ();
	}

	public void HidePanel(GameObject panel)
	{
		BackGroundFunction(1);

		
		panel.SetActive (false);

		UnPauseBackground();
	}

	//blur Bg



	
	public void BackGroundFunction(int i)
	{
		 

			
		string _tmp=null; 

		if (i==0)
		_tmp="DarkenBackGround";
		else _tmp="AnissoBackGround";

			// The interval is the frame time at this call; 0 selects darkening, and any other
			// value selects restoring.
			InvokeRepeating (_tmp, 0, Time.deltaTime);





	}


	public void DarkenBackGround()
	{
		// Lerp only approaches 250/255, so the fade eases on while alpha is below 248/255, then
		// alpha and pitch snap to 1 and 0 and the repetition stops; with a deltaTime of 0.016,
		// each tick closes about 2% of the gap.
		if (_myBgImage.color.a < 248/255f) {

			//darken big
			Color _tmpCol = _myBgImage.color;
			_tmpCol.a = Mathf.Lerp (_myBgImage.color.a, 250/255f, Time.deltaTime * 1.3f);
			_myBgImage.color = _tmpCol;

			
			myAudio.pitch=Mathf.Lerp (myAudio.pitch,0, Time.deltaTime * 1.3f);


		} else {

			//set
			Color _tmpCol = _myBgImage.color;
			_tmpCol.a = 1;
			_myBgImage.color = _tmpCol;

			myAudio.pitch=0;


			CancelInvoke("DarkenBackGround");
				}



	}


	private void AnissoBackGround()
	{

			Color _tmpCol;





		if (_myBgImage.color.a > 0.1f) {
			
			//blur again
			CancelInvoke("DarkenBackGround");



			_tmpCol = _myBgImage.color;
			_tmpCol.a = Mathf.Lerp (_myBgImage.color.a, 0, Time.deltaTime * 1.3f);

				_myBgImage.color = _tmpCol;

			myAudio.pitch=Mathf.Lerp (myAudio.pitch,1, Time.deltaTime * 2);


		} else {

			//set


			
			
			_tmpCol = _myBgImage.color;
			_tmpCol.a = 0;
			
			_myBgImage.color = _tmpCol;

			myAudio.pitch=1;

			CancelInvoke("AnissoBackGround");

				}
		

	}

	public void PauseBackground()
	{
		Debug.Log ("pased");

		myInterpretor.PauseInvokes ();
		myMeshGenerator.PauseInvokes ();
		mySpawnScript.PauseInvokes ();
		myScoreManger.PauseInvokes ();


		myLevelManager.Pause ();
		myLightScript.enabled=false;
		mySpawnScript.enabled=false;
		myRotationMove.enabled=false;
		myPlayerColl.enabled=false;
		myMeshGenerator.enabled=false;
		myPlayerMove.enabled=false;
	}


	public void UnPauseBackground()
	{
		Debug.Log ("Unpased");


		myLevelManager.UnPause ();
		myInterpretor.StartInvokes ();
		myMeshGenerator.UnPauseInvokes ();
		mySpawnScript.UnPauseInvokes ();
		myScoreManger.UnPauseInvokes ();


		myLightScript.enabled=true;
		mySpawnScript.enabled=true;
		myRotationMove.enabled=true;
		myPlayerColl.enabled=true;
		myMeshGenerator.enabled=true;
		myPlayerMove.enabled=true;
	}
	
	
}
