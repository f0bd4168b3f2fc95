/*
 * Each test goes from the main menu through the dressing room into the store and taps the product
 * grid at fixed points. The host's billing answers unpaid unless SetBillingAnswersPaid(true) is
 * called first, and that must happen before the purchase. A bought product is saved in the player
 * record, so Restart tests whether the unlock survives and whether an edited record is refused.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The store's jobs: entering from the dressing room, buying unpaid and paid, back.</summary>
public class StoreTest
{
    private const string Ok = "txt_prompt_button_ok";
    // The big grid's banner at the top (Unlock all) and the small grid's first cell (Dresses).
    private const string TapUnlockAll = "tap 512 534";
    /// <summary>
    /// Screen points of the two products the tests buy; a layout change must move them.
    /// </summary>
    private const string TapDresses = "tap 182 204";

    /// <summary>Goes from the main menu through the dressing room into the store; returns its screen.</summary>
    private static string EnterStore(GameSession pGame)
    {
        pGame.Run("click Main_Start", "wait 2", "click Dress_Store");
        return pGame.Screen();
    }

    [Fact]
    public void EnteringFromDressShowsEveryProductWithItsTitleAndBillingPrice()
    {
        using (GameSession tGame = new GameSession())
        {
            string tScreen = EnterStore(tGame);
            Assert.Contains("scene: Store", tScreen);
            Assert.Contains("background: store_bg", tScreen);
            Assert.Contains("button Common_Back", tScreen);
            // The store shows no restore button.
            Assert.DoesNotContain("Store_Restore", tScreen);
            // Each product line lists the product, its sprite, its title key and its price from
            // billing.
            Assert.Matches(@"unlockall sprite=store_buy_01 ""txt_store_product_title_01"" ""\$4\.99""", tScreen);
            Assert.Matches(@"\.dresses sprite=store_buy_03 ""txt_store_product_title_02"" ""\$0\.99""", tScreen);
            Assert.Matches(@"unlimited_invitations sprite=store_buy_02 ""txt_store_product_title_03"" ""\$1\.99""", tScreen);
            Assert.Matches(@"jewelry_hair sprite=store_buy_04 ""txt_store_product_title_04"" ""\$0\.99""", tScreen);
            Assert.Matches(@"veils_gloves_shoes sprite=store_buy_05 ""txt_store_product_title_05"" ""\$0\.99""", tScreen);
            Assert.DoesNotContain("character:", tScreen);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void BuyingUnpaidShowsThePreviewThenTheFailureAndUnlocksNothing()
    {
        using (GameSession tGame = new GameSession())
        {
            EnterStore(tGame);
            // Unpaid billing: the preview opens, then the failure alert.
            string tOutput = tGame.Run(TapUnlockAll);
            Assert.Contains("failed (unpaid)", tOutput);
            Assert.Contains("txt_prompt_info_store_purchase_failed", tOutput);
            Assert.Contains("label Preview_Title \"txt_store_product_title_01\"", tGame.Screen());
            // After OK, a tap on another product opens its preview in turn.
            tGame.Run("answer " + Ok, TapDresses);
            Assert.Contains("label Preview_Title \"txt_store_product_title_02\"", tGame.Screen());

            tGame.Run("answer " + Ok);
            string tStore = tGame.Screen();
            Assert.DoesNotContain("Preview_Title", tStore);
            Assert.DoesNotContain("mask:", tStore);
            // The prices stay as they were, and dress_c stays locked below.
            Assert.Contains("\"$4.99\"", tStore);
            tGame.Run("click Common_Back", "click category 002");
            Assert.Matches(@"sprite=dress_c \[locked\]", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void BuyingPaidUnlocksTheContentsRecordsThemAndAnOwnedProductIsNotSoldAgain()
    {
        using (GameSession tGame = new GameSession())
        {
            // Must be set before the tap so the billing answer is "paid".
            tGame.Host.SetBillingAnswersPaid(true);
            EnterStore(tGame);
            string tOutput = tGame.Run(TapDresses);
            Assert.Contains(".dresses -> paid", tOutput);
            Assert.Contains("txt_prompt_info_store_purchase_succeed", tOutput);
            string tStore = tGame.Run("answer " + Ok, "screen");
            // The bought product shows the unlocked text in place of its price, while Unlock all
            // keeps its $4.99.
            Assert.Matches(@"\.dresses sprite=store_buy_03 ""txt_store_product_title_02"" ""txt_store_product_unlocked""", tStore);
            Assert.Contains("\"$4.99\"", tStore);
            tGame.Run("click Common_Back", "click category 002");
            // A newly unlocked item is tagged "[new]" until worn.
            Assert.Matches(@"sprite=dress_c \[new\]", tGame.Screen());
            // worn once, it is no longer new
            string tWorn = tGame.Run("click _style 001 - item 004", "screen");
            Assert.Contains("dress_c (dress_02_dress_c_d)", tWorn);
            Assert.Contains("sprite=dress_c [selected]\n", tWorn);
            tGame.AssertNoErrors();

            tGame.Restart();
            EnterStore(tGame);
            // After Restart the purchase still counts, so the tap only shows the unlocked prompt
            // and starts no purchase.
            tOutput = tGame.Run(TapDresses);
            Assert.Contains("txt_prompt_info_store_unlocked", tOutput);
            Assert.DoesNotContain("initiatePurchase", tOutput);
            tGame.Run("answer " + Ok, "click Common_Back", "click category 002");
            Assert.DoesNotContain("dress_c [locked]", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void APurchaseRecordWhoseCheckValueIsAlteredGivesNothingAfterARestart()
    {
        using (GameSession tGame = new GameSession())
        {
            tGame.Host.SetBillingAnswersPaid(true);
            EnterStore(tGame);
            tGame.Run(TapDresses, "answer " + Ok);
            // The purchase is recorded as 1 under a hashed key, with a check value beside it.
            string tRecord = tGame.SavedRecord;
            // The purchase's own line ends in 1.
            Assert.Matches(@"(?m)^int\t-?\d+\t1$", tRecord);
            // Rewrites every int line whose last field has two or more digits to end in 7. The
            // purchase's one-digit 1 stays, but its check value changes.
            tGame.SavedRecord = Regex.Replace(tRecord, @"(?m)^(int\t-?\d+\t)-?\d{2,}$", "${1}7");

            tGame.Restart();
            // With the check value altered, the product is offered at its price again.
            Assert.Matches(@"\.dresses sprite=store_buy_03 ""txt_store_product_title_02"" ""\$0\.99""", EnterStore(tGame));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void BackClosesAnOpenPreviewFirstElseReturnsToTheSceneTheStoreWasEnteredFrom()
    {
        using (GameSession tGame = new GameSession())
        {
            EnterStore(tGame);
            // Back closes the open preview first and leaves the store on screen.
            tGame.Run(TapUnlockAll, "back");
            string tStore = tGame.Screen();
            Assert.Contains("scene: Store", tStore);
            Assert.DoesNotContain("Preview_Title", tStore);

            // The next back returns to the dressing room.
            tGame.Run("answer " + Ok, "back");
            Assert.Contains("scene: Dress", tGame.Screen());
            // Common_Back also returns to the scene the store was entered from.
            tGame.Run("click Dress_Store", "click Common_Back");
            Assert.Contains("scene: Dress", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }
}
