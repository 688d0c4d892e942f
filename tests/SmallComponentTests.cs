/*
 * Checks small scene components by watching what they do over time rather than calling them. In
 * the game scene these are the info button slide, the random nice text, props that spin or scroll
 * under the shield, clean-up timers and the fuel pump ripple. In the shop it checks the logged
 * start positions and a camera travel point, and in the balls scene the FPS label.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallComponentTests
{
	/// <summary>
	/// Instantiates a prefab at height y above the origin; each call site uses a different height.
	/// </summary>
	static GameObject Far(GameObject prefab, float y = 500)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.identity);
	}

	[Fact]
	public void GameSceneComponentsSlideSpinScrollGrowAndClearUp()
	{
		using (Play p = Play.Game())
		{
			p.Wait(3).Do("send LevelManager ShowInfoButton").Wait(1.1f);
			Transform info = p.Find("InfoButton").transform;
			Assert.Equal(new Vector3(560, 250, 0), info.localPosition);
			p.Do("send LevelManager HideInfoButton").Wait(1.1f);
			Assert.Equal(new Vector3(700, 250, 0), info.localPosition);

			p.Do("send SwaqManager RandomNiceText");
			Assert.Contains(p.Get<Text>("NiceText").text, new[] { "Strange...", "What was that?" });
			Assert.InRange(p.Get<Animator>("NiceText").integers["show"], 0, 2);
			p.Wait(3.7f);
			Assert.Equal("", p.Get<Text>("NiceText").text);
			Assert.Equal(-1, p.Get<Animator>("NiceText").integers["show"]);

			GameObject gem = Far(Assets.gemPrefab), stick = Far(Assets.stick, 600), shards = Far(Assets.shards, 700);
			Transform spike = null;
			// Keeps the last child of the big mine as the spike to track.
			foreach (Transform s in Far(Assets.bigMine, 800).transform) spike = s;
			Vector3 spikeAt = spike.position;
			GameObject label = Far(Assets.badText, 900);
			// Placed 15 units above the wall, and expected to be destroyed once the shield is on.
			// The `== null` check relies on Unity's equality for destroyed objects.
			GameObject mine = (GameObject)Object.Instantiate(Assets.mine, p.Find("Wall").transform.position + Vector3.up * 15, Quaternion.identity);
			p.Do("send EffectManager ActivateShield").Wait(1);
			Assert.NotEqual(0, gem.transform.localEulerAngles.z);
			Assert.NotEqual(0, stick.transform.localEulerAngles.z);
			Assert.NotEqual(spikeAt, spike.position);
			// The spike moves but stays 10 units from its parent, to 3 decimal places.
			Assert.Equal(10, Vector3.Distance(spike.position, spike.parent.position), 3);
			Assert.True(mine == null);
			Vector2 offset = Assets.shield.mainTextureOffset;
			p.Wait(0.5f);
			Assert.NotEqual(offset, Assets.shield.mainTextureOffset);
			Assert.True(shards != null && label != null);
			// 3.6 s later, about 5.1 s after spawning, the shards and the label have removed
			// themselves.
			p.Wait(3.6f);
			Assert.True(shards == null && label == null);

			// Emptying the fuel brings up the pump ripple, which grows with its y scale kept at
			// 1.5 times x.
			p.Get<ScoreManager>("ScoreManager").myFuel = 0;
			p.Wait(1.1f);
			Transform ripple = p.Find("PumpRipple").transform;
			p.Wait(1);
			Assert.True(ripple.localScale.x > 1.05f);
			Assert.Equal(ripple.localScale.x * 1.5f, ripple.localScale.y, 4);
		}
	}

	[Fact]
	public void ShopAndPrototypeComponentsRecordLogAndCount()
	{
		using (Play p = new Play("shop"))
		{
			p.Wait(0.1f);
			// The shop logs its panels' start positions: 2000 for a parked panel and 800 for a
			// hidden stats panel.
			Assert.Contains("pos local (2000.0, 0.0, 0.0)", p.Log);
			Assert.Contains("(800.0, 0.0, 0.0)", p.Log);
			CameraTravel point = p.Get<CameraTravel>("modelPoint");
			Assert.Equal("modelPoint", point.myName);
			Assert.Equal(point.transform.position, point.pos);
		}
		using (Play p = new Play("balls"))
		{
			p.Wait(1);
			Assert.Equal("60.00", p.Get<Text>("FPS").text);
		}
	}
}
