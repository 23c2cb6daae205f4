// Stand-ins for Unity's UI, SceneManagement, Advertisements and Purchasing modules, as far as the game
// calls them. Nothing is drawn; the ad service shows no video; the store takes no payment.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}

	public class RawImage : Component
	{
		public Texture texture;
	}

	/// <summary>
	/// A change of value calls onValueChanged, as the slider's event does.
	/// </summary>
	public class Slider : Component
	{
		float mValue = 1;
		public Action<float> onValueChanged;

		public float value {
			get => mValue;
			set {
				if (mValue != value) {
					mValue = value;
					onValueChanged?.Invoke (value);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	/// <summary>
	/// A load takes place at the end of the frame.
	/// </summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene () => new Scene { buildIndex = Engine.mActiveScene, name = Engine.mScenes [Engine.mActiveScene].name };

		public static void LoadScene (int sceneBuildIndex) {
			Engine.mPendingScene = sceneBuildIndex;
		}

		public static AsyncOperation LoadSceneAsync (string sceneName) {
			LoadScene (Engine.mScenes.FindIndex (s => s.name == sceneName));
			return Engine.mLoading = new AsyncOperation ();
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// Every video is reported watched to the end.
	/// </summary>
	public static class Advertisement
	{
		public static void Show (string placementId, ShowOptions options = null) {
			Engine.mOut.WriteLine ("Advertisement: " + placementId + " video shown");
			options?.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }

	public class Product
	{
		public string id;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		void InitiatePurchase (string productId);
	}

	/// <summary>
	/// The store declines every purchase; only a test's own call to TestPays makes it pay.
	/// </summary>
	public static class UnityPurchasing
	{
		static bool mPays;

		public static void TestPays (bool pays) {
			mPays = pays;
		}

		public static void Initialize (IStoreListener listener, params string[] productIds) {
			listener.OnInitialized (new Store { mListener = listener });
		}

		class Store : IStoreController
		{
			internal IStoreListener mListener;

			public void InitiatePurchase (string productId) {
				Engine.mOut.WriteLine ("Store: purchase of " + productId);
				var product = new Product { id = productId };
				if (mPays) {
					mListener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				} else {
					mListener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
