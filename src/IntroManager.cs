/*
 * Runs a step-by-step tutorial on the first scene load and skips it on later loads. Each
 * StartMoving call advances stepCounter and tweens the player 300 units along z, after which
 * FinishedMoving invokes the method named in functionsName for that step and shows the matching
 * text from infos. StartMoving is public and is also called by EndDodgeMine after the mine dodge.
 * At step 6, or on a skip, FinishedIntro starts the game, shows the UI, removes the panel and ends
 * the pending tween.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class IntroManager : MonoBehaviour {


	public GameManager myGameManager;

	/// <summary>
	/// False only until the first Start in the process; being static, it then stays true, so every
	/// later load skips the intro.
	/// </summary>
	public static bool isFirstTime;

	public GameObject scoreLabel;
	public GameObject fueelSign;

	
	private float _differenceZ;
	
	public Image panelImage;
	public GameObject panel;
	public GameObject arrows;
	public Text infoLabel;

	public GameObject gem;
	public GameObject mine;
	

	public Transform player;
	public Transform spawner;

	public bestIntepretor myMusicHadler;

	private Tweener tmpHoTween;



	public SoundManager myMusicManager;

	public Vector3 tagetPlace;

	public void Start () {
	
				
		HOTween.Init ();



		_differenceZ=player.position.z-spawner.position.z;



		tagetPlace=player.position;




		if(isFirstTime)
		SkipIntro();
			else
			isFirstTime=true;





			tmpHoTween=HOTween.To(player,0.1f,new TweenParms().Prop("position",player.position));
	
	}

	public float speed;

	public string[] functionsName;
	public string[] infos;
	

	/// <summary>
	/// Starts at -1 so that the first StartMoving runs step 0.
	/// </summary>
	public int stepCounter=-1;



	public void Update () {
	
	}

	public void ShowFuelLabel()
	{


		fueelSign.SetActive(true);
	}

	public void ShowUI()
	{
		scoreLabel.SetActive (true);
		fueelSign.SetActive (true);
	}






	
	public void HideAll()
	{




		scoreLabel.SetActive (false);
		fueelSign.SetActive (false);
		arrows.SetActive (false);

		infoLabel.enabled=false;
	}


		

	public void FinishedIntro()
	{


		
		myGameManager.StartGame ();
		myMusicManager.EndOfIntro ();

		ShowUI ();


		Destroy (panel);

		if(tmpHoTween!=null)
		{
			tmpHoTween.Complete();
			tmpHoTween.Kill();


		}


	}




	public void StartMoving()
	{


		HideAll ();

		stepCounter++;

		if (stepCounter == 6) {
		
			FinishedIntro();

		} else {



			tagetPlace.z+=300;

			// Step 4 still advances tagetPlace but skips the tween and calls FinishedMoving at
			// once.
			if(stepCounter!=4)
				{
				

					if(tmpHoTween!=null)
					{
					tmpHoTween.Complete();
						tmpHoTween.Kill();
					}



				tmpHoTween = HOTween.To(player,1,
			                        new TweenParms().Prop("position",tagetPlace).OnComplete(FinishedMoving));
			
			}
				else
					FinishedMoving();
		}
	}

	public void Move()
	{
		if (Mathf.Abs (player.position.z - tagetPlace.z) > 20)
			player.position = Vector3.Lerp (player.position, tagetPlace, Time.deltaTime * speed);
		else {

			CancelInvoke("Move");
			FinishedMoving();



		}
	}
	
	public void SkipIntro()
	{
		



		tagetPlace.z=0;


		// Set past the step range, so when Move arrives and calls FinishedMoving, no step method
		// runs as long as functionsName has at most 16 entries.
		stepCounter=16;
		InvokeRepeating("Move",0,Time.deltaTime);

		FinishedIntro ();

	}


	public void FinishedMoving()
	{
		
		// infos must be at least as long as functionsName, since the same index reads both arrays.
		if (stepCounter<functionsName.Length) {
			
			Invoke (functionsName [stepCounter], 0);
			infoLabel.text = infos [stepCounter];
			infoLabel.enabled=true;
			
		}
	}

	public void StartSlowMove()
	{
		InvokeRepeating("SlowMove",0,Time.deltaTime);

	}

	public void SlowMove()
	{

			Vector3 pos = player.position;
		
			pos.z = player.position.z + 40*speed *Time.deltaTime;
			
		player.position = pos;
        


		
	}

	public void ShowMoving()
	{





		arrows.SetActive (true);

	}

	public void ShowGem()
	{
		Vector3 pos = player.position;


            pos.z = player.position.z + 80;
		pos.y= pos.y-10;




		
		Instantiate (gem,pos,gem.transform.rotation);
	}

	public void ShowMine()
	{
		Vector3 pos = player.position;
		
		
		pos.z = player.position.z + 100;
		pos.y= pos.y-10;
		

		Instantiate (mine,pos,gem.transform.rotation);
	}


	

	public void DodgeMine()
	{
		
		
		StartSlowMove ();
		
		Invoke ("EndDodgeMine",5);
		
	}


	public void EndDodgeMine()
	{
		
		
		CancelInvoke ("SlowMove");

				// Uses Unity's null test, so StartMoving is only called while arrows has not been
				// destroyed.
				if(arrows)
		StartMoving ();
		
		
	}

	public void LastWords()
	{
	}

	public void ShowPanels()
	{



	}




}
