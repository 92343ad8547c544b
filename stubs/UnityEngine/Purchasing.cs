// Billing stand-in of Unity IAP (UnityEngine.Purchasing and .Security): it answers unpaid. Initialize reports
// PurchasingUnavailable and nothing is ever bought; a test's own call may set UnityPurchasing.TestStoreAvailable
// (the store then opens with the configured products and declines every purchase). It holds no store key, so the
// receipt validator refuses every receipt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum InitializationFailureReason {
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason {
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined
	}

	public enum PurchaseProcessingResult {
		Complete
	}

	public interface IPurchasingModule {
	}

	public interface IStoreExtension {
	}

	public interface IStoreConfiguration {
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration {
		void SetPublicKey(string key);
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product, string payload);
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule : IPurchasingModule, IGooglePlayConfiguration {
		internal string googlePublicKey;

		public static StandardPurchasingModule Instance() {
			return new StandardPurchasingModule();
		}

		public void SetPublicKey(string key) {
			googlePublicKey = key;
		}
	}

	// Store-specific ids of a product: id -> store names.
	public class IDs : IEnumerable<KeyValuePair<string, string>> {
		readonly Dictionary<string, string> storeIds = new Dictionary<string, string>();

		public void Add(string id, params string[] stores) {
			foreach (string store in stores) {
				storeIds[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
			return storeIds.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}

	public class ProductDefinition {
		public string id;
		public ProductType type;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase;
		public bool hasReceipt;
		public string receipt;
	}

	public class ProductCollection {
		public Product[] all;

		public Product WithID(string id) {
			return Array.Find(all, product => product.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public class ConfigurationBuilder {
		readonly StandardPurchasingModule module;
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder(StandardPurchasingModule module) {
			this.module = module;
		}

		/// <summary>
		/// Any module other than StandardPurchasingModule fails the cast here, while Unity takes
		/// any purchasing module.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first) {
			return new ConfigurationBuilder((StandardPurchasingModule)first);
		}

		public T Configure<T>() where T : IStoreConfiguration {
			return (T)(object)module;
		}

		/// <summary>
		/// storeIDs is ignored, so only the plain id is kept; Unity maps the product to the id each
		/// store uses.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) {
			var definition = new ProductDefinition();
			definition.id = id;
			definition.type = type;
			products.Add(definition);
			return this;
		}
	}

	public static class UnityPurchasing {
		// Test hook: only a test's own call sets it.
		public static bool TestStoreAvailable;

		/// <summary>
		/// The listener is called before Initialize returns, unlike Unity, where the answer comes
		/// later, once the store replies.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (!TestStoreAvailable) {
				listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			var store = new StoreController(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}

	class StoreController : IStoreController, IExtensionProvider, IAppleExtensions {
		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		public StoreController(IStoreListener listener, List<ProductDefinition> definitions) {
			this.listener = listener;
			products = new ProductCollection();
			products.all = definitions.ConvertAll(definition => new Product { definition = definition, availableToPurchase = true }).ToArray();
		}

		// The stand-in answers unpaid.
		public void InitiatePurchase(Product product, string payload) {
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension {
			return (T)(object)this;
		}

		// Nothing was bought, so there is nothing to restore.
		public void RestoreTransactions(Action<bool> callback) {
			callback(true);
		}
	}
}

namespace UnityEngine.Purchasing.Security {
	// The game's obfuscated store keys: the stand-in holds none.
	public static class GooglePlayTangle {
		public static byte[] Data() {
			return new byte[0];
		}
	}

	public static class AppleTangle {
		public static byte[] Data() {
			return new byte[0];
		}
	}

	public class IAPSecurityException : Exception {
	}

	// With no store key nothing can be validated: every receipt is refused.
	public class CrossPlatformValidator {
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) {
		}

		public void Validate(string receipt) {
			throw new IAPSecurityException();
		}
	}
}
