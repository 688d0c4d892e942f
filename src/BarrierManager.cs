/*
 * Handles pointer input for two minigames, gated by the doBarriers and doWeb flags: tapping glass
 * barriers and swiping through pipes. While the button is held, Update casts from the main camera.
 * A barrier hit scores, spawns shards and destroys the barrier. Pipes touched by a sphere cast are
 * tallied per pipe in myPipes. On release, a long enough final drag destroys the pipe hit on the
 * most frames, feeds a combo counter, and the tally is then cleared. The same drag test closes the
 * pipe info panel opened by StartIntro.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// One tally slot holds a pipe seen by the sphere cast and the number of held frames it was hit on;
/// being a class, maxPipe can refer to the very same slot as an entry of myPipes.
/// </summary>
[Serializable]
public class Pipe
{
	public GameObject pipeObject;
	public int pipeCounter;
}

public class BarrierManager : MonoBehaviour {


	public GameObject shards;

	public ScoreManager myScoreManager;

	public levelManager myLevelManager;

	private bool _doClick=true;

	public bool doBarriers;

	public bool doWeb=true;

	Ray ray;
	RaycastHit hit;

	public bool _didShot;
	/// <summary>
	/// Pointer position on the latest held frame, so on release the measured drag is only the
	/// movement between the last held frame and button-up, not the whole gesture.
	/// </summary>
	Vector2 _lastPos;


	/// <summary>
	/// Squared pixel distance; the threshold of 250 corresponds to roughly 15.8 pixels.
	/// </summary>
	public int deltaPos;





	public bool didDown;

	/// <summary>
	/// Since assignment copies the reference, once maxPipe points into myPipes, ClearPipeTab resets
	/// it as well.
	/// </summary>
	public Pipe maxPipe;
	public Pipe [] myPipes;


	public GameObject hitedStick;

	public float swipeCounter;
	/// <summary>
	/// Combo window in seconds; a swipe counts towards the combo only while this is above zero.
	/// </summary>
	private float _timer;


	/// <summary>
	/// Grows by 0.5 per counted swipe and is truncated when added to the font size, so successive
	/// swipes add 0, 1, 1, 2, 2... points.
	/// </summary>
	private float _textScale;
	public Text mySwipeCounterText;


	public SwaqManager mySwagManager;

	public SoundManager myAudioManager;


	public PanelManager myPanelManager;



	public GameObject myPipesPanel;

	private bool _doWebInfo=false;



	//avhievemnets

	public AchievManager myAchievManager;
	public int _barriersDestroyed;


	public void Start () {
		mySwipeCounterText.enabled=false;

	}

	/// <summary>
	/// Only the strings "barriers" and "pipes" have an effect; ending pipes also hands the combo
	/// count, truncated to int, to the SwaqManager.
	/// </summary>
	public void EndEvent(string eventName)
	{

		if(eventName=="barriers")
			doBarriers=false;

		if(eventName=="pipes")
		{
			doWeb=false;
			mySwagManager.SwaqThing((int)swipeCounter);
		}
	}

	public void Update () {
		if (Input.GetMouseButton (0)) {

			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
			if (doBarriers && _doClick) 
			{
					
                // Any hit within 500 units starts the cooldown, but only objects tagged barrier
                // react.
                if (Physics.Raycast(ray, out hit, 500))
                {

                    StartCoroutine(ClickCD());

					string _objTag= hit.transform.tag;

                    switch (_objTag)
                    {
                        case "barrier":
                            {

                                myScoreManager.Good(1);
                                Instantiate(shards, hit.transform.position, hit.transform.rotation);

                                myAudioManager.PlaySound(SoundsTypes.breakGlass);

                                // destroy after hit destroyer
                                _barriersDestroyed++;
                                if(_barriersDestroyed > 5)
                                {
                                    myAchievManager.UnlockAchievement(Achievements.Destroyer, (_barriersDestroyed / 15));

                                }


                                // The grandparent of the hit transform is destroyed, so the
                                // collider sits two levels below the removed object.
                                Destroy(hit.transform.parent.parent.gameObject);
                                break;
                            }

                        default:
                            break;
                    }

                }












            }




			if(doWeb)//web dodging part
			{
				
				_lastPos=(Vector2)Input.mousePosition;


				// A sphere of radius 3 out to 200 units catches pipes more easily than a thin ray;
				// each held frame touching a pipe adds one to its tally.
				if (Physics.SphereCast(ray,3, out hit, 200))
				{
					if(hit.transform.tag=="pipe")
						
					{

						hitedStick=hit.transform.gameObject;
						PipesHandle(hit.transform.gameObject);
					
						CheckForMaxPipe();


          		 	}



				}
				
			}




			if(_doWebInfo)
			{
				
				_lastPos=(Vector2)Input.mousePosition;

			}

		}
		
		
		if (Input.GetMouseButtonUp (0)) {

			if(_doWebInfo)
			{
				
				// Example: last held position (100,100) and release (110,112) give 100+144=244,
				// which is not enough; (112,112) gives 288 and closes the panel.
				deltaPos =(int)(_lastPos - (Vector2)Input.mousePosition).sqrMagnitude;
				
				if(Mathf.Abs(deltaPos)>250)
				{
					
					FinishedInfo();
					
				}
				
			}


			if (doWeb )
			{
				deltaPos =(int)(_lastPos - (Vector2)Input.mousePosition).sqrMagnitude;
				Debug.Log (" moja delta to " + deltaPos);
				
				
				CheckForMaxPipe();
				
				if(Mathf.Abs(deltaPos)>250)
				{
					
				// Skipped when maxPipe holds no object, for example when no pipe was tallied since
				// the last clear.
				if(maxPipe.pipeObject){
				Instantiate(shards, maxPipe.pipeObject.transform.position, maxPipe.pipeObject.transform.rotation);
				Destroy(maxPipe.pipeObject);

				myAudioManager.PlaySound(SoundsTypes.whoops);

				SwipeCounter();
					}
				}



			// Runs on every release in pipe mode, drag or not, so tallies never carry over between
			// presses.
			ClearPipeTab();
			
			
			
			}
		

		}
	

	}


	/// <summary>
	/// The first swipe only opens a 2 second window and shows the text; each swipe inside the
	/// window counts, resets the window to 0.5 seconds, and enlarges and tilts the text.
	/// </summary>
	private void SwipeCounter()
	{
		if(_timer>0)
		{
			swipeCounter++;


			//achives

			if(swipeCounter > 10)
			{
				myAchievManager.UnlockAchievement(Achievements.Slasher,(swipeCounter/30));



			}






			_textScale+=0.5f;

			_timer=0.5f;

			mySwipeCounterText.color=new Color(mySwipeCounterText.color.r,mySwipeCounterText.color.g,mySwipeCounterText.color.b,1);
			mySwipeCounterText.text=swipeCounter.ToString();

			mySwipeCounterText.fontSize=mySwipeCounterText.fontSize+(int)_textScale;

			// The integer Range excludes its upper bound, so the tilt lies between -45 and 44
			// degrees.
			int _rndRotZ=UnityEngine.Random.Range(-45,45);
			Quaternion _tmpRot= mySwipeCounterText.rectTransform.localRotation;
			
			Vector3 _tmpEulerAngles =_tmpRot.eulerAngles;
			_tmpEulerAngles.z=_rndRotZ;
			_tmpRot.eulerAngles=_tmpEulerAngles;
			
			mySwipeCounterText.rectTransform.localRotation=_tmpRot;



			
		}else

		{
			_timer=2;
			
			mySwipeCounterText.enabled=true;
			
			// The repeat interval is three times the frame time measured at this call and stays
			// fixed after that.
			InvokeRepeating("SwipeCounterTimer",0,Time.deltaTime*3);
			
		}
		
		
	}
	
	/// <summary>
	/// Each tick takes three frame times off _timer and fades alpha toward zero; when the window
	/// runs out, the text hides, the scale resets and the repetition stops, so the next swipe opens
	/// a fresh window.
	/// </summary>
	private void SwipeCounterTimer()
	{
		if(_timer>0)
		{
			_timer-=1*Time.deltaTime*3;
			
			mySwipeCounterText.color=new Color(mySwipeCounterText.color.r,mySwipeCounterText.color.g,mySwipeCounterText.color.b,Mathf.Lerp(mySwipeCounterText.color.a,0,Time.deltaTime*6));
			
		}else{
			
			
			mySwipeCounterText.enabled=false;
			_textScale=0;
			
			CancelInvoke("SwipeCounterTimer");
		}
		
		
	}



    /// <summary>
    /// After a barrier hit, the flag is cleared until the coroutine resumes, which is no earlier
    /// than the end of the next frame, so barrier hits are never handled on two consecutive frames.
    /// </summary>
    public IEnumerator ClickCD ()
	{
			_doClick=false;
		
				yield return new WaitForSeconds(0.01f);
				
        		_doClick=true;

	}
	
















	//==============density pipes part of script===========
	



	
	public void PipesHandle(GameObject myObj)
	{
	
		
		// Slots fill from the front and are cleared together, so a pipe already tallied is found
		// before the first empty slot; when all slots hold other pipes, the hit is ignored.
		for (int i = 0; i < myPipes.Length; i++) 
		{
			
			if(myObj == myPipes[i].pipeObject)
			{
				myPipes[i].pipeCounter=myPipes[i].pipeCounter+1;
				break;
			}
			
			if(myPipes[i].pipeObject ==null)
			{
				myPipes[i].pipeObject = myObj;
				myPipes[i].pipeCounter=1;
				break;
			}
			
		}
		
	
		
	}
	
	public void ClearPipeTab()
	{
		for (int i = 0; i < myPipes.Length; i++) {
			
			myPipes[i].pipeObject =null;
			myPipes[i].pipeCounter=0;
			
		}
		
	}
	
	
	public void CheckForMaxPipe()
	{
		for (int i = 0; i < myPipes.Length; i++) 
		{
			
			// The strict comparison keeps the earlier slot on ties.
			if(maxPipe.pipeCounter < myPipes[i].pipeCounter )
				maxPipe=myPipes[i];
			
		}
		
		
		
	}






	/// <summary>
	/// Shows the pipe info panel, which pauses the game, and arms the drag test that leads to
	/// FinishedInfo.
	/// </summary>
	public void StartIntro()
	{

		Debug.Log ("pokazuje panel");
		
		_doWebInfo=true;
		
		myPanelManager.ShowPanel(myPipesPanel);
	}



	public void FinishedInfo()
	{
		
		_doWebInfo=false;
		myPanelManager.HidePanel(myPipesPanel);
		
		// The level manager's EndSpawnWeb coroutine runs on this component, not on the level
		// manager.
		StartCoroutine(myLevelManager.EndSpawnWeb());
	}




}
