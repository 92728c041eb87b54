// Stand-in for the Soomla billing service (Soomla.Store): no billing here; a purchase is never paid.
using System;

namespace Soomla.Store
{
	public class VirtualCurrency
	{
		public string ID { get; }

		public VirtualCurrency(string name, string description, string itemId) { ID = itemId; }
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId) { Console.WriteLine("Store: purchase of " + itemId + " was not paid; nothing granted"); }
	}
}
