/*
 * Wraps the in-app purchase plugin. Billing is initialized in Awake, product data can be requested
 * and logged, and PurchaseProduct buys a consumable by index. On success, the product ID is
 * matched to one of four coin packs. That pack's amount, taken from GameDataManager.purchaseCoins
 * at the same position, is added to the saved coins and reported to TrackEventManager, and then
 * the coin UI is refreshed.
 */
using UnityEngine;
using Prime31;

public class PurchaseManager : MonoBehaviour
{
    /// <summary>
    /// Purchases look up IDs only in androidSkus; iosProductIds is used only by the product data
    /// request.
    /// </summary>
    public string[] androidSkus;
    public string[] iosProductIds;
    public CoinUIManager coinUIMng;


    protected static PurchaseManager instance;

    public static PurchaseManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (PurchaseManager)FindObjectOfType(typeof(PurchaseManager));
                if (instance == null)
                {
                    Debug.LogError("PurchaseManager Instance Error");
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        // Goes through Instance, which resolves to the first PurchaseManager found in the scene
        // rather than necessarily this component.
        PurchaseManager.Instance.InitAndroidBilling();
    }

    public void InitAndroidBilling()
    {
        var key = "your public key from the Android developer portal here";
        key = @"YOUR_ANDROID_BILLING_PUBLIC_KEY";

        IAP.init(key);
    }

    public void RequestProductData()
    {
        IAP.requestProductData(iosProductIds, androidSkus, productList =>
        {
            Debug.Log("Product list received");
            Prime31.Utils.logObject(productList);
            return;
        });
    }

    /// <summary>
    /// 決済開始
    /// </summary>
    /// <param name="pid"></param>
    public void PurchaseProduct(int pid)
    {
        // pid must be a valid index into androidSkus; it selects the SKU, not the coin amount.
        string productId = androidSkus[pid];

        IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {
            if (didSucceed)
            {
                // The four pack IDs map to purchaseCoins indexes 0 to 3 in rising order. An
                // unmatched ID only logs and grants nothing, though the coin UI is still
                // re-initialized.
                switch (productId)
                {
                    case "imouto.600coins":
                        SaveDataManager.CharacterData.AddCoins(GameDataManager.Instance.purchaseCoins[0]);
                        TrackEventManager.Instance.BuyCompleteCoin(GameDataManager.Instance.purchaseCoins[0]);
                        break;
                    case "imouto.2000coins":
                        SaveDataManager.CharacterData.AddCoins(GameDataManager.Instance.purchaseCoins[1]);
                        TrackEventManager.Instance.BuyCompleteCoin(GameDataManager.Instance.purchaseCoins[1]);
                        break;
                    case "imouto.4000coins":
                        SaveDataManager.CharacterData.AddCoins(GameDataManager.Instance.purchaseCoins[2]);
                        TrackEventManager.Instance.BuyCompleteCoin(GameDataManager.Instance.purchaseCoins[2]);
                        break;
                    case "imouto.10000coins":
                        SaveDataManager.CharacterData.AddCoins(GameDataManager.Instance.purchaseCoins[3]);
                        TrackEventManager.Instance.BuyCompleteCoin(GameDataManager.Instance.purchaseCoins[3]);
                        break;
                    default:
                        Debug.Log("決済エラー発生.");
                        break;
                }

                Debug.Log("purchasing product " + productId + " result: " + didSucceed);
                coinUIMng.Init();
            }
            else {
                Debug.Log("取消.\r\r\r");
            }
            return;
        });
    }

}
