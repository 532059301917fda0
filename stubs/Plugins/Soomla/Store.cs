// Stand-in for the Soomla store plugin (billing): the store, its events, the catalogue look-up and
// the inventory. The store service is not rebuilt: nothing is paid, so a purchase gives nothing.
// GiveItem is for the tests alone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	public static class SoomlaStore {
		public static bool Initialized { get; private set; }

		// Keeps the catalogue; the store answers on a later frame, as the native store does.
		public static void Initialize (IStoreAssets assets) {
			if (Initialized) {
				Debug.Log ("Soomla: the store is already initialized");
				return;
			}
			StoreInfo.assets = assets;
			Initialized = true;
			Debug.Log ("Soomla: store initialized with " + assets.GetGoods ().Length + " goods");
			Later.Run (() => {
				StoreEvents.RaiseInitialized ();
				StoreEvents.RaiseBillingSupported ();
			});
		}

		public static void RestoreTransactions () {
			Debug.Log ("Soomla: restore transactions: nothing was paid, nothing to restore");
		}

		internal static void Reset () {
			Initialized = false;
			StoreInfo.assets = null;
			StoreInventory.balances.Clear ();
			StoreEvents.Reset ();
		}
	}

	public static class StoreEvents {
		public static event Action OnSoomlaStoreInitialized;
		public static event Action OnBillingSupported;

		internal static void RaiseInitialized () {
			if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized ();
		}

		internal static void RaiseBillingSupported () {
			if (OnBillingSupported != null) OnBillingSupported ();
		}

		internal static void Reset () {
			OnSoomlaStoreInitialized = null;
			OnBillingSupported = null;
		}
	}

	public static class StoreInfo {
		internal static IStoreAssets assets;

		public static PurchasableVirtualItem GetPurchasableItemWithProductId (string productId) {
			PurchasableVirtualItem item = null;
			if (assets != null) {
				foreach (VirtualGood good in assets.GetGoods ())
					if (HasProductId (good, productId)) item = good;
			}
			if (item == null)
				throw new KeyNotFoundException ("Soomla: no purchasable item with product id " + productId);
			return item;
		}

		static bool HasProductId (PurchasableVirtualItem item, string productId) {
			PurchaseWithMarket market = item.PurchaseType as PurchaseWithMarket;
			return market != null && market.MarketItem.ProductId == productId;
		}

		internal static bool HasItem (string itemId) {
			if (assets == null) return false;
			foreach (VirtualGood good in assets.GetGoods ())
				if (good.ItemId == itemId) return true;
			return false;
		}
	}

	public static class StoreInventory {
		internal static Dictionary<string, int> balances = new Dictionary<string, int> ();

		public static int GetItemBalance (string itemId) {
			int balance;
			balances.TryGetValue (itemId, out balance);
			return balance;
		}

		// The market is not reached: the purchase is not paid, so nothing is given.
		public static void BuyItem (string itemId) {
			if (!StoreInfo.HasItem (itemId))
				throw new UnityException ("Soomla: no item with id " + itemId + " in the store");
			Debug.Log ("Soomla: purchase of " + itemId + " not paid, nothing given");
		}

		// For the tests alone: adds to the item's balance, as a paid purchase would.
		public static void GiveItem (string itemId, int amount) {
			balances[itemId] = GetItemBalance (itemId) + amount;
		}
	}
}
