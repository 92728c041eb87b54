/*
 * Declares the Soomla virtual currency that the game's gems are kept in.
 */
using Soomla.Store;

public class MyStore
{
	public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency("Muffins", "The game's gems, bought with money", "currency_muffin");
}
