using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The Unity IAP listener for the four gold packs.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These are static, so store state outlives this component. Start initializes only while no
    /// controller exists yet.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Position i in each array maps to a gold amount in ProcessPurchase. All three arrays must
    /// hold at least four ids in the same order, because every loop here runs to 4.
    /// </summary>
    public static string[] arrIapGoldProductAndroid = new string[] { "5000_gold", "11000_gold", "24000_gold", "65000_gold" };
    public static string[] arrIapGoldProductAndroidLive = new string[] { "live_5000_gold", "live_11000_gold", "live_24000_gold", "live_65000_gold" };
    public static string[] arrIapGoldProductIOS = new string[] { "5000_gold", "11000_gold", "24000_gold", "65000_gold" };
    public static string[] arrIapGoldProduct;

    public AlertManager alertManager;
    public GoldShopController goldShop;
    public FileManager fileManager;

    // Start is called before the first frame update
    private void Start()
    {
        Debug.Log("iap manager start~");
        // The id set is chosen by server mode and platform. iOS uses the same ids in both modes.
        if (GlobalData.isLive) // 실서버
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                arrIapGoldProduct = arrIapGoldProductIOS;
            }
            else
            {
                arrIapGoldProduct = arrIapGoldProductAndroidLive;
            }
        }
        else // QA
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                arrIapGoldProduct = arrIapGoldProductIOS;
            }
            else
            {
                arrIapGoldProduct = arrIapGoldProductAndroid;
            }
        }

        // arrIapGoldProduct has just been assigned above; InitializePurchasing reads it and would
        // fail if it were still unset.
        if (m_StoreController == null)
        {
            InitializePurchasing();
            Debug.Log("InitializePurchasing() start~");
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < 4; i++)
        {
            builder.AddProduct(arrIapGoldProduct[i], ProductType.Consumable); // 캐시 등 소모성
        }

        UnityPurchasing.Initialize(this, builder);

    }

    /// <summary>
    /// Both references arrive together in OnInitialized, so both must be present before buying.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// _num must be 0..3 and indexes the active id array.
    /// </summary>
    public void BuyIapGold(int _num)
    {
        Debug.Log(string.Format("BuyIapGold: '{0}'", arrIapGoldProduct[_num]));
        BuyProductID(arrIapGoldProduct[_num]);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Gold is granted in ProcessPurchase once the store confirms the purchase.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;


    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Gold is granted only when the id matches one of the four active ids. Any other id still
    /// returns Complete, so the store treats it as finished and grants nothing.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        for (int i = 0; i < 4; i++)
        {
            if (string.Equals(args.purchasedProduct.definition.id, arrIapGoldProduct[i], System.StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // Amounts by position: 0 gives 5000, 1 gives 11000, 2 gives 24000 and 3 gives
                // 65000 gold.
                switch (i)
                {
                    case 0:
                        GlobalData.gold += 5000;
                        break;
                    case 1:
                        GlobalData.gold += 11000;
                        break;
                    case 2:
                        GlobalData.gold += 24000;
                        break;
                    case 3:
                        GlobalData.gold += 65000;
                        break;
                }
                // Pack i shows alert 6 + i, so alerts 6..9 must exist.
                alertManager.ShowNomalOkAlert(6 + i);
                goldShop.SetGold();
                // Saving right after granting keeps the added gold in the save file.
                fileManager.SaveNewFile();
            }
        }
        return PurchaseProcessingResult.Complete;

    }

    // 구매 실패
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        // Alert 10 is shown for every purchase failure, whatever the reason.
        alertManager.ShowNomalOkAlert(10);
    }
}
