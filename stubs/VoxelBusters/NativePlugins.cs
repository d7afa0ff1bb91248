// Stand-in for the VoxelBusters Native Plugins (namespace VoxelBusters.NativePlugins): billing and
// game services. The store answers unpaid: a buy finishes FAILED, a restore finds no transaction,
// and only a test's own call (Billing.MarkPurchasedForTest / RecordTransactionForTest, internal)
// may record a transaction, which a restore then answers.
// Game services sign in a local player, keep reported scores and progress and answer done; the
// leaderboard and achievement views print that they opened and close. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED, REFUNDED }

    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS, FAILED }

    public enum eLeaderboardTimeScope { TODAY, WEEK, ALL_TIME }

    public class BillingProduct
    {
        public string Name;
        public string ProductIdentifier;
        public float Price;
        public string CurrencyCode;
    }

    public class BillingTransaction
    {
        public string ProductIdentifier;
        public eBillingTransactionState TransactionState;
        public eBillingTransactionVerificationState VerificationState;
        public DateTime TransactionDateUTC = DateTime.UtcNow;
        public DateTime TransactionDateLocal = DateTime.Now;
        public string TransactionIdentifier;
        public string Error;
    }

    public class BillingSettings
    {
        public BillingProduct[] Products = new BillingProduct[0];
    }

    public static class NPSettings
    {
        /// <summary>The products the host configures.</summary>
        public static BillingSettings Billing = new BillingSettings();
    }

    public static class NPBinding
    {
        public static Billing Billing = new Billing();
        public static GameServices GameServices = new GameServices();

        /// <summary>For tests: a new device, with nothing bought and nobody signed in.</summary>
        internal static void Reset()
        {
            Billing = new Billing();
            GameServices = new GameServices();
        }
    }

    public class Billing
    {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);
        public delegate void TransactionCompletion(BillingTransaction transaction);
        public delegate void RestoreCompletion(BillingTransaction[] transactions, string error);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event TransactionCompletion DidFinishProductPurchaseEvent;
        public static event RestoreCompletion DidFinishRestoringPurchasesEvent;

        readonly List<BillingTransaction> transactions = new List<BillingTransaction>();

        /// <summary>For a test's own use only: the store records the product as bought.</summary>
        internal void MarkPurchasedForTest(string productIdentifier) => RecordTransactionForTest(new BillingTransaction
        {
            ProductIdentifier = productIdentifier,
            TransactionState = eBillingTransactionState.PURCHASED,
            VerificationState = eBillingTransactionVerificationState.SUCCESS
        });

        /// <summary>For a test's own use only: a transaction the store keeps and a restore answers.</summary>
        internal void RecordTransactionForTest(BillingTransaction transaction) => transactions.Add(transaction);

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            Engine.After(0, () => DidFinishRequestForBillingProductsEvent?.Invoke(products, null));
        }

        public bool IsProductPurchased(BillingProduct product) => product != null && transactions.Exists(t => t.ProductIdentifier == product.ProductIdentifier
            && t.TransactionState == eBillingTransactionState.PURCHASED && t.VerificationState == eBillingTransactionVerificationState.SUCCESS);

        public void BuyProduct(BillingProduct product)
        {
            Debug.Log("[Billing] buy " + product.ProductIdentifier + ": the store answers unpaid");
            BillingTransaction t = new BillingTransaction
            {
                ProductIdentifier = product.ProductIdentifier,
                TransactionState = eBillingTransactionState.FAILED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS,
                Error = "unpaid"
            };
            Engine.After(0, () => DidFinishProductPurchaseEvent?.Invoke(t));
        }

        public void RestorePurchases()
        {
            Debug.Log("[Billing] restore: " + transactions.Count + " transaction(s) found");
            BillingTransaction[] found = transactions.ToArray();
            Engine.After(0, () => DidFinishRestoringPurchasesEvent?.Invoke(found, null));
        }
    }

    public class LocalUser
    {
        public bool IsAuthenticated { get; private set; }

        public void Authenticate(Action<bool, string> onCompletion)
        {
            Engine.After(0, () =>
            {
                IsAuthenticated = true;
                onCompletion(true, null);
            });
        }

        public override string ToString() => "LocalPlayer";
    }

    public class GameServices
    {
        public readonly LocalUser LocalUser = new LocalUser();
        /// <summary>What was reported: the last score or progress per global ID.</summary>
        public readonly Dictionary<string, double> Reported = new Dictionary<string, double>();

        public void ReportScoreWithGlobalID(string globalID, long score, Action<bool, string> onCompletion) => Report(globalID, score, onCompletion);
        public void ReportProgressWithGlobalID(string globalID, double progress, Action<bool, string> onCompletion) => Report(globalID, progress, onCompletion);

        void Report(string globalID, double value, Action<bool, string> onCompletion)
        {
            Reported[globalID] = value;
            Engine.After(0, () => onCompletion(true, null));
        }

        public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            Debug.Log("[GameServices] leaderboard view opened: " + globalID);
            Engine.After(0, () => onCompletion(null));
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            Debug.Log("[GameServices] achievements view opened");
            Engine.After(0, () => onCompletion(null));
        }
    }
}
