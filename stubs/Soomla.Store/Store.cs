// Plain stand-in for the Soomla billing store (Soomla.Store): BuyItem answers unpaid and gives
// nothing; VirtualCurrency holds its item ID.
namespace Soomla.Store
{
	public class VirtualCurrency
	{
		public string ID;
		public VirtualCurrency(string name, string description, string itemId) { ID = itemId; }
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId) { UnityEngine.Debug.Log("[store] purchase of " + itemId + " not paid: nothing given"); }
	}
}
