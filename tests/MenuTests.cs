/*
 * Drives the menu scene through the Play helper. Saved prefs must reach the settings controls and
 * camera effects, and changing a control must write its pref back. Buttons must load scenes, open
 * and close panels, and open the sign-in screens, while a background spawner rebuilds on its own
 * timer.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartLoadsTheSavedSettingsFadesInAndShowsTheSignIn()
	{
		// Each pref here must reach its control or effect: slider at 1.5, music toggle and camera
		// audio off, bloom off, and the hex tunnel texture.
		using (Play p = new Play("menu", "float sens 1.5", "int music 0", "int bloom 0", "string chosenTile hex"))
		{
			p.Wait(3);
			Assert.Equal(1.5f, p.Get<Slider>("SensitivitySlider").value);
			Assert.False(p.Get<Toggle>("MusicToggle").isOn);
			Assert.False(p.Get<AudioSource>("Camera").enabled);
			Assert.False(p.Get<FastBloom>("Camera").enabled);
			Assert.Equal("hex", Assets.tunnel.mainTexture.name);
			// After three seconds the fade-in is complete, ads report ready, the connection label
			// shows success and the achievement image sits at alpha 130/255.
			Assert.Equal(0, p.Get<Image>("DarkImage").color.a);
			Assert.True(Advertisement.isReady());
			Assert.Equal("Succesfully connected :)", p.Get<Text>("NoInternet").text);
			Assert.Equal(130 / 255f, p.Get<Image>("AchievImage").color.a, 3);
		}
	}

	[Fact]
	public void SettingsAreSavedAndSwitchSteeringMusicAndBloom()
	{
		using (Play p = new Play("menu"))
		{
			// Each control change writes its pref line immediately, and sensitivity also reaches
			// the ship's rotatonMove.
			p.Wait(1).Do("slider SensitivitySlider 0.7", "toggle MusicToggle off", "toggle VibrationToggle off", "toggle VisualToggle on", "toggle BloomToggle off");
			Assert.Equal(0.7f, p.Get<rotatonMove>("Ship").sensitivity);
			Assert.Equal("float sens 0.7", Play.Pref("float sens"));
			Assert.Equal("int music 0", Play.Pref("int music"));
			Assert.Equal("int vibr 0", Play.Pref("int vibr"));
			Assert.Equal("int visual 1", Play.Pref("int visual"));
			Assert.Equal("int bloom 0", Play.Pref("int bloom"));
			Assert.False(p.Get<AudioSource>("Camera").enabled);
			Assert.False(p.Get<FastBloom>("Camera").enabled);
			// Turning music and bloom back on re-enables the camera audio and FastBloom.
			p.Do("toggle MusicToggle on", "toggle BloomToggle on");
			Assert.True(p.Get<AudioSource>("Camera").enabled);
			Assert.True(p.Get<FastBloom>("Camera").enabled);
		}
	}

	[Fact]
	public void ButtonsLoadTheirScenesAndOpenAndClosePanels()
	{
		using (Play p = new Play("menu"))
		{
			p.Wait(2).Do("send MenuManager SocialPanelShow", "send MenuManager OnCredtisClick");
			Assert.True(p.Find("SocialPanel").active);
			Assert.True(p.Find("CreditsPanel").active);
			p.Do("send MenuManager SocialPanelHide", "send MenuManager OnCredtisQuitClick");
			Assert.False(p.Find("SocialPanel").active);
			Assert.False(p.Find("CreditsPanel").active);

			// Waits of two to three seconds cover each scene fade and load.
			p.Do("send MenuManager Shop").Wait(2);
			Assert.Equal("shop", Application.loadedLevelName);
			p.Wait(2).Do("send ShopManager Quit").Wait(3);
			Assert.Equal("menu", Application.loadedLevelName);
			IntroManager.isFirstTime = true;
			p.Wait(2).Do("send MenuManager Play").Wait(3);
			Assert.Equal("main", Application.loadedLevelName);
			p.Wait(2).Do("send GameManager Menu").Wait(3);
			Assert.Equal("menu", Application.loadedLevelName);
			// Menu sent while already in the menu keeps the scene, and Exit sets the host's quit
			// flag.
			p.Do("send MenuManager Menu", "wait 0.1");
			Assert.Equal("menu", Application.loadedLevelName);
			p.Do("send MenuManager Exit", "wait 1");
			Assert.True(p.host.quit);
		}
	}

	[Fact]
	public void AchievementAndLeaderboardScreensOpen()
	{
		using (Play p = new Play("menu"))
		{
			// Each send logs its screen opening once.
			p.Wait(1).Do("send MenuManager ShowAchieves", "send MenuManager FameScore");
			Assert.Equal(1, p.Count("[sign-in] achievements screen opens"));
			Assert.Equal(1, p.Count("[sign-in] leaderboard screen opens"));
		}
	}

	[Fact]
	public void BackgroundSpawnerRebuildsEveryTwentySecondsAndSpawns()
	{
		using (Play p = new Play("menu"))
		{
			// The rebuild line is logged once within 19 s and a second time by 21 s. More than
			// five gems and mines exist by then.
			p.Wait(19);
			Assert.Equal(1, p.Count("Updejtuje spawnery dzifkkki !!!!!"));
			p.Wait(2);
			Assert.Equal(2, p.Count("Updejtuje spawnery dzifkkki !!!!!"));
			int items = 0;
			foreach (GameObject go in Engine.sceneObjects) if (go.name == "Gem(Clone)" || go.name == "Mine(Clone)") items++;
			Assert.True(items > 5);
		}
	}
}
