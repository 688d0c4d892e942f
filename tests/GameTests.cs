using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	static GameObject At(Play p, GameObject prefab, string name = "Ship")
	{
		return (GameObject)Object.Instantiate(prefab, p.Find(name).transform.position, Quaternion.identity);
	}

	[Fact]
	public void StartSetsSpeedsShipAndBloomAndShowsAnAdEveryThirdGame()
	{
		using (Play p = new Play("menu", "string chosenModel Falcon", "int bloom 0"))
		{
			GameManager.gamesPlayed = 2;
			IntroManager.isFirstTime = true;
			p.Wait(2).Do("send MenuManager Play").Wait(2);
			Assert.Equal("main", Application.loadedLevelName);
			Assert.Equal(0, p.Count("[ads] showing an ad"));
			Assert.Equal(60, p.Get<CameraMove>("Player").speed);
			Assert.Equal(75, p.Get<newProceduralmeshMaking>("Tunnel").speed);
			Assert.True(p.Find("Falcon").active);
			Assert.False(p.Find("SkyReaver").active);
			Assert.False(p.Get<FastBloom>("Camera").enabled);
			p.Wait(4);
			Assert.True(p.Get<CameraMove>("Player").speed > 60);
			p.Do("send GameManager Play").Wait(3);
			Assert.Equal(1, p.Count("[ads] showing an ad"));
		}
	}

	[Fact]
	public void FirstRunStepsThroughTheIntroAndLaterRunsSkipIt()
	{
		IntroManager.isFirstTime = false;
		using (Play p = new Play("main"))
		{
			Transform player = p.Find("Player").transform;
			p.Wait(1).Do("send IntroManager StartMoving").Wait(2);
			Assert.Equal(-1400, player.position.z, 0);
			Assert.True(p.Find("Arrows").active);
			p.Do("send IntroManager StartMoving").Wait(2).Do("send IntroManager StartMoving").Wait(2);
			Assert.NotNull(p.Find("Gem(Clone)"));
			p.Do("send IntroManager StartMoving").Wait(2);
			Assert.NotNull(p.Find("Mine(Clone)"));
			p.Do("send IntroManager StartMoving").Wait(4);
			Assert.InRange(player.position.z, -345, -335);
			p.Wait(3);
			Assert.Equal(100, player.position.z, 0);
			Assert.Equal("Well done. Tap Next to fly", p.Get<Text>("IntroInfo").text);
			Assert.False(p.Get<ScoreManager>("ScoreManager").enabled);
			p.Do("send IntroManager StartMoving").Wait(1);
			Assert.True(p.Get<ScoreManager>("ScoreManager").enabled);
			Assert.True(p.Find("ScoreLabel").active);
			Assert.Null(p.Find("IntroPanel"));
			p.Do("send GameManager Play").Wait(3);
			Assert.Equal(16, p.Get<IntroManager>("IntroManager").stepCounter);
			Assert.True(p.Get<ScoreManager>("ScoreManager").enabled);
		}
	}
}

public class TunnelAndPlayerTests
{
	[Fact]
	public void TunnelIsBuiltAheadWithNoTunnelSineSpiralAndPauseModes()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3);
			Transform head = p.Find("Tunnel").transform;
			newProceduralmeshMaking mesh = head.GetComponent<newProceduralmeshMaking>();
			int segments = head.childCount;
			float z = head.position.z;
			p.Wait(1);
			Assert.Equal(z + 75, head.position.z, 0);
			Assert.InRange(head.childCount - segments, 7, 8);
			Assert.InRange(mesh.path[mesh.path.Count - 1].z, head.position.z - 11, head.position.z);

			p.Do("send LevelManager NoTunelEventHandler");
			segments = head.childCount;
			z = mesh.centrePos.z;
			p.Wait(1);
			Assert.Equal(segments, head.childCount);
			Assert.True(mesh.centrePos.z > z + 60);

			p.Do("send LevelManager SinoTunelEventHandler");
			float low = 0, high = 0;
			for (int i = 0; i < 64; i++)
			{
				p.Wait(0.1f);
				low = System.Math.Min(low, Play.Signed(head.eulerAngles.x));
				high = System.Math.Max(high, Play.Signed(head.eulerAngles.x));
			}
			Assert.InRange(low, -12.1f, -11);
			Assert.InRange(high, 11, 12.1f);
			p.Do("send LevelManager SetDefaultSpawning").Wait(0.1f);
			Assert.Equal(0, head.eulerAngles.x, 3);

			p.Do("send LevelManager SpiralEventHandler").Wait(1);
			Assert.InRange(head.eulerAngles.z, 11, 13);
			p.Do("send LevelManager SpiralEvent").Wait(1);
			Assert.InRange(head.eulerAngles.z, 11, 13);

			p.Do("send Tunnel PauseInvokes");
			segments = head.childCount;
			p.Wait(1);
			Assert.Equal(segments, head.childCount);
			p.Do("send Tunnel UnPauseInvokes").Wait(1);
			Assert.True(head.childCount > segments + 5);
		}
	}

	[Fact]
	public void PlayerFollowsThePathSteersWithSensitivityAndInversionAndIsFollowed()
	{
		using (Play p = Play.Game("float sens 2"))
		{
			p.Wait(8);
			Transform player = p.Find("Player").transform, rotator = p.Find("Rotator").transform;
			float z = player.position.z;
			p.Wait(1);
			Assert.InRange(player.position.z - z, 59, 70);
			Assert.Equal(0, player.position.x, 2);

			p.Do("touch 100 300").Wait(0.5f).Do("release");
			Assert.InRange(Play.Signed(rotator.localEulerAngles.z), 60, 64);
			p.Do("touch 1000 300").Wait(0.5f).Do("release");
			Assert.InRange(Play.Signed(rotator.localEulerAngles.z), -1, 3);
			p.Do("send LevelManager InverseEvent", "touch 100 300").Wait(0.25f).Do("release");
			Assert.InRange(Play.Signed(rotator.localEulerAngles.z), -33, -29);

			Assert.Equal(p.Find("CameraPoint").transform.position, p.Find("Camera").transform.position);
			Assert.True(Vector3.Distance(p.Find("Ship").transform.position, p.Find("ShipModel").transform.position) < 2);

			p.Do("send LevelManager BrokenScreenEvent");
			Assert.True(p.Find("BrokenScreen").active);
			p.Do("send LevelManager EndOfBrokenScreenEvent");
			Assert.False(p.Find("BrokenScreen").active);
		}
	}
}
