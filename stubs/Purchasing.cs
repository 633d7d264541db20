// Stand-in for Unity IAP, the billing service, which is not to be had here. The store answers
// unpaid: a purchase fails unless a test's own call has marked the product paid
// (UnityPurchasing.MarkPaid); then the purchase goes through ProcessPurchase and the product has
// a receipt. No price is known.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult {
		Complete,
		Pending
	}

	public enum PurchaseFailureReason {
		PaymentDeclined,
		ProductUnavailable
	}

	public enum InitializationFailureReason {
		PurchasingUnavailable
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider { }

	public class ProductDefinition {
		public string id;
		public string storeSpecificId;
	}

	public class ProductMetadata {
		public string localizedPriceString = "";
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
		public bool hasReceipt;
	}

	public class ProductCollection {
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) {
			return all.Find(product => product.definition.id == id);
		}

		public Product WithStoreSpecificID(string id) {
			return all.Find(product => product.definition.storeSpecificId == id);
		}
	}

	public class PurchaseEventArgs {
		internal PurchaseEventArgs(Product product) {
			purchasedProduct = product;
		}

		public Product purchasedProduct { get; }
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance() {
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder {
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			// The product type is ignored in this stub, whereas Unity IAP records it on the
			// product's definition.
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
			return this;
		}
	}

	public static class UnityPurchasing {
		class Store : IStoreController, IExtensionProvider {
			internal IStoreListener listener;

			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(Product product) {
				if (!paid.Remove(product.definition.id)) {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.hasReceipt = true;
				// The result ProcessPurchase returns is dropped here, so Pending changes nothing,
				// whereas in Unity IAP a Pending purchase stays open until the app confirms it.
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}

		internal static readonly HashSet<string> paid = new HashSet<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store { listener = listener, products = builder.products };
			// OnInitialized is called at once, inside Initialize, in this stub, whereas Unity IAP
			// initializes asynchronously and calls back after Initialize has returned.
			listener.OnInitialized(store, store);
		}

		/// <summary>For a test only: the next purchase of the product is paid.</summary>
		public static void MarkPaid(string productId) {
			paid.Add(productId);
		}
	}
}
