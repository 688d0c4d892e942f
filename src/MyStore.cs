using Soomla.Store;

/// <summary>
/// The store's assets.
/// </summary>
public class MyStore {

	public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency("Muffins", "The game's currency", "currency_muffin");
}
