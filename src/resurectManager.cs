/*
 * Runs the revive minigame after fuel runs out, and the final-loss screen with its countdown.
 * NoFuel(0) opens the pump panel and calls PumpIt at roughly frame rate. Taps fill a power ring
 * that leaks ever faster; filling it past 84% twice revives the player, while an empty ring calls
 * NoFuel(1). NoFuel(1) ends the game, shows the loss panel and shrinks its time bar once a second,
 * and OnAddFinished revives through the ad path.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class resurectManager : MonoBehaviour {
	
	public ScoreManager myScoreManager;
	
	private int _myTaps;
	
	
	public Text myTapLabel;
	
	public GameObject PumpItPanel;
	
	public float fuelTapAdd;
	
	public float  _myPower;
	public Image myPowerRing;
	public float needPower;
	
	
	public float powerLeak;
	
	private bool isReseting;
	
	private int powerCounter;
	
	private Image _myBgImage;
	
	
	public GameObject TrueLoseItPanel;
	
	public Image TimeBar;
	
	private float _timer;
	public float TimeCountDown;
	
	
	public resurectManager()
	{
		// Starts true, so the first PumpIt calls play the reset animation and draw the ring down
		// from full (Start sets power to needPower) to about 20%.
		isReseting = true;
	}

	
	
	public GameObject watchAdButton;
	public Text watchAdInfo;
	public PanelManager myPanelManager;
	
	public EffectManager myEffectManager;
	public AddsManager myAddsManager;
	// Use this for initialization
	public void Start () 
	{
		_timer = TimeCountDown;
		_myPower = needPower;
		
	
	}
	
	public void TimeBarCounter()
	{
		// Counts down only while a whole second is left, so the bar stops at empty rather than
		// going below zero.
		if(_timer >= 1)
		{
			_timer-=1;
		}
		else
		{
			CancelInvoke("TimeBarCounter");
			_timer = 0;
			
		}
		
		
		// The width is the remaining share of 800: with TimeCountDown 10 and 7 left it is 560.
		TimeBar.rectTransform.sizeDelta 
		= new Vector2(1.0f* _timer / TimeCountDown*800, TimeBar.rectTransform.rect.height);
		
	}
	
	
	public void PumpIt()
	{
		
		
		if(isReseting)
		{
			ResetAnim();
		}
		else 
		{
			// Only touches that began this frame count, so holding a finger down adds power once.
			for(int i = 0; i < Input.touchCount; i++)
				if (Input.GetTouch(i).phase == TouchPhase.Began) 
				{
						_myPower += fuelTapAdd;
						_myTaps++;
						myTapLabel.text = _myTaps.ToString();
				}
		}
		
		UpdatePowerRing();

	}
	
	public void WatchAdd()
	{
		myAddsManager.ShowAd(gameObject);
	}
	
	public void OnAddFinished()
	{
		
		StartCoroutine(myEffectManager.ActivateShield()); 
		CancelInvoke("PumpIt");
		CancelInvoke("TimeBarCounter");
		myScoreManager.didLose = false;
		Debug.Log("wskzreszam bo obejrzalem");
		myPanelManager.HidePanel(TrueLoseItPanel);
		myScoreManager.Good(10);
		
		
		
		watchAdButton.active = false;
		watchAdInfo.text = ":( :( :(";
	}
	
	public void NoFuel(int stage)
	{
		
		switch(stage)
		{
		case 0:
			
			myPanelManager.ShowPanel(PumpItPanel);
			// The repeat rate is the frame time at the moment of this call.
			InvokeRepeating("PumpIt", 0.5f, Time.deltaTime);
			
			break;
			
			
			
		case 1: 
			Debug.Log("true lose from maze");
		if(PumpItPanel.active)
			PumpItPanel.active = false;
			myScoreManager.EndOfGame();
			myPanelManager.ShowPanel(TrueLoseItPanel);
			_timer = TimeCountDown;
			InvokeRepeating("TimeBarCounter", 0, 1);
			
			break;
			
		
		
		}
		

	}
	
	
	public void UpdatePowerRing()
	{
		_myPower -= powerLeak * Time.deltaTime;
		// The leak itself grows by one per second of play, so hesitating makes the ring drain
		// faster.
		powerLeak += 1 * Time.deltaTime;
		
		if(_myPower < 0)
		{
			myPowerRing.fillAmount = 0;
			Debug.Log("true lose from power ring");
			NoFuel(1);
			CancelInvoke("PumpIt");
			
		}
		else
		{
			
		myPowerRing.fillAmount = _myPower / needPower*1.0f;
		
		// Above 84% the first time, powerCounter becomes 1 and the ring restarts harder; the
		// second time, the player revives. With needPower 100 the first target is 84; needPower
		// then becomes 150, the ring drops to about 30 and the target becomes 126.
		if(_myPower > 0.84f*needPower)
		{
			if(powerCounter == 1)
			{
				StartCoroutine(myEffectManager.ActivateShield()); 
				CancelInvoke("PumpIt");
				myScoreManager.didLose = false;
				Debug.Log("wskzreszam bo wygralem");
				myPanelManager.HidePanel(PumpItPanel);
				myScoreManager.Good(2);
			}
			else
			{
				powerCounter++;
				
				
				ResetPowerRing();
			}
		}
		}
	}
	
	
	public void ResetPowerRing()
	{
		isReseting = true;
		// Each reset raises both the full mark and the leak by half.
		needPower *= 1.5f;
		powerLeak *= 1.5f;
	
		
	}
	
	
	public void ResetAnim()
	{
		// Eases toward 20% of needPower; stopping at 21% avoids waiting for the slow tail of the
		// lerp.
		_myPower = Mathf.Lerp(_myPower, 0.2f*needPower, Time.deltaTime*5);
		
		if(_myPower < 0.21f*needPower)
		 	isReseting = false;
	}
}
