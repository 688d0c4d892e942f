/*
 * Runs the game's main and menu scenes end to end through the Play helper. Each fact starts a
 * scene with chosen PlayerPrefs lines and drives it with Do commands ("send Object Method", touch,
 * drag, release). Wait calls advance game time between steps, and the fact then asserts on scene
 * objects, components, prefs lines and captured log lines. Play seeds UnityEngine.Random with 7 on
 * each start, so random draws repeat and the ranged asserts on shares and angles stay stable.
 * Static fields such as IntroManager.isFirstTime and GameManager.gamesPlayed carry over between
 * facts, so each fact that depends on them sets them before starting its scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{

	/// <summary>
	/// Starts in the menu with the Falcon model, bloom off and two games already counted. The first
	/// Play from the menu must show no ad, and the replay sent to GameManager afterwards must show
	/// exactly one.
	/// </summary>
	[Fact]
	public void StartSetsSpeedsShipAndBloomAndShowsAnAdEveryThirdGame()
	{
		// Prefs lines use the "type key value" form that Play writes to its temporary prefs file
		// before the host starts.
		using (Play p = new Play("menu", "string chosenModel Falcon", "int bloom 0"))
		{
			// gamesPlayed is static, so it is set before the scene runs. With 2 already played,
			// the coming start must not log an ad.
			GameManager.gamesPlayed = 2;
			// true makes the main scene skip the intro, so Play goes straight into a normal run.
			IntroManager.isFirstTime = true;
			// The two-second waits on either side of the send let the menu finish starting and the
			// main scene load.
			p.Wait(2).Do("send MenuManager Play").Wait(2);
			Assert.Equal("main", Application.loadedLevelName);
			Assert.Equal(0, p.Count("[ads] showing an ad"));
			// The player starts at 60 and the tunnel at 75 units per second.
			Assert.Equal(60, p.Get<CameraMove>("Player").speed);
			Assert.Equal(75, p.Get<newProceduralmeshMaking>("Tunnel").speed);
			// Only the model named by chosenModel is active; SkyReaver, the default ship when no
			// pref is set, stays off.
			Assert.True(p.Find("Falcon").active);
			Assert.False(p.Find("SkyReaver").active);
			// bloom 0 in prefs keeps FastBloom off on the game camera as well as in the menu.
			Assert.False(p.Get<FastBloom>("Camera").enabled);
			p.Wait(4);
			// Four seconds later the player must already be faster than its starting 60.
			Assert.True(p.Get<CameraMove>("Player").speed > 60);
			GameManager game = p.Get<GameManager>("GameManager");
			game.GameSpeed = 45;
			game.UpdateGameSpeed();
			// The expected 0.75 equals the new GameSpeed of 45 divided by the starting player
			// speed of 60.
			Assert.Equal(0.75f, p.Get<CameraSmoothFollow>("Camera").speed);
			// This replay is the third game counted, so the ad line must now appear exactly once
			// in the log.
			p.Do("send GameManager Play").Wait(3);
			Assert.Equal(1, p.Count("[ads] showing an ad"));
		}
	}

	/// <summary>
	/// Walks the intro step by step, with each StartMoving send advancing it once, then checks that
	/// a restart no longer shows it.
	/// </summary>
	[Fact]
	public void FirstRunStepsThroughTheIntroAndLaterRunsSkipIt()
	{
		// Set before the scene loads. false sends main through the intro, the reverse of what
		// Play.Game sets.
		IntroManager.isFirstTime = false;
		using (Play p = new Play("main"))
		{
			Transform player = p.Find("Player").transform;
			// The first step flies the player to z -1500, compared after rounding to whole units
			// (precision 0), and shows the steering arrows.
			p.Wait(1).Do("send IntroManager StartMoving").Wait(2);
			Assert.Equal(-1500, player.position.z, 0);
			Assert.True(p.Find("Arrows").active);
			// Two more steps bring a gem into the scene, and the step after that brings a mine.
			p.Do("send IntroManager StartMoving").Wait(2).Do("send IntroManager StartMoving").Wait(2);
			Assert.NotNull(p.Find("Gem(Clone)"));
			p.Do("send IntroManager StartMoving").Wait(2);
			Assert.NotNull(p.Find("Mine(Clone)"));
			// After this step the player is near z -440 four seconds in and reaches 0 three
			// seconds later. The info text then asks for a tap on Next.
			p.Do("send IntroManager StartMoving").Wait(4);
			Assert.InRange(player.position.z, -445, -435);
			p.Wait(3);
			Assert.Equal(0, player.position.z, 0);
			Assert.Equal("Well done. Tap Next to fly", p.Get<Text>("IntroInfo").text);
			// Scoring stays off for the whole intro. Only the last StartMoving turns it on, shows
			// the score label and removes the intro panel.
			Assert.False(p.Get<ScoreManager>("ScoreManager").enabled);
			p.Do("send IntroManager StartMoving").Wait(1);
			Assert.True(p.Get<ScoreManager>("ScoreManager").enabled);
			Assert.True(p.Find("ScoreLabel").active);
			Assert.Null(p.Find("IntroPanel"));
			// After the restart, stepCounter reads 16 and the intro text object no longer exists.
			p.Do("send GameManager Play").Wait(3);
			Assert.Equal(16, p.Get<IntroManager>("IntroManager").stepCounter);
			Assert.Null(p.Find("IntroInfo"));
			// Dropping z leaves the spawn point's distance from the z axis, which must be 10 to
			// one decimal place.
			Vector3 point = p.Find("SpawnPoint(Clone)").transform.position;
			Assert.Equal(10, new Vector3(point.x, point.y, 0).magnitude, 1);
			Assert.True(p.Get<ScoreManager>("ScoreManager").enabled);
		}
	}
}

public class TunnelAndPlayerTests
{
	/// <summary>
	/// Checks that the Tunnel head lays fixed Segment clones ahead of itself. It then checks how
	/// the no-tunnel, sine, spiral and pause commands change that building.
	/// </summary>
	[Fact]
	public void TunnelIsBuiltAheadWithNoTunnelSineSpiralAndPauseModes()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3);
			Transform head = p.Find("Tunnel").transform;
			newProceduralmeshMaking mesh = head.GetComponent<newProceduralmeshMaking>();
			// Counts Segment clones over all scene objects on each call, so the difference between
			// two calls is the number laid in between.
			System.Func<int> built = () => System.Linq.Enumerable.Count(Engine.sceneObjects, o => o.name == "Segment(Clone)");
			int segments = built();
			Transform segment = p.Find("Segment(Clone)").transform;
			Vector3 laid = segment.position;
			float z = head.position.z;
			p.Wait(1);
			// In one second the head moves 75 units and seven or eight segments are laid, while a
			// segment already laid keeps its position.
			Assert.Equal(z + 75, head.position.z, 0);
			Assert.InRange(built() - segments, 7, 8);
			Assert.Equal(laid, segment.position);
			// The newest path point lies between the head and 11 units behind it.
			Assert.InRange(mesh.path[mesh.path.Count - 1].z, head.position.z - 11, head.position.z);

			// In no-tunnel mode no segment is laid for a full second, yet centrePos still advances
			// by more than 60.
			p.Do("send LevelManager NoTunelEventHandler");
			segments = built();
			z = mesh.centrePos.z;
			p.Wait(1);
			Assert.Equal(segments, built());
			Assert.True(mesh.centrePos.z > z + 60);

			p.Do("send LevelManager SinoTunelEventHandler");
			float low = 0, high = 0;
			// Samples the head pitch every 0.1 s for 6.4 s. Signed turns, for example, 348 into
			// -12, so the sine mode must swing close to 12 degrees each way.
			for (int i = 0; i < 64; i++)
			{
				p.Wait(0.1f);
				low = System.Math.Min(low, Play.Signed(head.eulerAngles.x));
				high = System.Math.Max(high, Play.Signed(head.eulerAngles.x));
			}
			Assert.InRange(low, -12.1f, -11);
			Assert.InRange(high, 11, 12.1f);
			// SetDefaultSpawning brings the pitch back to 0 within 0.1 s, to three decimals.
			p.Do("send LevelManager SetDefaultSpawning").Wait(0.1f);
			Assert.Equal(0, head.eulerAngles.x, 3);

			// Spiral mode rolls the head to 11–13 degrees within a second, and sending SpiralEvent
			// afterwards keeps it in that range.
			p.Do("send LevelManager SpiralEventHandler").Wait(1);
			Assert.InRange(head.eulerAngles.z, 11, 13);
			p.Do("send LevelManager SpiralEvent").Wait(1);
			Assert.InRange(head.eulerAngles.z, 11, 13);

			// PauseInvokes stops segment laying for a full second. After UnPauseInvokes, more than
			// five new segments appear within one second.
			p.Do("send Tunnel PauseInvokes");
			segments = built();
			p.Wait(1);
			Assert.Equal(segments, built());
			p.Do("send Tunnel UnPauseInvokes").Wait(1);
			Assert.True(built() > segments + 5);
		}
	}

	/// <summary>
	/// Drives the player with sens 2 and checks forward motion, steering by touch side and
	/// inversion, camera and model following, and the broken-screen overlay.
	/// </summary>
	[Fact]
	public void PlayerFollowsThePathSteersWithSensitivityAndInversionAndIsFollowed()
	{
		using (Play p = Play.Game("float sens 2"))
		{
			// Eight seconds lets the start-up settle before speed is measured.
			p.Wait(8);
			Transform player = p.Find("Player").transform, rotator = p.Find("Rotator").transform;
			float z = player.position.z;
			p.Wait(1);
			// Forward speed must be 59 to 70 units per second, with x held at 0.
			Assert.InRange(player.position.z - z, 59, 70);
			Assert.Equal(0, player.position.x, 2);

			// A touch on the left (x 100) held 0.5 s turns the rotator to about +62 degrees. The
			// same hold on the right (x 1000) brings it back near 0.
			p.Do("touch 100 300").Wait(0.5f).Do("release");
			Assert.InRange(Play.Signed(rotator.localEulerAngles.z), 60, 64);
			p.Do("touch 1000 300").Wait(0.5f).Do("release");
			Assert.InRange(Play.Signed(rotator.localEulerAngles.z), -1, 3);
			// After InverseEvent, the left touch held half as long gives about -31: half the angle
			// with the sign flipped.
			p.Do("send LevelManager InverseEvent", "touch 100 300").Wait(0.25f).Do("release");
			Assert.InRange(Play.Signed(rotator.localEulerAngles.z), -33, -29);

			// The camera sits exactly on CameraPoint, while the ship model trails the ship by less
			// than 2 units.
			Assert.Equal(p.Find("CameraPoint").transform.position, p.Find("Camera").transform.position);
			Assert.True(Vector3.Distance(p.Find("Ship").transform.position, p.Find("ShipModel").transform.position) < 2);

			// The overlay follows its start and end sends at once, with no wait between them.
			p.Do("send LevelManager BrokenScreenEvent");
			Assert.True(p.Find("BrokenScreen").active);
			p.Do("send LevelManager EndOfBrokenScreenEvent");
			Assert.False(p.Find("BrokenScreen").active);
		}
	}
}

public class SpawnAndCollisionTests
{
	/// <summary>
	/// Counts scene objects with exactly this name. Clones carry the "(Clone)" suffix, so callers
	/// pass the full name.
	/// </summary>
	static int Alive(string name)
	{
		int n = 0;
		foreach (GameObject go in Engine.sceneObjects) if (go.name == name) n++;
		return n;
	}

	/// <summary>
	/// Returns the TextMesh text of the first child named Text under the named object, or null when
	/// no child has that name.
	/// </summary>
	static string Said(Play p, string label)
	{
		foreach (Transform child in p.Find(label).transform) if (child.name == "Text") return child.GetComponent<TextMesh>().text;
		return null;
	}


	/// <summary>
	/// Checks the free spawner's gem share, then what one ControlledSpawnManager call yields under
	/// darkness, big mines, barriers and pipes.
	/// </summary>
	[Fact]
	public void SpawnerMakesGemsAndMinesThenControlledBigMineBarrierAndPipeModes()
	{
		using (Play p = Play.Game())
		{
			// Sixteen seconds in, the spinner turns at 5 to 20 in either direction.
			p.Wait(16);
			NewSpawn spawner = p.Get<NewSpawn>("SpawnerController");
			Assert.InRange(System.Math.Abs(spawner.spinSpeed), 5, 20);
			int gems = Alive("Gem(Clone)"), mines = Alive("Mine(Clone)");
			// After 200 direct SpawnManager calls, new gems must make up 12 to 28 percent of new
			// items. That is lower than the 32 to 48 percent that RuleTests measures half a second
			// after start.
			for (int i = 0; i < 200; i++) p.Do("send SpawnerController SpawnManager");
			float share = (Alive("Gem(Clone)") - gems) / (float)(Alive("Gem(Clone)") - gems + Alive("Mine(Clone)") - mines);
			Assert.InRange(share, 0.12f, 0.28f);

			// Under darkness, one controlled call adds exactly one gem and two mines.
			p.Do("send LevelManager DarknessEventHandler").Wait(0.05f);
			gems = Alive("Gem(Clone)"); mines = Alive("Mine(Clone)");
			p.Do("send SpawnerController ControlledSpawnManager");
			Assert.Equal(gems + 1, Alive("Gem(Clone)"));
			Assert.Equal(mines + 2, Alive("Mine(Clone)"));

			// In big-mines mode, the controlled call produces a single big mine.
			p.Do("send LevelManager BigMinesEventHandler").Wait(0.05f);
			p.Do("send SpawnerController ControlledSpawnManager");
			Assert.Equal(1, Alive("BigMine(Clone)"));

			// Barriers mode yields three barriers within 4.1 s, and pipes mode gives Web two or
			// three children within 1.1 s.
			p.Do("send LevelManager BarriersEventHandler").Wait(4.1f);
			Assert.Equal(3, Alive("Barrier(Clone)"));
			p.Do("send LevelManager PipesEventHandler").Wait(1.1f);
			Assert.InRange(p.Children("Web(Clone)"), 2, 3);
		}
	}

	/// <summary>
	/// Each hit reads fuel and leak just before it, so the expected fuel follows from those two
	/// values. A mine costs 20×leak+10 plus one more leak, so a leak of 0.5 means a loss of 20.5.
	/// </summary>
	[Fact]
	public void HitsCostOrRefillFuelUnlessShieldedAndMarkersEnterAndLeaveEvents()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3).Do("send ScoreManager PauseInvokes");
			ScoreManager score = p.Get<ScoreManager>("ScoreManager");
			float fuel = score.myFuel, leak = score.FuelLeakSpeed;
			// AtShip drops the copy at the ship's position, so the collision happens within the
			// short wait.
			p.AtShip(Assets.mine);
			p.Wait(0.05f);
			Assert.Equal(fuel - (20 * leak + 10) - leak, score.myFuel, 3);
			// The bad-hit text must be one of five fixed lines.
			Assert.Contains(Said(p, "BadText(Clone)"), new[] { "NOOO!", "Aggh", "Meh", "OOOPS", "BOOOM!" });

			fuel = score.myFuel; leak = score.FuelLeakSpeed;
			// A gem adds 11×leak+5 less one leak, so at a leak of 0.5 the tank gains exactly 10.
			p.AtShip(Assets.gemPrefab);
			p.Wait(0.05f);
			Assert.Equal(fuel + (11 * leak + 5) - leak, score.myFuel, 3);
			Assert.Contains(Said(p, "GoodText(Clone)"), new[] { "Refill!", "Race Go On!", "Like It", "MOOOOORE", "That's right!" });

			fuel = score.myFuel; leak = score.FuelLeakSpeed;
			// A pipe costs the same as a mine.
			p.AtShip(Assets.stick);
			p.Wait(0.05f);
			Assert.Equal(fuel - (20 * leak + 10) - leak, score.myFuel, 3);
			fuel = score.myFuel; leak = score.FuelLeakSpeed;
			// Only the first child of the big mine is moved ten units down before the wait. The
			// expected cost is 40×leak+10, twice the mine's leak share.
			foreach (Transform spike in p.AtShip(Assets.bigMine).transform) { spike.position -= Vector3.up * 10; break; }
			p.Wait(0.05f);
			Assert.Equal(fuel - (40 * leak + 10) - leak, score.myFuel, 3);

			// With the shield up, a mine hit costs nothing and the mine itself is destroyed. The
			// shield is gone three seconds later.
			p.Do("send EffectManager ActivateShield").Wait(0.1f);
			Assert.True(p.Find("Shield").active);
			fuel = score.myFuel;
			GameObject mine = p.AtShip(Assets.mine);
			p.Wait(0.05f);
			Assert.Equal(fuel, score.myFuel);
			Assert.True(mine == null);
			p.Wait(3);
			Assert.False(p.Find("Shield").active);

			// Meeting a SlowBox copy sets timeScale to one third.
			p.AtShip(p.Find("SlowBox"));
			p.Wait(0.05f);
			Assert.Equal(1 / 3f, Time.timeScale, 3);

			// A marker whose levelInfo starts InverseEvent sets inversion to -1 and shows the
			// event name. A second marker ending it sets 1, shows the default title and is
			// destroyed.
			p.AtShip(Assets.eventMarker).GetComponent<levelInfo>().Set("InverseEvent", true);
			p.Wait(0.05f);
			Assert.Equal(-1, p.Get<rotatonMove>("Rotator").inversion);
			Assert.Equal("InverseEvent", p.Get<Text>("LevelText").text);
			GameObject marker = p.AtShip(Assets.eventMarker);
			marker.GetComponent<levelInfo>().Set("InverseEvent", false);
			p.Wait(0.05f);
			Assert.Equal(1, p.Get<rotatonMove>("Rotator").inversion);
			Assert.Equal("Boring Again...", p.Get<Text>("EventTitle").text);
			Assert.True(marker == null);
		}
	}
}

public class FuelEventAndPanelTests
{

	/// <summary>
	/// Tracks fuel leak growth, a gem's score and cash, a crash's vibration and stars, and the
	/// final score report when the tank runs dry.
	/// </summary>
	[Fact]
	public void FuelLeaksFasterGemsScoreAndPayCrashesVibrateAndTheEndSendsTheScore()
	{
		using (Play p = Play.Game())
		{
			ScoreManager score = p.Get<ScoreManager>("ScoreManager");
			// Pausing the spawner keeps random items from hitting the ship during the ten-second
			// wait.
			p.Wait(0.1f).Do("send SpawnerController PauseInvokes").Wait(10);
			// The expected values model eleven ticks, with the leak starting at 0.5 and growing by
			// 0.005 each tick. The leak ends at 0.555, and fuel loses 11×0.5 + 0.005×(0+1+…+10) =
			// 5.5 + 0.275, leaving 94.225.
			Assert.Equal(0.5f + 11 * 0.005f, score.FuelLeakSpeed, 4);
			Assert.Equal(100 - 11 * 0.5f - 55 * 0.005f, score.myFuel, 3);
			p.AtShip(Assets.gemPrefab);
			p.Wait(0.3f);
			// One gem scores 20, fills the ring, updates the label, writes cash 1 and turns the
			// Spin object.
			Assert.Equal(20, score.myScore);
			Assert.Equal(1, p.Get<Image>("FuelRing").fillAmount);
			Assert.Equal("20", p.Get<Text>("Score").text);
			Assert.Equal("int cash 1", Play.Pref("int cash"));
			Assert.NotEqual(0, p.Find("Spin").transform.localEulerAngles.x);
			// A mine hit logs one vibration and shows Stars for less than 1.5 s.
			p.AtShip(Assets.mine);
			p.Wait(0.5f);
			Assert.Equal(1, p.Count("[device] vibrate"));
			Assert.True(p.Find("Stars").active);
			p.Wait(1);
			Assert.False(p.Find("Stars").active);
			p.Wait(20);
			// Some thirty seconds of play that included a crash must not report the accidentless
			// achievement.
			Assert.DoesNotContain("ACHIEVEMENT_ID_ACCIDENTLESS", p.Log);
			// With the tank emptied and no taps, LosePanel opens within eight seconds and the
			// score of 20 is posted to the high-score board.
			score.myFuel = 0;
			p.Wait(8);
			Assert.True(p.Find("LosePanel").active);
			Assert.Contains("[sign-in] score 20 on LEADERBOARD_ID_HIGHSCORE", p.Log);
		}
	}

	/// <summary>
	/// Shortens the event timers, then follows one draw through its start and end and a second
	/// draw, and checks that pausing stops further draws.
	/// </summary>
	[Fact]
	public void EventsAreDrawnEachCycleLongerEnteredAndLeftAndPausingStopsThem()
	{
		using (Play p = Play.Game())
		{
			levelManager level = p.Get<levelManager>("LevelManager");
			// Short timers make the first draw happen within 4.1 s.
			level.noEventTime = 2;
			level.eventTime = 3;
			p.Wait(4.1f);
			// Nine of the ten events remain after one draw. EventCounter is 1, and the drawn
			// event's own pref is set to 1.
			Assert.Equal(9, level.LevelList.Count);
			Assert.Equal("int EventCounter 1", Play.Pref("int EventCounter"));
			Assert.Contains("[sign-in] achievement ACHIEVEMENT_ID_GEOGRAPH at 100", p.Log);
			string drawn = p.Find("EventController(Clone)").GetComponent<levelInfo>().levelName;
			Assert.Equal("int " + drawn + " 1", Play.Pref("int " + drawn));
			// Three seconds later both timers have grown: noEventTime from 2 to 7 and eventTime
			// from 3 to 5.
			p.Wait(3);
			Assert.Equal(7, level.noEventTime);
			Assert.Equal(5, level.eventTime);
			// The event has ended by now. The default title appears in the log or on screen, and
			// the normal theme is back.
			p.Wait(8);
			Assert.Contains("Boring Again...", p.Log + p.Get<Text>("EventTitle").text);
			Assert.Equal("NormalTheme", p.Get<AudioSource>("Camera").clip.name);
			p.Wait(1);
			// The next draw removes a second name, and the first one does not come back.
			Assert.Equal(8, level.LevelList.Count);
			Assert.DoesNotContain(drawn, level.LevelList);
			// While paused for 30 s, no further name leaves the list.
			p.Do("send LevelManager Pause").Wait(30);
			Assert.Equal(8, level.LevelList.Count);
		}
	}
}

public class BarrierPipeSlowAndPumpTests
{

	/// <summary>
	/// Covers tap-breaking a barrier, swipe-cutting pipes with the combo counter, and pipes mode
	/// with its panel and final praise.
	/// </summary>
	[Fact]
	public void TapBreaksABarrierAndSwipesCutPipesBuildingTheCombo()
	{
		using (Play p = Play.Game())
		{
			// BarriersEvent is sent directly, so taps break barriers right away.
			p.Wait(3).Do("send LevelManager BarriersEvent");
			ScoreManager score = p.Get<ScoreManager>("ScoreManager");
			// Ahead places the barrier 50 units in front of the camera on the screen centre, where
			// the touch at 640,360 lands.
			GameObject barrier = p.Ahead(Assets.barrier);
			// The tap breaks it for 20 points, leaves shards and plays a Glass clip on one of the
			// pooled players.
			p.Wait(0.05f).Do("touch 640 360", "release");
			Assert.True(barrier == null);
			Assert.Equal(20, score.myScore);
			Assert.NotNull(p.Find("Shards(Clone)"));
			Assert.Contains(p.Get<SoundManager>("Camera").myPlayers, a => a.isPlaying && a.clip.name.StartsWith("Glass"));

			p.Do("send LevelManager EndOfBarriersEvent");
			BarrierManager barriers = p.Get<BarrierManager>("BarrierManager");
			// Each pass cuts one pipe with a 260-pixel rightward swipe. Three cuts give a combo of
			// 2, matching RuleTests, where a run of twelve cuts reaches 11.
			for (int i = 0; i < 3; i++)
			{
				GameObject pipe = p.Ahead(Assets.stick);
				p.Wait(0.05f).Do("touch 640 360", "drag 660 360", "release 900 360");
				Assert.True(pipe == null);
			}
			Assert.Equal(2, barriers.swipeCounter);
			// The label shows the combo and is hidden three seconds after the last cut.
			Assert.Equal("2", p.Get<Text>("SwipeCounter").text);
			Assert.True(p.Get<Text>("SwipeCounter").enabled);
			p.Wait(3);
			Assert.False(p.Get<Text>("SwipeCounter").enabled);

			// Entering pipes mode shows PipesPanel, and a swipe a second later closes it.
			p.Do("send LevelManager PipesEventHandler", "send LevelManager PipesEvent");
			Assert.True(p.Find("PipesPanel").active);
			p.Wait(1).Do("touch 640 360", "release 900 360");
			Assert.False(p.Find("PipesPanel").active);
			p.Wait(0.1f);
			Assert.False(p.Get<NewSpawn>("SpawnerController").pipes);
			p.Do("send LevelManager EndOfPipesEvent");
			// Ending pipes mode reports the combo with one of three praise words.
			Assert.Matches("^(Nice|Great|Sweet) 2!$", p.Get<Text>("NiceText").text);
		}
	}

	/// <summary>
	/// A SlowBox copy slows time, sound and background and reports the Dodgemaster achievement.
	/// Three seconds later all of these ease back, with a near-miss line.
	/// </summary>
	[Fact]
	public void SlowBoxSlowsTimeSoundAndBackgroundThenEasesBackWithANearMissLine()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3);
			AudioSource music = p.Get<AudioSource>("Camera");
			// Time runs at a third, music drops to 0.1 volume and pitch 1/3, and the background
			// fades to alpha 0.2.
			p.AtShip(p.Find("SlowBox"));
			p.Wait(0.05f);
			Assert.Equal(1 / 3f, Time.timeScale, 3);
			Assert.Equal(0.1f, music.volume, 3);
			Assert.Equal(1 / 3f, music.pitch, 3);
			Assert.Equal(0.2f, p.Get<Image>("VintageBackground").color.a, 3);
			Assert.Contains("[sign-in] achievement ACHIEVEMENT_ID_DODGEMASTER at 100", p.Log);
			// Three seconds later time is back at 1, volume is 0.3, and one of three near-miss
			// lines is shown.
			p.Wait(3);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(0.3f, music.volume, 3);
			Assert.Contains(p.Get<Text>("NiceText").text, new[] { "Close one!", "Phew!", "That was near" });
		}
	}

	/// <summary>
	/// The first empty tank can be pumped back with taps, the second loses outright, and an ad then
	/// revives the run.
	/// </summary>
	[Fact]
	public void EmptyTankOpensThePumpTapsReviveASecondEmptyTankLosesAndAnAdRevives()
	{
		using (Play p = Play.Game())
		{
			ScoreManager score = p.Get<ScoreManager>("ScoreManager");
			p.Wait(3);
			// The first empty tank opens the pump panel within 1.1 s and disables the tunnel.
			score.myFuel = 0;
			p.Wait(1.1f);
			Assert.True(p.Find("PumpItPanel").active);
			Assert.False(p.Get<newProceduralmeshMaking>("Tunnel").enabled);
			p.Wait(0.5f);
			// Up to 15 taps are sent, stopping once the panel closes. A pumped tank raises the
			// shield and restarts the tunnel without a loss.
			for (int i = 0; i < 15 && p.Find("PumpItPanel").active; i++) p.Do("touch 640 360", "release");
			Assert.False(p.Find("PumpItPanel").active);
			Assert.True(p.Find("Shield").active);
			Assert.False(score.didLose);
			Assert.True(p.Get<newProceduralmeshMaking>("Tunnel").enabled);

			// A second empty tank goes straight to LosePanel and posts 40 to the board.
			score.myFuel = 0;
			p.Wait(1.1f);
			Assert.True(p.Find("LosePanel").active);
			Assert.Contains("[sign-in] score 40 on LEADERBOARD_ID_HIGHSCORE", p.Log);
			p.Wait(3);
			// Three seconds later the time bar is 479 to 561 wide, and the watch-ad info sits near
			// y -100, the value in the logged line.
			Assert.InRange(((RectTransform)p.Find("TimeBar").transform).sizeDelta.x, 479, 561);
			Assert.Contains("nowa pozycja -100", p.Log);
			Assert.InRange(p.Find("WatchAdInfo").transform.position.y, -116, -84);
			// Ads are initialised in test mode before WatchAdd. The revive then hides LosePanel,
			// clears didLose and changes the info text.
			Advertisement_initialise();
			p.Do("send ResurectManager WatchAdd");
			Assert.False(p.Find("LosePanel").active);
			Assert.False(score.didLose);
			Assert.Equal(":( :( :(", p.Get<Text>("WatchAdInfo").text);
		}
	}

	/// <summary>
	/// The second argument of Advertisement.Initialize is the test-mode flag.
	/// </summary>
	static void Advertisement_initialise() { UnityEngine.Advertisements.Advertisement.Initialize("test", true); }
}

public class PanelLightSoundTests
{
	/// <summary>
	/// An info panel must freeze the tunnel, player, fuel and ship collisions. HideInfo must
	/// restore the background, the pitch and the motion.
	/// </summary>
	[Fact]
	public void PanelDarkensLowersPitchAndPausesEverySystemUntilClosed()
	{
		using (Play p = Play.Game())
		{
			// Five seconds after ShowInfo, the fog text shows over a fully dark background with
			// the music pitch at 0.
			p.Wait(3).Do("send LevelManager FogEvent", "send LevelManager ShowInfo").Wait(5);
			Assert.Equal("Mist in the air, be carefull!", p.Get<Text>("InfoPanel").text);
			Assert.Equal(1, p.Get<Image>("PanelBackground").color.a);
			Assert.Equal(0, p.Get<AudioSource>("Camera").pitch);
			Transform head = p.Find("Tunnel").transform, player = p.Find("Player").transform;
			Vector3 headAt = head.position, playerAt = player.position;
			float fuel = p.Get<ScoreManager>("ScoreManager").myFuel;
			// For two more seconds nothing moves, fuel does not leak and PlayerColl stays
			// disabled.
			p.Wait(2);
			Assert.Equal(headAt, head.position);
			Assert.Equal(playerAt, player.position);
			Assert.Equal(fuel, p.Get<ScoreManager>("ScoreManager").myFuel);
			Assert.False(p.Get<PlayerColl>("Ship").enabled);
			// Three seconds after HideInfo, both the tunnel head and the player have moved more
			// than 100 units.
			p.Do("send LevelManager HideInfo").Wait(3);
			Assert.False(p.Find("InfoPanel").active);
			Assert.Equal(0, p.Get<Image>("PanelBackground").color.a);
			Assert.Equal(1, p.Get<AudioSource>("Camera").pitch);
			Assert.True(head.position.z > headAt.z + 100);
			Assert.True(player.position.z > playerAt.z + 100);
		}
	}

	/// <summary>
	/// Length of the RGB part only, ignoring alpha: white gives about 1.73 and black gives 0.
	/// </summary>
	static float Brightness(Color c) { return new Vector3(c.r, c.g, c.b).magnitude; }

	/// <summary>
	/// Checks the light's random colour changes, red during big mines, easing after that event, and
	/// fast flashes that the camera background follows.
	/// </summary>
	[Fact]
	public void LightTakesBrightRandomColoursChangesFastOnRequestAndFlashes()
	{
		using (Play p = Play.Game())
		{
			Light light = p.Get<Light>("Light");
			// Every eight seconds the light takes a new colour with brightness above 0.3.
			for (int i = 0; i < 3; i++)
			{
				Color before = light.color;
				p.Wait(8);
				Assert.NotEqual(before, light.color);
				Assert.True(Brightness(light.color) > 0.3f);
			}
			// Four seconds into big mines the light is almost pure red.
			p.Do("send LevelManager BigMinesEventHandler", "send LevelManager BigMinesEvent").Wait(4);
			Assert.True(light.color.r > 0.95f && light.color.g < 0.05f && light.color.b < 0.05f);
			// Eleven seconds after the event ends, the colour is still easing, moving more than
			// 0.01 over the next second.
			p.Do("send LevelManager EndOfBigMinesEvent").Wait(11);
			Color easing = light.color;
			p.Wait(1);
			Assert.True(Brightness(light.color - easing) > 0.01f);
			// Epilepsia changes the colour within 0.05 s, and the camera background matches the
			// light.
			p.Do("send LevelManager EpilepsiaEvent").Wait(0.05f);
			Color flash = light.color;
			p.Wait(0.05f);
			Assert.NotEqual(flash, light.color);
			Assert.Equal(light.color, p.Get<Camera>("Camera").backgroundColor);
		}
	}

	/// <summary>
	/// Checks that effects play from the pool of players and that switching themes resumes the
	/// normal theme at its saved time. With music 0, both music and effects stay silent.
	/// </summary>
	[Fact]
	public void EffectsPlayFromThePoolAndTheEventThemeResumesTheNormalThemeWhereItStopped()
	{
		using (Play p = Play.Game())
		{
			p.Wait(4);
			SoundManager sound = p.Get<SoundManager>("Camera");
			AudioSource music = p.Get<AudioSource>("Camera");
			// Five pooled players exist, and two boom calls leave the first two both playing.
			Assert.Equal(5, sound.myPlayers.Length);
			sound.PlaySound(SoundsTypes.boom);
			sound.PlaySound(SoundsTypes.boom);
			Assert.True(sound.myPlayers[0].isPlaying && sound.myPlayers[1].isPlaying);
			Assert.StartsWith("Boom", sound.myPlayers[1].clip.name);
			// The normal theme's time is stored first. After the event theme, switching back
			// resumes within one decimal place of that time.
			float at = music.time;
			p.Do("send Camera ChangeTheme").Wait(2);
			Assert.Equal("EventTheme", music.clip.name);
			p.Do("send Camera ChangeTheme");
			Assert.Equal("NormalTheme", music.clip.name);
			Assert.Equal(at, music.time, 1);
			Assert.True(music.isPlaying);
		}
		// With music 0 the camera AudioSource is disabled, a theme change starts nothing and
		// effect sounds stay silent.
		using (Play p = Play.Game("int music 0"))
		{
			p.Wait(1);
			SoundManager sound = p.Get<SoundManager>("Camera");
			Assert.False(p.Get<AudioSource>("Camera").enabled);
			p.Do("send Camera ChangeTheme");
			Assert.False(p.Get<AudioSource>("Camera").isPlaying);
			sound.PlaySound(SoundsTypes.good);
			Assert.DoesNotContain(sound.myPlayers, a => a.isPlaying);
		}
	}

	/// <summary>
	/// With visual 1, ripples appear, grow, fade and are destroyed. With no visual pref, none
	/// appear.
	/// </summary>
	[Fact]
	public void MusicSpectrumSpawnsRipplesThatGrowAndFadeWhenVisualIsOn()
	{
		using (Play p = Play.Game("int visual 1"))
		{
			p.Wait(3);
			// More than four ripples exist three seconds in. The last child is followed as it
			// grows, fades and is destroyed within 0.6 s.
			Assert.True(p.Children("RippleManager") > 4);
			GameObject ripple = null;
			foreach (Transform r in p.Find("RippleManager").transform) ripple = r.gameObject;
			float scale = ripple.transform.localScale.x, alpha = ripple.GetComponent<Image>().color.a;
			p.Wait(0.1f);
			Assert.True(ripple.transform.localScale.x > scale);
			Assert.True(ripple.GetComponent<Image>().color.a < alpha);
			p.Wait(0.5f);
			Assert.True(ripple == null);
		}
		// Without the visual pref, no ripple children are made.
		using (Play p = Play.Game())
		{
			p.Wait(3);
			Assert.Equal(0, p.Children("RippleManager"));
		}
	}

	/// <summary>
	/// Checks that Play and Menu both fade out before loading their scenes.
	/// </summary>
	[Fact]
	public void PlayAgainAndMenuFadeOutAndLoadTheirScenes()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3).Do("send GameManager Play").Wait(0.2f);
			// Play fades DarkImage past half opacity within 0.2 s, and the reloaded main scene
			// starts at score 0.
			Assert.True(p.Get<Image>("DarkImage").color.a > 0.5f);
			p.Wait(1);
			Assert.Equal("main", Application.loadedLevelName);
			Assert.Equal(0, p.Get<ScoreManager>("ScoreManager").myScore);
			// Menu fades out to the menu scene the same way.
			p.Wait(3).Do("send GameManager Menu").Wait(1);
			Assert.Equal("menu", Application.loadedLevelName);
		}
	}
}
