/*
 * Receives Unity IAP store callbacks for one subscription product. On initialization it asks for
 * an Apple receipt refresh, then logs each available product. For a subscription with a receipt,
 * it sets globals.bValidSubscription from SubscriptionManager and tells Terms when the
 * subscription is active. Completed purchases are reported to Terms and confirmed through the
 * stored controller. Failed purchases are passed on to Terms.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class iap : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Assigned in OnInitialized; ProcessPurchase needs it to be set before it runs.
    /// </summary>
    IStoreController m_StoreController;          // The Unity Purchasing system.

    /// <summary>
    /// The product ID that ProcessPurchase looks up.
    /// </summary>
    string sProductName = "BREAKPROSUB";

    public terms Terms;


    public void IapInit()
    {
    }

    public bool Subscribe()
    {
        return true;
    }



    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("IAP OnInitialized");
        m_StoreController = controller;

        // Requests an App Store receipt refresh; both callbacks are empty, so neither outcome is
        // acted on.
        var apple = extensions.GetExtension<IAppleExtensions>();
        apple.RefreshAppReceipt(
            delegate (string receipt) { },    // Successfully refreshed receipt
            delegate () { });                 // Failed to refresh receipt


        Debug.Log("Available itemsmh2:");
        foreach (var item in controller.products.all)
        {
            // Products not available for purchase are skipped without logging.
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
                // Products without a receipt only produce a log line and do not change
                // globals.bValidSubscription.
                if (item.receipt != null)
                {
                    // The Product is a subscription or other auto-renewing Product
                    if (item.definition.type == ProductType.Subscription)
                    {
                        string intro_json = "";
                        // An empty introductory-price JSON string is passed, so no intro price
                        // details are supplied to the manager.
                        SubscriptionManager p = new SubscriptionManager(item, intro_json);
                        SubscriptionInfo info = p.getSubscriptionInfo();
                        Debug.Log("product id is: " + info.getProductId());
                        Debug.Log("purchase date is: " + info.getPurchaseDate());
                        Debug.Log("subscription next billing date is: " + info.getExpireDate());
                        Debug.Log("is subscribed? " + info.isSubscribed().ToString());
                        Debug.Log("is expired? " + info.isExpired().ToString());
                        Debug.Log("is cancelled? " + info.isCancelled());
                        Debug.Log("product is in free trial peroid? " + info.isFreeTrial());
                        Debug.Log("product is auto renewing? " + info.isAutoRenewing());
                        Debug.Log("subscription remaining valid time until next billing date is: " + info.getRemainingTime());
                        Debug.Log("is this product in introductory price period? " + info.isIntroductoryPricePeriod());
                        Debug.Log("the product introductory localized price is: " + info.getIntroductoryPrice());
                        Debug.Log("the product introductory price period is: " + info.getIntroductoryPricePeriod());
                        Debug.Log("the number of product introductory price period cycles is: " + info.getIntroductoryPricePeriodCycles());
                        // Valid only when all three checks give their exact expected Result. An
                        // Unsupported answer from any one of them counts as not valid.
                        if (info.isSubscribed() == Result.True && info.isExpired() == Result.False &&
                            info.isCancelled() == Result.False)
                        {
                            Debug.Log("Subscription is valid");
                            globals.bValidSubscription = true;
                            // The literal "receipt" is passed, not a transaction ID as in
                            // ProcessPurchase.
                            Terms.PurchaseSucceed("receipt");
                        }
                        else
                        {
                            Debug.Log("Subscription is not valid");
                            globals.bValidSubscription = false;
                        }
                    }
                    else
                    {
                        Debug.Log("the product is not a subscription product");
                    }
                }
                else
                {
                    Debug.Log("the product should have a valid receipt");
                }

            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The product is looked up by the fixed sProductName, not taken from the event arguments.
        Product product = m_StoreController.products.WithID(sProductName);
        Debug.Log("IAP ProcessPurchase:" + product.transactionID);

        Terms.PurchaseSucceed(product.transactionID);

        Debug.Log("Terms.PurchaseSucceed");

        m_StoreController.ConfirmPendingPurchase(product);
        // Returning Complete tells Unity IAP the purchase is finished and need not be delivered
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // A product purchase attempt did not succeed.
        Debug.Log("IAP OnPurchaseFailed");
        // Terms is told of the failure; the failure reason is not passed on.
        Terms.PurchaseFailed();
    }
}
