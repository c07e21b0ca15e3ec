// Stand-in for OpenIAB billing (OnePF): the store answers unpaid. init reports billing supported,
// queryInventory an inventory that owns nothing, purchaseProduct a failed purchase. Only a test's
// own call that sets paid makes it answer an owned and a succeeded purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF {
	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options {
		public bool checkInventory;
		public string[] prefferedStoreNames;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string> ();
		public SearchStrategy storeSearchStrategy;
	}

	public class Purchase {
		public string Sku, DeveloperPayload;
	}

	public class Inventory {
		public List<Purchase> purchases = new List<Purchase> ();

		public Purchase GetPurchase (string sku) => purchases.FirstOrDefault (purchase => purchase.Sku == sku);
	}

	public static class OpenIABEventManager {
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
		public static Action<Inventory> queryInventorySucceededEvent;
		public static Action<Purchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
	}

	public static class OpenIAB {
		public static bool paid;

		/// <summary>
		/// The body is empty, so no mapping is kept here; OpenIAB's mapSku registers the store SKU
		/// to use for the app's SKU.
		/// </summary>
		public static void mapSku (string sku, string storeName, string storeSku) {
		}

		/// <summary>
		/// The options are ignored and billing is reported supported at once, whereas OpenIAB's
		/// init first connects to a store.
		/// </summary>
		public static void init (Options options) => OpenIABEventManager.billingSupportedEvent?.Invoke ();

		public static void queryInventory (string[] skus) {
			Inventory inventory = new Inventory ();
			if (paid) {
				inventory.purchases.AddRange (skus.Select (sku => new Purchase { Sku = sku, DeveloperPayload = "" }));
			}
			OpenIABEventManager.queryInventorySucceededEvent?.Invoke (inventory);
		}

		public static void purchaseProduct (string sku, string developerPayload) {
			if (paid) {
				OpenIABEventManager.purchaseSucceededEvent?.Invoke (new Purchase { Sku = sku, DeveloperPayload = developerPayload });
			} else {
				OpenIABEventManager.purchaseFailedEvent?.Invoke (6, "unpaid");
			}
		}
	}
}
