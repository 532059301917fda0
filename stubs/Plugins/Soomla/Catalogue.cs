// Stand-in for the Soomla store plugin (billing): the catalogue types the game's store assets are
// built from. The store service is not rebuilt.
using System.Globalization;

namespace Soomla.Store {
	// The store reads the goods alone: the game sells no currency, packs or categories.
	public interface IStoreAssets {
		VirtualGood[] GetGoods ();
	}

	public abstract class VirtualItem {
		public string ItemId;

		protected VirtualItem (string name, string description, string itemId) {
			ItemId = itemId;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseType purchaseType)
			: base (name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType) {
		}
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType) {
		}
	}

	public class SingleUseVG : VirtualGood {
		public SingleUseVG (string name, string description, string itemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType) {
		}
	}

	public class VirtualCurrency {
	}

	public class VirtualCurrencyPack {
	}

	public class VirtualCategory {
	}

	public abstract class PurchaseType {
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;

		public PurchaseWithMarket (string productId, double price) : this (new MarketItem (productId, price)) {
		}

		public PurchaseWithMarket (MarketItem marketItem) {
			MarketItem = marketItem;
		}
	}

	public class MarketItem {
		public string ProductId;
		public double Price;

		public MarketItem (string productId, double price) {
			ProductId = productId;
			Price = price;
		}

		// The listed price as the market shows it.
		public string MarketPriceAndCurrency {
			get { return "$" + Price.ToString ("0.00", CultureInfo.InvariantCulture); }
		}
	}
}
