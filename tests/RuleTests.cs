/*
 * Checks game rules one by one: event draws and the Geograph counter, the setup and end of each of
 * the ten events, and barrier taps and pipe cuts with their achievements. It also covers slow-box
 * limits, the pump ring, the fuel cap, default prefs and spawn odds. Normal runs start through
 * Play.Game, while the menu, shop, balls scene and intro run start with a plain Play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{


	/// <summary>
	/// The ten event names. Each has an "int &lt;name&gt;" pref that marks it as already seen.
	/// </summary>
	static readonly string[] events = { "DarknessEvent", "BigMinesEvent", "NoTunelEvent", "BarriersEvent", "PipesEvent", "InverseEvent", "FogEvent", "EpilepsiaEvent", "SinoTunelEvent", "BrokenScreenEvent" };

	[Fact]
	public void EventDrawsNeverRepeatAndOnlyFirstSightingsCountTowardGeograph()
	{
		using (Play p = Play.Game())
		{
			p.Wait(1);
			List<string> drawn = new List<string>();
			for (int i = 0; i < 10; i++)
			{
				// Ten StartOfEvent sends each record the newly started EventController name. Ten
				// distinct names and an empty LevelList show that no event was drawn twice.
				p.Do("send LevelManager StartOfEvent");
				foreach (GameObject go in Engine.sceneObjects)
					if (go.name == "EventController(Clone)" && go.GetComponent<levelInfo>().startOfEvent && !drawn.Contains(go.GetComponent<levelInfo>().levelName))
						drawn.Add(go.GetComponent<levelInfo>().levelName);
			}
			Assert.Equal(10, drawn.Count);
			Assert.Empty(p.Get<levelManager>("LevelManager").LevelList);
			// All ten draws are first sightings, so EventCounter reaches 10 and every event pref
			// is 1.
			Assert.Equal("int EventCounter 10", Play.Pref("int EventCounter"));
			foreach (string e in events) Assert.Equal("int " + e + " 1", Play.Pref("int " + e));
		}
		// The second run starts with all ten marked as seen, so a further draw leaves the counter
		// at 10 and logs no Geograph.
		List<string> seen = new List<string> { "int EventCounter 10" };
		foreach (string e in events) seen.Add("int " + e + " 1");
		using (Play p = Play.Game(seen.ToArray()))
		{
			p.Wait(1).Do("send LevelManager StartOfEvent");
			Assert.Equal("int EventCounter 10", Play.Pref("int EventCounter"));
			Assert.DoesNotContain("GEOGRAPH", p.Log);
		}
	}

	[Fact]
	public void TheTenEventsSetUpAndEndAsTheirCodeSays()
	{
		using (Play p = Play.Game())
		{
			// Darkness lights the gem prefab, turns on fog at density 0.02, disables Crease and
			// puts three children under the spawner. Its end undoes the light and Crease.
			p.Wait(1).Do("send LevelManager DarknessEventHandler", "send LevelManager DarknessEvent").Wait(0.1f);
			Assert.True(Assets.gemPrefab.GetComponent<Light>().enabled);
			Assert.True(RenderSettings.fog);
			Assert.Equal(0.02f, RenderSettings.fogDensity);
			Assert.False(p.Get<Crease>("Camera").enabled);
			Assert.Equal(3, p.Children("SpawnerController"));
			p.Do("send LevelManager EndOfDarknessEvent", "send LevelManager SetDefaultSpawning");
			Assert.True(p.Get<Crease>("Camera").enabled);
			Assert.False(Assets.gemPrefab.GetComponent<Light>().enabled);

			// Over eight seconds, fog moves the fog start to -450 and Crease intensity to 0.3.
			// After it ends, start is 0, end is 300 and intensity is 2.
			p.Do("send LevelManager FogEvent").Wait(8);
			Assert.Equal(-450, RenderSettings.fogStartDistance);
			Assert.Equal(0.3f, p.Get<Crease>("Camera").intensity);
			p.Do("send LevelManager EndOfFogEvent").Wait(8);
			Assert.Equal(0, RenderSettings.fogStartDistance);
			Assert.Equal(300, RenderSettings.fogEndDistance);
			Assert.Equal(2, p.Get<Crease>("Camera").intensity);

			// Six events are each set up, started and ended with no wait. Afterwards barriers are
			// off, inversion is 1 and the broken screen is hidden.
			foreach (string e in new[] { "BigMines", "NoTunel", "Barriers", "Inverse", "SinoTunel", "BrokenScreen" })
				p.Do("send LevelManager " + e + "EventHandler", "send LevelManager " + e + "Event", "send LevelManager EndOf" + e + "Event");
			Assert.False(p.Get<BarrierManager>("BarrierManager").doBarriers);
			Assert.Equal(1, p.Get<rotatonMove>("Rotator").inversion);
			Assert.False(p.Find("BrokenScreen").active);

			// One second of Epilepsia earns IAMBLIND. After it ends, the colour moves less than
			// 0.2 in 0.2 s.
			p.Do("send LevelManager EpilepsiaEvent").Wait(1).Do("send LevelManager EndOfEpilepsiaEvent");
			Assert.Contains("[sign-in] achievement ACHIEVEMENT_ID_IAMBLIND at 100", p.Log);
			Color settled = p.Get<Light>("Light").color;
			p.Wait(0.2f);
			Assert.True(Vector3.Distance(new Vector3(settled.r, settled.g, settled.b), new Vector3(p.Get<Light>("Light").color.r, p.Get<Light>("Light").color.g, p.Get<Light>("Light").color.b)) < 0.2f);
		}
	}

	[Fact]
	public void BarrierTapsOnlyDuringTheEventAndCountTowardDestroyer()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3);
			// Outside the barriers event a tap leaves the barrier standing. It is then destroyed
			// before the event starts.
			GameObject barrier = p.Ahead(Assets.barrier);
			p.Wait(0.05f).Do("touch 640 360", "release");
			Assert.True(barrier != null);
			Object.Destroy(barrier);
			p.Do("send LevelManager BarriersEvent");
			// Six breaks during the event bring _barriersDestroyed to 6 and report Destroyer.
			for (int i = 0; i < 6; i++)
			{
				barrier = p.Ahead(Assets.barrier);
				p.Wait(0.05f).Do("touch 640 360", "release");
				Assert.True(barrier == null);
			}
			Assert.Equal(6, p.Get<BarrierManager>("BarrierManager")._barriersDestroyed);
			Assert.Contains("[sign-in] achievement ACHIEVEMENT_ID_DESTROYER at 100", p.Log);
		}
	}

	[Fact]
	public void PipeCutsNeedALongSwipeAndOnlyQuickCutsBuildTheComboToSlasher()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3);
			BarrierManager barriers = p.Get<BarrierManager>("BarrierManager");
			GameObject pipe = p.Ahead(Assets.stick);
			// A 10-pixel swipe leaves the pipe standing.
			p.Wait(0.05f).Do("touch 640 360", "release 650 360");
			Assert.True(pipe != null);
			// After the SlowBox trigger, a long cut removes the pipe but leaves the combo at 0.
			Scenes.Trigger(Scenes.Obj("SlowBox", null, p.Find("Camera").transform.position), 15);
			p.Do("touch 640 360", "release 900 360");
			Assert.True(pipe == null);
			Assert.Equal(0, barriers.swipeCounter);
			// Three seconds on, the first cut still gives 0. The eleven quick cuts that follow
			// raise it to 11 and report Slasher.
			p.Wait(3);
			p.Ahead(Assets.stick);
			p.Wait(0.05f).Do("touch 640 360", "release 900 360");
			Assert.Equal(0, barriers.swipeCounter);
			for (int i = 0; i < 11; i++)
			{
				p.Ahead(Assets.stick);
				p.Wait(0.05f).Do("touch 640 360", "release 900 360");
			}
			Assert.Equal(11, barriers.swipeCounter);
			Assert.Contains("[sign-in] achievement ACHIEVEMENT_ID_SLASHER at 100", p.Log);
		}
	}

	[Fact]
	public void SlowBoxGivesNoNearMissAfterACrashAndIsIgnoredWhileRecentlySlowed()
	{
		using (Play p = Play.Game())
		{
			// A mine hit during slow motion means time is back at 1 three seconds later with no
			// near-miss line.
			p.Wait(3);
			GameObject box = p.Find("SlowBox");
			p.AtShip(box);
			p.Wait(0.05f);
			p.AtShip(Assets.mine);
			p.Wait(3);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("", p.Get<Text>("NiceText").text);
			// A box right after that is ignored, but ten seconds later a box slows time to a third
			// again.
			p.AtShip(box);
			p.Wait(0.05f);
			Assert.Equal(1, Time.timeScale);
			p.Wait(10);
			p.AtShip(box);
			p.Wait(0.05f);
			Assert.Equal(1 / 3f, Time.timeScale, 3);
		}
	}

	[Fact]
	public void PumpRingResetsHigherAfterTheFirstFillAndAnEmptyRingLoses()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3);
			// 1.6 s after the tank empties, needPower is 150, powerLeak is 15 to 17 and power has
			// fallen below 126, which is 84 percent of 150.
			resurectManager pump = p.Get<resurectManager>("ResurectManager");
			p.Get<ScoreManager>("ScoreManager").myFuel = 0;
			p.Wait(1.6f);
			Assert.Equal(150, pump.needPower);
			Assert.InRange(pump.powerLeak, 15, 17);
			Assert.True(pump._myPower < 0.84f * 150);
			// With no taps the ring empties within three more seconds, and LosePanel replaces the
			// pump panel.
			p.Wait(3);
			Assert.False(p.Find("PumpItPanel").active);
			Assert.True(p.Find("LosePanel").active);
			Assert.Equal(0, p.Get<Image>("PowerRing").fillAmount);
		}
	}

	[Fact]
	public void FuelIsCappedAndGemsCountOnlyOnceTheGameHasStarted()
	{
		// false runs the intro, during which a gem adds no score.
		IntroManager.isFirstTime = false;
		using (Play p = new Play("main"))
		{
			ScoreManager score = p.Get<ScoreManager>("ScoreManager");
			p.Wait(1);
			p.AtShip(Assets.gemPrefab);
			p.Wait(0.05f);
			Assert.Equal(0, score.myScore);
		}
		using (Play p = Play.Game())
		{
			ScoreManager score = p.Get<ScoreManager>("ScoreManager");
			// Spawner and ScoreManager invokes are paused. After six seconds of leaking the tank
			// is a few units under 100, and a gem's 11×leak+5 would pass 100, so the fuel is
			// capped at exactly 100.
			p.Wait(0.1f).Do("send SpawnerController PauseInvokes").Wait(6).Do("send ScoreManager PauseInvokes");
			p.AtShip(Assets.gemPrefab);
			p.Wait(0.05f);
			Assert.Equal(100, score.myFuel);
			Assert.Equal(20, score.myScore);
		}
	}

	[Fact]
	public void PrefsDefaultToTheStockSettings()
	{
		// With no prefs: sensitivity 1, music, bloom and vibration on, and the rect tile in the
		// menu.
		using (Play p = new Play("menu"))
		{
			p.Wait(1);
			Assert.Equal(1, p.Get<Slider>("SensitivitySlider").value);
			Assert.True(p.Get<Toggle>("MusicToggle").isOn && p.Get<Toggle>("BloomToggle").isOn && p.Get<Toggle>("VibrationToggle").isOn);
			Assert.Equal("rect", Assets.tunnel.mainTexture.name);
		}
		// The shop shows the round tile without saving a chosenTile pref.
		using (Play p = new Play("shop"))
		{
			p.Wait(1);
			Assert.Equal("round", Assets.tunnel.mainTexture.name);
			Assert.Null(Play.Pref("string chosenTile"));
		}
		// The game defaults to SkyReaver, bloom on and sensitivity 1, and a mine hit vibrates
		// once.
		using (Play p = Play.Game())
		{
			p.Wait(0.1f).Do("send SpawnerController PauseInvokes").Wait(6);
			Assert.True(p.Find("SkyReaver").active);
			Assert.True(p.Get<FastBloom>("Camera").enabled);
			Assert.Equal(1, p.Get<rotatonMove>("Rotator").sensitivity);
			p.AtShip(Assets.mine);
			p.Wait(0.05f);
			Assert.Equal(1, p.Count("[device] vibrate"));
		}
	}

	[Fact]
	public void EarlySpawnsFavourGemsAndSpecialBallsComeByTheirOdds()
	{
		using (Play p = Play.Game())
		{
			// Half a second in, gems are 32 to 48 percent of 200 spawns, more than the share
			// measured at sixteen seconds.
			p.Wait(0.5f);
			int before = 0;
			foreach (GameObject go in Engine.sceneObjects) if (go.name == "Gem(Clone)") before++;
			for (int i = 0; i < 200; i++) p.Do("send SpawnerController SpawnManager");
			int gems = -before, mines = 0;
			foreach (GameObject go in Engine.sceneObjects) { if (go.name == "Gem(Clone)") gems++; if (go.name == "Mine(Clone)") mines++; }
			Assert.InRange(gems / (float)(gems + mines), 0.32f, 0.48f);
		}
		using (Play p = new Play("balls"))
		{
			bb spawner = p.Get<bb>("bb");
			Dictionary<string, int> counts = new Dictionary<string, int>();
			// A null result is counted under "none".
			for (int i = 0; i < 30000; i++)
			{
				GameObject ball = spawner.SpawnSpecialBalls();
				string name = ball == null ? "none" : ball.name;
				counts[name] = (counts.ContainsKey(name) ? counts[name] : 0) + 1;
			}
			// The expected counts are per 300 calls and sum to 300, so over 30000 calls each must
			// land within 300 of 100 times its value. For example, Spiner must fall between 7600
			// and 8200.
			int[] expected = { 79, 79, 9, 9, 29, 29, 44, 22 };
			string[] names = { "Spiner", "Acc", "Converter", "Heart", "Shaker", "Slower", "BadBall", "none" };
			for (int i = 0; i < names.Length; i++) Assert.InRange(counts[names[i]], expected[i] * 100 - 300, expected[i] * 100 + 300);
		}
	}
}
