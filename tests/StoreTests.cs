/*
 * In-app purchase: the store's result messages, sent to the main menu's StoreKit object
 * as the native store would, raise the purchase and restore events.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sends the native store's result messages to the StoreKit object in the main menu and records
    /// what IOS_StoreKitManagerScript raises. The constructor subscribes to the purchase-complete
    /// and restore-success events, and each handler appends its key to a list. xUnit creates a new
    /// instance for each test, so each test starts with empty lists.
    /// </summary>
    public class StoreTests : GameTest
    {
        readonly List<string> purchased = new List<string>();
        readonly List<string> restored = new List<string>();

        public StoreTests()
        {
            IOS_StoreKitManagerScript.itemPurchaseCompleteEvent += key => purchased.Add(key);
            IOS_StoreKitManagerScript.itemRestoreSuccessfullEvent += key => restored.Add(key);
        }

        [Fact]
        public void PurchaseAndRestoreMessagesRaiseEventsWithTheirKeys()
        {
            // A success message carries the product key, which reaches the purchase event
            // unchanged. The first consumable key is checked by its literal value.
            Run("send StoreKit InAppSuccessfull " + IAPGameConstants.consumableIAPKeys[0]);
            Assert.Equal(new[] { "soccer2015.100coins" }, purchased);
            Run("send StoreKit RestoreSuccessfull " + IAPGameConstants.noAdsKey);
            Assert.Equal(new[] { "inapp.removeads.wrestling" }, restored);
        }

        [Fact]
        public void FailedPurchaseRaisesEventWithEmptyKeyAndFailedRestoreNone()
        {
            // A failed purchase still raises the purchase-complete event, with an empty key. A
            // failed restore raises no event at all, so the purchase list keeps exactly one entry.
            Run("send StoreKit InAppFailed soccer2015.500coins");
            Assert.Equal(new[] { "" }, purchased);
            Run("send StoreKit RestoreFailed inapp.unlock.characters.wrestling");
            Assert.Empty(restored);
            Assert.Single(purchased);
        }
    }
}
