/*
 * Each Play session starts a scene, the balls game or one of the menu screens, with optional pref
 * lines in the "kind key value" form that PlayerPrefs saves. The tests drive each session with
 * Wait and with Do commands such as "send player Spin", "touch" and "release". They then check
 * Time.timeScale, labels, power-up objects, spawned balls, the screen orientation and scene loads
 * through Find, Get, Children and Count.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallsTests
{
	static UILabel Label(Play p, string name) { return p.Get<UILabel>(name); }

	[Fact]
	public void TimeScaleRisesEveryFifteenSecondsAndPastTenTheGameIsLost()
	{
		using (Play p = new Play("balls", "string diff Easy"))
		{
			move m = p.Get<move>("player");
			p.Wait(1);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(10, p.Find("player").transform.position.z, 0);
			// Together with the first Wait that makes 15.2 seconds, so the scale has taken exactly
			// one step from 1 to 1.1. The toast and a red Hand0 are showing, and one more second
			// clears both.
			p.Wait(14.2f);
			Assert.Equal(1.1f, Time.timeScale, 3);
			Assert.Equal("TimeScale 1.1", Label(p, "LabelTime").text);
			Assert.Equal(0.95f, Label(p, "LabelTime").color.g, 3);
			Assert.True(p.Find("LabelToast").active);
			Assert.Equal(Color.red, p.Get<Renderer>("Hand0").material.color);
			p.Wait(1);
			Assert.Equal(Color.white, p.Get<Renderer>("Hand0").material.color);
			Assert.False(p.Find("LabelToast").active);

			// A timeSpeed of 9.95 makes the next step pass ten, which the test name counts as
			// lost. The 500 points and combo of 7 set here are expected back as the saved
			// highscore and highcombo pref lines.
			m.timeSpeed = 9.95f; m.points = 500; m.combo = 7;
			p.Wait(15);
			Assert.True(p.Find("LabelLose").active);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("int highscore 500", Play.Pref("int highscore"));
			Assert.Equal("int highcombo 7", Play.Pref("int highcombo"));
		}
		using (Play p = new Play("balls", "string diff Ultra", "int music 0"))
		{
			p.Wait(0.1f);
			Assert.Equal(3, Time.timeScale);
			// Ultra starts at 3, and after 0.1 plus 5.1 seconds it has risen one step to 3.1.
			// Passing "int music 0" is expected to leave the Camera's AudioSource disabled.
			p.Wait(5.1f);
			Assert.Equal(3.1f, Time.timeScale, 3);
			Assert.False(p.Get<AudioSource>("Camera").enabled);
		}
	}

	[Fact]
	public void PowerUpsConverterPointMoveUnderTimeAndALostGoodBallResetsTheCombo()
	{
		using (Play p = new Play("balls", "string diff Easy"))
		{
			move m = p.Get<move>("player");
			Transform player = p.Find("player").transform;
			p.Wait(1).Do("send player Spin").Wait(1);
			Assert.True(p.Find("ClockSpin").active);
			Assert.NotEqual(0, player.eulerAngles.z);
			p.Wait(4.1f);
			Assert.False(p.Find("ClockSpin").active);

			p.Do("send player Acc").Wait(0.1f);
			Assert.Equal(30, m.MoveSpeed);
			p.Wait(3);
			Assert.Equal(10, m.MoveSpeed);

			// Two Slow messages 0.1 seconds apart are expected to leave the scale at 0.5, and 5.5
			// seconds later it is back at 1.
			p.Do("send player Slow").Wait(0.1f).Do("send player Slow").Wait(0.1f);
			Assert.Equal(0.5f, Time.timeScale);
			p.Wait(5.5f);
			Assert.Equal(1, Time.timeScale);

			GameObject balls = p.Find("Balls");
			// The ball is renamed to Target so Host.Find can reach it and is then parented under
			// Balls. The Converter message is expected to remove it and leave a Spiner(Clone) in
			// its place.
			Object.Instantiate(Assets.goodBall, player.position + new Vector3(0, 0, 100), Quaternion.identity).name = "Target";
			Host.Find("Target").transform.parent = balls.transform;
			p.Do("send player Converter").Wait(0.05f);
			Assert.Null(p.Find("Target"));
			Assert.NotNull(p.Find("Spiner(Clone)"));

			Transform cam = p.Find("Camera").transform;
			// The goal lies 60 units along the camera's forward. Touching at 640, 360, the centre
			// of the stub's 1280 by 720 screen, with PointMove is expected to set m.pos to that
			// goal.
			Vector3 goal = cam.position + cam.forward * 60;
			Object.Instantiate(Assets.badBall, goal, Quaternion.identity);
			p.Do("touch 640 360", "send player PointMove", "release").Wait(0.05f);
			Assert.Equal(goal, m.pos);
			p.Wait(20);
			Assert.True(player.position.z > goal.z + 100);

			p.Do("send player UnderTime");
			Assert.Equal(1000, m.points);
			Assert.True(p.Find("UnderTimeButton").active);
			p.Wait(0.1f);
			Assert.Equal(0, Time.timeScale);
			p.Do("send player Continue");
			Assert.Equal(1, Time.timeScale);
			Assert.False(p.Find("UnderTimeButton").active);

			m.combo = 5;
			// A good ball 5 units behind the player is expected to be gone after 0.05 seconds,
			// with the combo dropped from 5 to 1. The labels then read the lives, combo 1 and the
			// 1000 points.
			GameObject lost = (GameObject)Object.Instantiate(Assets.goodBall, player.position - new Vector3(0, 0, 5), Quaternion.identity);
			p.Wait(0.05f);
			Assert.Equal(1, m.combo);
			Assert.True(lost == null);
			Assert.Equal(m.lifes + " 1 1000", Label(p, "LabelLifes").text + " " + Label(p, "LabelCombo").text + " " + Label(p, "LabelPoints").text);
		}
	}

	[Fact]
	public void SpawnerPutsBallsAheadOnItsCircle()
	{
		using (Play p = new Play("balls", "string diff Easy"))
		{
			// After SpawnManager and 5.1 seconds, ten balls sit under Balls, each 400 to 510 ahead
			// of the player. Each ball with |x| no more than 5 must lie on the radius-5 circle,
			// where x² + y² = 25.
			p.Wait(0.1f).Do("send bb SpawnManager").Wait(5.1f);
			Assert.Equal(10, p.Children("Balls"));
			float z = p.Find("player").transform.position.z;
			foreach (Transform ball in p.Find("Balls").transform)
			{
				Assert.InRange(ball.position.z, z + 400, z + 510);
				if (System.Math.Abs(ball.position.x) <= 5)
					Assert.Equal(25, ball.position.x * ball.position.x + ball.position.y * ball.position.y, 0);
			}
		}
	}

	[Fact]
	public void ManagerLoadsEveryScreenSetsLandscapeAndCollisionsAreLogged()
	{
		using (Play p = new Play("balls"))
		{
			// The orientation is set to Portrait before the first frame, so the LandscapeLeft read
			// back must come from the scene's own code.
			Screen.orientation = ScreenOrientation.Portrait;
			p.Wait(0.1f);
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
			// A good ball placed on the player is expected to make Count report "bumm" and "Goood"
			// once each.
			Object.Instantiate(Assets.goodBall, p.Find("player").transform.position, Quaternion.identity);
			p.Wait(0.05f);
			Assert.Equal(1, p.Count("bumm"));
			Assert.Equal(1, p.Count("Goood"));

			p.Do("send manager Again", "wait 0.1");
			Assert.Equal("balls", Application.loadedLevelName);
			foreach (string[] go in new[] { new[] { "Info", "info" }, new[] { "Sett", "scores" }, new[] { "Play", "main" } })
			{
				// Time.timeScale is zeroed before each button, and each load is expected to put it
				// back to 1.
				Time.timeScale = 0;
				p.Do("send manager " + go[0], "wait 0.1");
				Assert.Equal(go[1], Application.loadedLevelName);
				Assert.Equal(1, Time.timeScale);
			}
		}
		using (Play p = new Play("info"))
		{
			Time.timeScale = 0;
			// Two seconds after Menu, the menu scene is loaded and DarkImage's alpha is expected
			// at 0.
			p.Do("send manager Menu", "wait 2");
			Assert.Equal("menu", Application.loadedLevelName);
			Assert.Equal(0, p.Get<Image>("DarkImage").color.a);
		}
		using (Play p = new Play("scores"))
		{
			p.Do("send manager Quit");
			Assert.True(p.host.quit);
		}
	}
}
