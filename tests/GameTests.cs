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
