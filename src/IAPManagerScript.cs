/*
 * Sells and restores one in-app product through the native billing plugin. Initialize takes the
 * first configured product and asks the store for its details. Results come back through static
 * plugin events, which are hooked in OnEnable and unhooked in OnDisable, so callbacks reach this
 * component only while it is enabled. BuyItem and RestorePurchases show a connecting overlay that
 * the matching finish callback hides. A verified purchase or a valid restore saves the purchased
 * status and calls UIScript.DisableAdsAndLives(false). The shared infiniteLivesProduct is set by
 * Initialize and refreshed by the product request, and the buy and restore checks read it.
 */
using DG.Tweening;
using UnityEngine;
using VoxelBusters.NativePlugins;
using UnityEngine.UI;
using System;

public class IAPManagerScript : MonoBehaviour {


    /// <summary>
    /// The product tracked for purchase. It starts as the settings entry and is replaced by the
    /// store's entry once products arrive, so Price and CurrencyCode then come from the store.
    /// </summary>
    BillingProduct infiniteLivesProduct;
    /// <summary>
    /// The parent of this text is the connecting overlay, so toggling the parent shows or hides the
    /// whole overlay.
    /// </summary>
    public Text connectingText;
	
	
    public void Initialize()
    {
        // Only the first configured product is tracked; any others in the settings list are
        // requested but ignored.
        infiniteLivesProduct = NPSettings.Billing.Products[0];

        RequestBillingProducts();
       
    }

    public void RequestBillingProducts()
    {
        // The reply is asynchronous and arrives in OnDidFinishProductsRequest, which only runs if
        // this component was enabled when the event fired.
        NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
    }

    /// <summary>
    /// On error it only logs, so the settings product and the old price texts stay. Otherwise it
    /// adopts the first returned product and writes "price currency" to both the saved buy text and
    /// the lives-screen label; a price of 0.99 in USD gives "0.99 USD". An empty list changes
    /// nothing.
    /// </summary>
    private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
    {
        if (_error != null)
        {
            Debug.Log("Error Fetching Products  " + _error);
        }
        else
        {
            print(_regProductsList.Length+"   Product Length");
            if (_regProductsList.Length > 0)
            {
                
                infiniteLivesProduct = _regProductsList[0];
                PlayerPrefManager.Instance.SetBuyText(infiniteLivesProduct.Price.ToString() + " " + infiniteLivesProduct.CurrencyCode);
                UIScript.Instance.buyTextInLivesScreen.text = infiniteLivesProduct.Price.ToString() + " " + infiniteLivesProduct.CurrencyCode;
                
            }
        }
    }

    /// <summary>
    /// If the plugin already reports ownership, it skips the store and shows the already-purchased
    /// toast. It then logs a purchase-end event and applies the purchased state directly. Otherwise
    /// it logs purchase-begin, shows the overlay and starts the purchase, whose result arrives in
    /// OnDidFinishTransaction.
    /// </summary>
    public void BuyItem()
    {
        if (NPBinding.Billing.IsProductPurchased(infiniteLivesProduct))
        {
            ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.itemAlreadyPurchasedString);
            AnalayticsManagerScript.Instance.PurchaseEndEvent(infiniteLivesProduct.Price, infiniteLivesProduct.CurrencyCode,true);
            PlayerPrefManager.Instance.SetPurchasedStatus();
            UIScript.Instance.DisableAdsAndLives(false);
           


        }
        else
        {
            AnalayticsManagerScript.Instance.PurchaseBeginEvent(infiniteLivesProduct.Price, infiniteLivesProduct.CurrencyCode);
            connectingText.transform.parent.gameObject.SetActive(true);
            TweenAnimations.Instance.ConnectingAnimation(connectingText);
            NPBinding.Billing.BuyProduct(infiniteLivesProduct);
        }
        
    }


    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        // Hiding the overlay first means it closes on every outcome, including a null transaction.
        connectingText.transform.parent.gameObject.SetActive(false);
        TweenAnimations.Instance.StopConnectingAnim();
        if (_transaction != null)
        {
            Debug.Log("+++++   "+_transaction.TransactionState + "   " + _transaction.TransactionState+"   "+_transaction.TransactionState.ToString().Equals(eBillingTransactionState.FAILED.ToString()));


            // Rewards are granted only when verification succeeded and the state is PURCHASED. A
            // verified FAILED state shows the unable-to-purchase toast, and any other state is
            // only logged.
            if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
            {

                Debug.Log("Success  ver state");
                if (_transaction.TransactionState == eBillingTransactionState.PURCHASED)
                {
                    AnalayticsManagerScript.Instance.PurchaseEndEvent(infiniteLivesProduct.Price, infiniteLivesProduct.CurrencyCode, true);
                    PlayerPrefManager.Instance.SetPurchasedStatus();
                    UIScript.Instance.DisableAdsAndLives(false);
                    

                }
                else if (_transaction.TransactionState == eBillingTransactionState.FAILED)
                {
                    Debug.Log("Called Failed Case");
                    ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.unableToPurchaseString);
                }
            }
            else if (_transaction.VerificationState == eBillingTransactionVerificationState.FAILED)
            {

                Debug.Log("Called Verification Failed Case");

                ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.unableToPurchaseString);
                // Requesting the products again runs OnDidFinishProductsRequest once more, which
                // refreshes infiniteLivesProduct and the price texts.
                RequestBillingProducts();

            }

        }
        else
        {
            Debug.Log("Nulllll");
        }

        if (_transaction != null)
        {
            Debug.Log("-----" + _transaction.TransactionState + "     " + _transaction.VerificationState);
        }

    }




    public void RestorePurchases()
    {
        connectingText.transform.parent.gameObject.SetActive(true);
        TweenAnimations.Instance.ConnectingAnimation(connectingText);
        NPBinding.Billing.RestorePurchases();
        
    }
    /// <summary>
    /// A null array counts as a failed restore, and _error is only logged. Any non-null array, even
    /// an empty one, gives either the restored or the not-found toast, and both outcomes send the
    /// analytics event.
    /// </summary>
    void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
    {
        Debug.Log(string.Format("Received restore purchases response. Error = {0}.", _error));
        connectingText.transform.parent.gameObject.SetActive(false);
        TweenAnimations.Instance.StopConnectingAnim();
        if (_transactions != null)
        {
            Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));
            foreach (BillingTransaction _transaction in _transactions)
            {
                Debug.Log("Product Identifier = " + _transaction.ProductIdentifier);
                Debug.Log("Transaction State = " + _transaction.TransactionState);
                Debug.Log("Verification State = " + _transaction.VerificationState);
                Debug.Log("Transaction Date[UTC] = " + _transaction.TransactionDateUTC);
                Debug.Log("Transaction Date[Local] = " + _transaction.TransactionDateLocal);
                Debug.Log("Transaction Identifier = " + _transaction.TransactionIdentifier);
                Debug.Log("Error = " + _transaction.Error);
            }

            bool restored = false;
            // Stops at the first valid transaction. For example, [FAILED, verified RESTORED for
            // the tracked id] sets restored on the second entry.
            foreach (BillingTransaction _transaction in _transactions)
            {
                if (IsValidRestoredTransaction(_transaction))
                {
                    restored = true;
                    break;
                }
            }

            if (restored)
            {
                ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.purchaseRestoredString);
                PlayerPrefManager.Instance.SetPurchasedStatus();
                UIScript.Instance.DisableAdsAndLives(false);

            }
            else
            {
                ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.purchaseNotFoundString);

            }
            AnalayticsManagerScript.Instance.BooleanEvent("Restore Purchase",restored);

            // Returning here keeps the restore-failed toast below for the null-array case only.
            return;
        }
        ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.restoreFailedString);

    }

    /// <summary>
    /// Accepts only a verified transaction in the PURCHASED or RESTORED state whose
    /// ProductIdentifier equals the tracked product's. The string comparison is ordinal and
    /// case-sensitive. A null transaction or a null tracked product gives false.
    /// </summary>
    private bool IsValidRestoredTransaction(BillingTransaction _transaction)
    {
        if (_transaction == null || infiniteLivesProduct == null)
            return false;
        if (_transaction.VerificationState != eBillingTransactionVerificationState.SUCCESS)
            return false;
        if (_transaction.TransactionState != eBillingTransactionState.PURCHASED && _transaction.TransactionState != eBillingTransactionState.RESTORED)
            return false;
        return string.Equals(_transaction.ProductIdentifier, infiniteLivesProduct.ProductIdentifier);
    }


    /// <summary>
    /// The plugin events are static, so subscribing here and removing in OnDisable stops handlers
    /// from piling up on re-enable and stops callbacks into a disabled component.
    /// </summary>
    void OnEnable()
    {
        // Register callback events.
        VoxelBusters.NativePlugins.Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
        VoxelBusters.NativePlugins.Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        VoxelBusters.NativePlugins.Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
    }

    void OnDisable()
    {
        // Un-Register callback events.
        VoxelBusters.NativePlugins.Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        VoxelBusters.NativePlugins.Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
        VoxelBusters.NativePlugins.Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }


}
