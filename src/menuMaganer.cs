/*
 * Drives the main menu. It starts the ads service once per app run, loads saved settings into the
 * slider and toggles, and writes them back to PlayerPrefs when they change. It also switches
 * scenes and opens or closes panels. OnConnect sets the status text and fades the online buttons
 * according to whether the connection succeeded.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class menuMaganer : MonoBehaviour 
{
	public float sensitivity;
	/// <summary>
	/// Static, so the flag survives scene reloads and Connect runs once per app run rather than
	/// once per menu visit.
	/// </summary>
	private static bool _didTryToConnect;
	private static bool _isConnect;
	
	public Slider mySlider;
	public rotatonMove myRotMove;
	
	public GameObject socialPanel;
	
	public SmoothChangeScene mySmoothChangeScene;
	
	public Text noInternet;
	public Text achievText;
	public Text fameScoreText;
	
	public Image fameScoreImage;
	public Image achievImage;
	
	public GameObject CredtisPanel;
	
	public Slider sensitivtySlider;
	
	public Toggle musicToggle;
	public Toggle vibrToggle;
	public Toggle visualToggle;
	public Toggle bloomToggle;
	
	public AudioSource myAudioSource;
	
	public TileStats[] myTiles;
	
	public Material myTileMat;
	
	public FastBloom myBloom;
	
	public menuMaganer()
	{
		// Start overwrites this with the saved "sens" value, which defaults to 1.
		sensitivity = 0.5f;
	}
	
	public void Start () 
	{
		if (!_didTryToConnect)
		{
			Connect();
			_didTryToConnect = true;
			
		}
		
		mySmoothChangeScene.In();
		sensitivity = PlayerPrefs.GetFloat("sens", 1);
		
		SetIntial();
	}
	
	private void SetIntial()
	{
		// Uses tile "rect" when none is saved; PickTile leaves the material as it is if no tile
		// has that name.
		PickTile(PlayerPrefs.GetString("chosenTile", "rect"));
		Application.targetFrameRate = 60;
		sensitivtySlider.value = sensitivity;
		// PlayerPrefs keeps the toggles as ints: "visual" defaults to off, the other three to on.
		musicToggle.isOn = IntToBool(PlayerPrefs.GetInt("music", 1));
		vibrToggle.isOn = IntToBool(PlayerPrefs.GetInt("vibr", 1));
		visualToggle.isOn = IntToBool(PlayerPrefs.GetInt("visual", 0));
		bloomToggle.isOn = IntToBool(PlayerPrefs.GetInt("bloom", 1));
		
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
		
		
	}
	
	public void Play()
	{
		mySmoothChangeScene.Out(1);
	}
	
	public void Shop()
	{
		mySmoothChangeScene.Out(2);
	}
	
	
	public void Exit () 
	{
		Application.Quit();
	}
	
	public void Menu () 
	{
		// Loads scene index 0 at once, without the fade used by Play and Shop.
		Application.LoadLevel(0);
	}
	
	public void SocialPanelShow()
	{
		
		socialPanel.active = true;
	}
	
	public void SocialPanelHide()
	{
		socialPanel.active = false;
	}
	
	
	public void OnConnect(bool success)
	{
		// Failure sets the texts to alpha 100/255 ≈ 0.39 and the images to 30/255 ≈ 0.12. Success
		// sets the texts to 1 and the images to 130/255 ≈ 0.51. Only alpha changes; the RGB colour
		// stays.
		_isConnect = success;
	if(!_isConnect)
		{
			noInternet.text = "No internet connection :<";
			
			float s = 100;
			
			Color fameColor = achievText.color;
			float alpha = s/255f; // Alpha value in range 0.0 to 1.0
			fameColor.a = alpha;
			achievText.color = fameColor;
			
			
			float a = 100;
			
			Color achievColor = fameScoreText.color;
			float alphaa = a/255f; // Alpha value in range 0.0 to 1.0
			achievColor.a = alphaa;
			fameScoreText.color = achievColor;
			
			
			
			float o = 30;
			
			Color fameImageColor = fameScoreImage.color;
			float alphao = o/255f; // Alpha value in range 0.0 to 1.0
			fameImageColor.a = alphao;
			fameScoreImage.color = fameImageColor;
			
			
			
			float e = 30;
			
			Color achievImColor = achievImage.color;
			float alphae = e/255f; // Alpha value in range 0.0 to 1.0
			achievImColor.a = alphae;
			achievImage.color = achievImColor;
			
			
		}
		else
		{
			
			noInternet.text = "Succesfully connected :)";
			
			float achieends = 255;
			
			Color fameColor = achievText.color;
			float alpha = achieends/255f; // Alpha value in range 0.0 to 1.0
			fameColor.a = alpha;
			achievText.color = fameColor;
			
			
			float scoreends = 255;
			
			Color achievColor = fameScoreText.color;
			float alphaa = scoreends/255f; // Alpha value in range 0.0 to 1.0
			achievColor.a = alphaa;
			fameScoreText.color = achievColor;
			
			
			
			float o = 130;
			
			Color fameImageColor = fameScoreImage.color;
			float alphao = o/255f; // Alpha value in range 0.0 to 1.0
			fameImageColor.a = alphao;
			fameScoreImage.color = fameImageColor;
			
			
			
			float e = 130;
			
			Color achievImColor = achievImage.color;
			float alphae = e/255f; // Alpha value in range 0.0 to 1.0
			achievImColor.a = alphae;
			achievImage.color = achievImColor;
			
		}
	
	}
	
	public void Connect()
	{
		
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_GAME_ID", true);
	}
	
	public void ShowAchieves()
	{
		GoogleServicesManager.ShowAchieves();
	}
	public void FameScore()
	{
		GoogleServicesManager.ShowScores();
	}
		
	public void AccuracyChanged(float f)
	{
		sensitivity = f;
		
		// Saved under the same "sens" key that Start reads, and passed straight to the player
		// rotation.
		PlayerPrefs.SetFloat("sens", f);
		myRotMove.sensitivity = sensitivity;
		
	}
	
	public void OnMusicToglle(bool b)
	{
		// Reads the toggle's current state rather than the parameter b.
		PlayerPrefs.SetInt("music", BoolToInt(musicToggle.isOn));
		myAudioSource.enabled = musicToggle.isOn;
			
	}
	public void OnVibrToglle(bool b)
	{
		PlayerPrefs.SetInt("vibr", BoolToInt(vibrToggle.isOn));
		
	}
	public void OnVisualToglle(bool b)
	{
		PlayerPrefs.SetInt("visual", BoolToInt(visualToggle.isOn));
		
		
	}
	
	public void OnBloomToglle(bool b)
	{
		PlayerPrefs.SetInt("bloom", BoolToInt(bloomToggle.isOn));
		myBloom.enabled = bloomToggle.isOn;
			
			
	}
	
	
	public int BoolToInt(bool b)
	{
		// Maps true to 1 and false to 0 for storage in PlayerPrefs.
		int res = 1;
		if(!b)
			res = 0;
		return res;
	}
	
	public bool IntToBool(int i)
	{
		bool res = false;
		// Any non-zero value counts as true.
		if(i != 0)
			res = true;
		return res;
	}
	
	public void OnCredtisClick()
	{
		CredtisPanel.active = true;
	}
	
	public void OnCredtisQuitClick()
	{
		CredtisPanel.active = false;
	}
	
	public void PickTile(string name)
	{
		
		foreach(TileStats it in myTiles)
		{
			
			
			// The first tile whose tileName matches is applied, and the search stops there.
			if(it.tileName == name)
			{
				myTileMat.mainTexture = it.myTexture;
				break;
			}
		}
		
	}
}
