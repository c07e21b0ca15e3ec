/*
 * Sells one non-consumable no-ads item through OpenIAB. Start maps the item id and initialises the
 * library, which then reports back through events that this component handles while enabled. When
 * billing is supported, an inventory query runs. Either an owned item found there or a successful
 * purchase calls NoAdsPurchase, which saves the preference, hides the banner and refreshes the UI.
 * Player-facing status text is chosen by GamePreferences.Instance.Language: 0 gives English and
 * any other value gives the second-language text.
 */
using UnityEngine;
using OnePF;

public class InAppController : MonoBehaviour {

	private const string NO_ADS = "com.valtania.trumpspaceinvaders.noads";
	private const string GOOGLE_PLAY_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public static InAppController Instance {set;get;}

	/// <summary>
	/// Handlers are attached on enable and detached on disable from the same list. Events raised
	/// while the object is disabled go unhandled, and re-enabling never subscribes a handler twice.
	/// </summary>
	void OnEnable () {
		// Subscribe to events
		OpenIABEventManager.billingSupportedEvent += BillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += PurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += PurchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
	}

	void OnDisable () {
		// Remove event handlers
		OpenIABEventManager.billingSupportedEvent -= BillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= PurchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
	}

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// The no-ads id is mapped to itself for the Google store, and only that store is preferred.
	/// checkInventory asks the library to look up owned items during init, and the public key is
	/// registered for verifying Google purchases.
	/// </summary>
	void Start () {
		// Map skus for different stores
		OpenIAB.mapSku(NO_ADS, OpenIAB_Android.STORE_GOOGLE, NO_ADS);

		// Init OpenIAB
		var options = new Options();
		options.checkInventory = true;
		options.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE };
		options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
		options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, GOOGLE_PLAY_PUBLIC_KEY);
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

		OpenIAB.init (options);
	}

	// Test onpurchase verification
	private bool VerifyDeveloperPayload(string developerPayload) {
		return true;
	}

	public void BuyRemoveAds () {
		UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ?  "PLEASE WAIT.." : "PROSÍM ČAKAJTE...";
		// The call returns at once; the outcome arrives later through PurchaseSucceededEvent or
		// PurchaseFailedEvent. The wait text stays on screen until one of them replaces it.
		OpenIAB.purchaseProduct (NO_ADS, string.Empty);
	}

	///////////////////////////////////////////////////////////////////
	//////////////////////// event callbacks
	///////////////////////////////////////////////////////////////////
	private void BillingSupportedEvent() {
		// Only the no-ads id is queried; the answer comes back through
		// QueryInventorySucceededEvent or QueryInventoryFailedEvent.
		OpenIAB.queryInventory(new string[] { NO_ADS });
	}
	private void BillingNotSupportedEvent(string error) {
	}
	private void QueryInventorySucceededEvent(Inventory inventory) {
		// Check if player already owns no ads
		Purchase noAdsPurchase = inventory.GetPurchase(NO_ADS);
		// This re-applies a previous purchase each time the store reports the item owned, without
		// the player buying again.
		if(noAdsPurchase != null && VerifyDeveloperPayload(noAdsPurchase.DeveloperPayload)) NoAdsPurchase ();
	}
	private void QueryInventoryFailedEvent(string error) {
	}
	private void PurchaseSucceededEvent(Purchase purchase) {
		UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ?  "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
		// Verify developer payload of the purchase is correct
		if (!VerifyDeveloperPayload(purchase.DeveloperPayload))
			return;

		// Only the no-ads id is acted on; any other id falls to default and changes nothing beyond
		// the status text already set.
		switch(purchase.Sku) {
		case NO_ADS:
			NoAdsPurchase();	
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// The flag is stored before UpdateUI runs, so the refresh sees the item as owned.
	/// </summary>
	private void NoAdsPurchase () {
		GamePreferences.Instance.NoAds = 1;
		AdsController.Instance.ShowBanner (false);
		UIController.Instance.UpdateUI ();
	}

	private void PurchaseFailedEvent(int errorCode, string errorMessage) {
		// Every failure code, including a user cancelling, produces the same cancelled text.
		UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "PURCHASE CANCELLED!" : "NÁKUP ZRUŠENÝ!";
	}
	private void ConsumePurchaseSucceededEvent(Purchase purchase) {
		UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ?  "PURCHASE SUCCEEDED!" : "NÁKUP ÚSPEŠNÝ!";
	}

	private void ConsumePurchaseFailedEvent(string error) {
		UIController.Instance.purchaseStatusText.text = GamePreferences.Instance.Language == 0 ?  "PURCHASE CANCELLED!" : "NÁKUP ZRUŠENÝ!";
	} 
}
