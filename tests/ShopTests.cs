/*
 * Runs the shop scene through the Play harness, seeded with preference strings of the form "type
 * key value", and checks it from outside. Each test waits in seconds, sends messages to
 * ShopManager, then asserts on UI text, object positions, active flags and preferences read back
 * through Play.Pref. Every test opens its own Play in a using block, so it is disposed when the
 * test ends. The waits are long enough for the fades, slides and camera moves to finish before the
 * asserts run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	[Fact]
	public void StartFadesInOwnsTheDefaultShipAndShowsTheChosenTileShipCashAndStats()
	{
		// Seeds 42 cash and a chosen tile of rect; music 0 is what the last assert expects to
		// leave the camera's AudioSource disabled.
		using (Play p = new Play("shop", "int cash 42", "string chosenTile rect", "int rect 1", "int music 0"))
		{
			p.Wait(3);
			Assert.Equal(0, p.Get<Image>("DarkImage").color.a);
			// SkyReaver was not seeded but reads back as owned, so starting the shop grants this
			// default ship.
			Assert.Equal("int SkyReaver 1", Play.Pref("int SkyReaver"));
			Assert.Equal("rect", Assets.tunnel.mainTexture.name);
			GameObject[] ships = p.Get<ShopManager>("ShopManager").myModels;
			Assert.True(ships[0].active);
			Assert.False(ships[1].active);
			Assert.Equal("42", p.Get<Text>("CashLabel").text);
			Assert.Equal("owned", p.Get<Text>("Price0").text);
			// 0.3 is the Power stat shown for the first ship.
			Assert.Equal(0.3f, p.Get<Slider>("Power").value);
			Assert.False(p.Get<AudioSource>("Camera").enabled);
		}
	}

	[Fact]
	public void PickingAShipSwapsStatsPanelsAndFlyModelsAndSavesOnlyOwnedShips()
	{
		using (Play p = new Play("shop", "int Nova 1"))
		{
			// Falcon is not owned, so its price shows and chosenModel stays SkyReaver. The panel
			// being shown sits at local zero and the one being hidden at x 800.
			p.Wait(2).Do("send ShopManager ModelPanel", "send ShopManager PickModel Falcon").Wait(2);
			Assert.Equal("50", p.Get<Text>("Price0").text);
			Assert.Equal(new Vector3(800, 0, 0), p.Find("StatsPanel1").transform.localPosition);
			Assert.Equal(p.Find("StopPos").transform.position, Host.Find("Falcon").transform.position);
			Assert.Equal("string chosenModel SkyReaver", Play.Pref("string chosenModel"));
			// Nova was seeded as owned, so picking it is saved as chosenModel.
			p.Do("send ShopManager PickModel Nova").Wait(2);
			Assert.Equal("owned", p.Get<Text>("Price1").text);
			Assert.Equal(Vector3.zero, p.Find("StatsPanel1").transform.localPosition);
			Assert.Equal(new Vector3(800, 0, 0), p.Find("StatsPanel0").transform.localPosition);
			Assert.Equal("string chosenModel Nova", Play.Pref("string chosenModel"));
		}
	}

	[Fact]
	public void BuyingAShipTakesCreditsOrShowsNoMoney()
	{
		using (Play p = new Play("shop", "int cash 60"))
		{
			// Nova costs more than the 60 seeded, so the no-money panel shows and cash is
			// unchanged.
			p.Wait(2).Do("send ShopManager PickModel Nova", "send ShopManager BuyModel").Wait(0.5f);
			Assert.True(p.Find("NoMoneyPanel").active);
			Assert.Equal("int cash 60", Play.Pref("int cash"));
			// 0.5 + 2.1 = 2.6 s after the failed buy, the panel has hidden again.
			p.Wait(2.1f);
			Assert.False(p.Find("NoMoneyPanel").active);
			// Falcon at 50 is affordable: 60 - 50 = 10, and the buy also marks it owned and
			// chosen.
			p.Do("send ShopManager PickModel Falcon", "send ShopManager BuyModel").Wait(0.5f);
			Assert.True(p.Find("PurchasedPanel").active);
			Assert.NotNull(p.Find("PurchaseEffect(Clone)"));
			Assert.Equal("int cash 10", Play.Pref("int cash"));
			Assert.Equal("int Falcon 1", Play.Pref("int Falcon"));
			Assert.Equal("string chosenModel Falcon", Play.Pref("string chosenModel"));
			Assert.Equal("10", p.Get<Text>("CashLabel").text);
		}
	}

	[Fact]
	public void PickingAndBuyingATileWorksTheSameWay()
	{
		using (Play p = new Play("shop", "int cash 30"))
		{
			// Picking hex previews it on the tunnel material straight away; at 60 it is more than
			// the 30 cash.
			p.Wait(2).Do("send ShopManager PickTile hex");
			Assert.Equal("hex", Assets.tunnel.mainTexture.name);
			Assert.Equal("60", p.Get<Text>("TilePrice").text);
			Assert.Null(Play.Pref("string chosenTile hex"));
			p.Do("send ShopManager BuyTile").Wait(0.5f);
			Assert.True(p.Find("NoMoneyPanel").active);
			// Rect is affordable: 30 - 10 = 20 spent, and buying it saves it as the chosen tile.
			p.Do("send ShopManager PickTile rect", "send ShopManager BuyTile").Wait(0.5f);
			Assert.True(p.Find("PurchasedPanel").active);
			Assert.Equal("owned", p.Get<Text>("TilePrice").text);
			Assert.Equal("string chosenTile rect", Play.Pref("string chosenTile"));
			Assert.Equal("int cash 10", Play.Pref("int cash"));
		}
	}

	[Fact]
	public void PanelsSlideInTheCameraTravelsAndQuitFadesToTheMenu()
	{
		using (Play p = new Play("shop"))
		{
			// 2.5 s is enough for the slide and the camera travel. The panel being left parks at x
			// 2000.
			p.Wait(2).Do("send ShopManager TilePanel").Wait(2.5f);
			Assert.Equal(Vector3.zero, p.Find("TilePanel").transform.localPosition);
			Assert.Equal(new Vector3(2000, 0, 0), p.Find("NavPanel").transform.localPosition);
			Assert.Equal(p.Find("tilesPoint").transform.position, p.Find("Camera").transform.position);
			p.Do("send ShopManager NavPanel").Wait(2.5f);
			Assert.Equal(Vector3.zero, p.Find("NavPanel").transform.localPosition);
			Assert.Equal(p.Find("navPoint").transform.position, p.Find("Camera").transform.position);
			// Quit fades out and then loads the menu level within 2 s.
			p.Do("send ShopManager Quit").Wait(2);
			Assert.Equal("menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void BuyingCurrencyAsksTheStoreAndGivesNothingUnpaid()
	{
		using (Play p = new Play("shop", "int cash 5"))
		{
			// With no payment made, the purchase is logged as unpaid and the cash of 5 stays the
			// same on screen and in prefs.
			p.Wait(2).Do("send ShopManager Buy").Wait(1);
			Assert.Contains("[store] purchase of currency_muffin not paid: nothing given", p.Log);
			Assert.Equal("5", p.Get<Text>("CashLabel").text);
			Assert.Equal("int cash 5", Play.Pref("int cash"));
		}
	}
}
