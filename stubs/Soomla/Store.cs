// Stand-in for the Soomla store SDK: the asset types that MyShop defines, and SoomlaStore.Initialize,
// which checks that each currency pack credits one of the currencies and prints the market items.
// Nothing in the game buys, so no purchase is written.
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class VirtualCurrency
	{
		internal readonly string name, itemId;

		public VirtualCurrency (string name, string description, string itemId)
		{
			this.name = name;
			this.itemId = itemId;
		}
	}

	public class VirtualCurrencyPack
	{
		internal readonly string itemId, currencyItemId;
		internal readonly int currencyAmount;
		internal readonly PurchaseWithMarket purchaseType;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
		{
			this.itemId = itemId;
			this.currencyAmount = currencyAmount;
			this.currencyItemId = currencyItemId;
			this.purchaseType = purchaseType;
		}
	}

	public class PurchaseWithMarket
	{
		internal readonly string productId;
		internal readonly double price;

		public PurchaseWithMarket (string productId, double price)
		{
			this.productId = productId;
			this.price = price;
		}
	}

	public class VirtualGood
	{
	}

	public class VirtualCategory
	{
	}

	public static class SoomlaStore
	{
		/// <summary>
		/// False when a pack credits no known currency.
		/// </summary>
		public static bool Initialize (IStoreAssets storeAssets)
		{
			VirtualCurrency[] currencies = storeAssets.GetCurrencies ();
			foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks ()) {
				VirtualCurrency currency = currencies.FirstOrDefault (c => c.itemId == pack.currencyItemId);
				if (currency == null) {
					Debug.Log ("Store: pack " + pack.itemId + " credits unknown currency " + pack.currencyItemId);
					return false;
				}
				Debug.Log ("Store: market item " + pack.purchaseType.productId + " (" + pack.purchaseType.price + ") gives " + pack.currencyAmount + " " + currency.name);
			}
			return true;
		}
	}
}
