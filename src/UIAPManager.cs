using System;

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class UIAPManager : MonoBehaviour, IStoreListener
{

    #region Define

    public enum ERRORCODE
    {
        UNKNOWN = 0,
        PURCHASING_UNAVAILABLE,
        NO_PRODUCTS_AVAILABLE,
        INVALID_PRODUCT,
        EXISTING_PURCHASE_PENDING,
        SIGNATURE_INVALID,
        USER_CANCELLED,
        PAYMENT_DECLINED,
        NO_APP_NOT_KNOWN,
    }

    public const string AppleAppStoreName = "AppleAppStore";
    public const string GooglePlayName = "GooglePlay";

    #endregion

    #region Member

    static IStoreController iStoreController = null;
    static IExtensionProvider iExtensionProvider = null;
    static ConfigurationBuilder configurationBuilder = null;

    bool isDuring = false;

    // コールバック用I/Fクラス
    protected IUIAPCallback callbackInterfase = null;

    #endregion

    #region Methods

    static UIAPManager _instance;

    public static UIAPManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("UIAPManager").AddComponent<UIAPManager>();
            }
            return _instance;
        }
    }

	public void SetCallbackInterfaceClass(IUIAPCallback iCallback)
	{
		callbackInterfase = iCallback;
	}

    public void SetIsDuring(bool flag)
    {
        isDuring = flag;
    }

    public bool CheckIsDuring()
    {
        return isDuring;
    }

    public bool IsInitialized()
    {
        return iStoreController != null && iExtensionProvider != null;
    }

    public void SetBuilder()
    {
        if (IsInitialized())
        {
            return;
        }

        if (configurationBuilder == null)
        {
            var module = StandardPurchasingModule.Instance();
            configurationBuilder = ConfigurationBuilder.Instance(module);
        }

        string googlePublicKey = System.Convert.ToBase64String (UnityEngine.Purchasing.Security.GooglePlayTangle.Data ());
        configurationBuilder.Configure<IGooglePlayConfiguration>().SetPublicKey(googlePublicKey);
    }

    public bool AddProduceID(string productId, ProductType type, IDs ids)
    {
        if (IsInitialized() || configurationBuilder == null)
        {
            //既に初期化済みなら処理を抜ける
            return false;
        }

        configurationBuilder.AddProduct(productId, type, ids);
        return true;
    }
    public IStoreController GetStoreController()
    {
        return iStoreController;
    }
    public void Clear()
    {
        configurationBuilder = null;
        iStoreController = null;
        iExtensionProvider = null;
    }

    #region "Interstore Interface Methods"
    /// <summary>
    /// 初期化
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.InitializeFailed();
            }
            return;
        }

        UnityPurchasing.Initialize(this, configurationBuilder);
    }

    /// <summary>
    /// 購入処理の復元
    /// </summary>
    public void RestorePurchases()
    {
        Debug.Log(string.Format("RestorePurchases()"));

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            if(callbackInterfase != null)
            {
                callbackInterfase.RestoreFailed();
            }
            return;
        }

        // iOS and OSX only
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = iExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                if(callbackInterfase != null)
                {
                    callbackInterfase.RestoreFinesh(result);
                }
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

            if(callbackInterfase != null)
            {
                callbackInterfase.RestoreFinesh(true);
            }
        }
    }

    /// <summary>
    /// 購入
    /// </summary>
    /// <param name="productId">Id</param>
	public void Buy(string productId, string payload)
    {
        if (!IsInitialized())
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.PurchaseFailed(ERRORCODE.NO_PRODUCTS_AVAILABLE);
            }
            return;
        }

        if (CheckIsDuring())
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.PurchaseFailed(ERRORCODE.EXISTING_PURCHASE_PENDING);
            }
            return;
        }

        try
        {
            SetIsDuring(true);

            var product = iStoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                iStoreController.InitiatePurchase(product, payload);
            }
			else
			{
                if(callbackInterfase != null)
                {
                    callbackInterfase.PurchaseFailed(ERRORCODE.INVALID_PRODUCT);
                }
			}
		}
        catch (Exception)
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.PurchaseFailed(ERRORCODE.UNKNOWN);
            }
        }
    }

	/// <summary>
	/// 購入処理の確定
	/// </summary>
	public void ConfirmPendingPurchase()
	{
		if (!IsInitialized()) {
            if(callbackInterfase != null)
            {
                callbackInterfase.ConsumFailed();
            }
			return;
		}
	}

    // コールバック
    // iStoreInterface

    /// <summary>
    /// 初期化成功時処理
    /// </summary>
    /// <param name="controller">iStoreController</param>
    /// <param name="extProvider">iExtensionProvider</param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extProvider)
    {
        iStoreController = controller;
        iExtensionProvider = extProvider;

        foreach (var item in controller.products.all)
        {
            if (item.definition.type == ProductType.NonConsumable || item.definition.type == ProductType.Subscription)
            {
                if (item.hasReceipt)
                {
                }
            }
        }
    }

    /// <summary>
    /// 初期化失敗時処理
    /// </summary>
    /// <param name="error">エラー</param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        if (error == InitializationFailureReason.PurchasingUnavailable)
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.InitializeFailed();
            }

        }
        else if (error == InitializationFailureReason.NoProductsAvailable)
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.InitializeFailed();
            }

        }
        else if (error == InitializationFailureReason.AppNotKnown)
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.InitializeFailed();
            }

        }
		else
		{
			if(callbackInterfase != null)
			{
				callbackInterfase.InitializeFailed();
			}
		}
    }

    /// <summary>
    /// 購入処理実行時
    /// </summary>
    /// <param name="args">引数</param>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (!IsReceiptValid(args.purchasedProduct))
        {
            if(callbackInterfase != null)
            {
                callbackInterfase.PurchaseFailed(ERRORCODE.SIGNATURE_INVALID);
            }
            return PurchaseProcessingResult.Complete;
        }

        if(callbackInterfase != null)
        {
            callbackInterfase.ProcessPurchase(args);
        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// レシートの署名検証
    /// </summary>
    /// <param name="product">購入した商品</param>
    private bool IsReceiptValid(Product product)
    {
#if (UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX) && !UNITY_EDITOR
        try
        {
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            validator.Validate(product.receipt);
        }
        catch (IAPSecurityException)
        {
            return false;
        }
#endif
        return true;
    }

    /// <summary>
    /// 購入時の失敗通知
    /// </summary>
    /// <param name="product">購入予定の商品</param>
    /// <param name="failureReason">エラー</param>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        switch (failureReason)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.UNKNOWN);
                    }
                }
                break;

            case PurchaseFailureReason.ExistingPurchasePending:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.EXISTING_PURCHASE_PENDING);
                    }
                }
                break;

            case PurchaseFailureReason.ProductUnavailable:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.NO_PRODUCTS_AVAILABLE);
                    }
                }
                break;

            case PurchaseFailureReason.SignatureInvalid:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.SIGNATURE_INVALID);
                    }
                }
                break;

            case PurchaseFailureReason.UserCancelled:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.USER_CANCELLED);
                    }
                }
                break;

            case PurchaseFailureReason.PaymentDeclined:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.PAYMENT_DECLINED);
                    }
                }
                break;

            default:
                {
                    if(callbackInterfase != null)
                    {
                        callbackInterfase.PurchaseFailed(ERRORCODE.UNKNOWN);
                    }
                }
                break;
        }
    }
    #endregion
    #endregion
}
