/*
 * Checks that purchases, leaderboard, Facebook, ads, promotions and review prompts reach their
 * services, mostly by reading what those calls wrote to the Game's log. Purchases come back unpaid
 * unless GoogleIAB.AnswerPaid is set; that flag is static, so the test that sets it clears it
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game;

public class StoreTests
{
    [Fact]
    public void BuyingEachPack_ReachesBillingAndComesBackUnpaid()
    {
        using var game = new Game();
        // At startup the game asks billing for all four coin packs.
        Assert.Contains("GoogleIAB: queryInventory coins100_google,coins350_google,coins750_google,coins1200_google", game.Log.ToString());
        var said = game.Said("press ShopButton", "press Buy100", "press Buy350", "press Buy750", "press Buy1200");
        // Splitting on the message gives one more piece than there are matches, so this counts
        // four cancellations.
        Assert.Equal(4, said.Split("purchase cancelled called with error = not paid").Length - 1);
        Assert.Equal(100, Score.GetCoinsCount());
    }

    [Fact]
    public void BuyingWhenBillingAnswersPaid_AddsThePacksCoins_AndConsumesAnOwnedOneFirst()
    {
        using var game = new Game();
        // Reset in the finally block so later tests again see unpaid answers.
        GoogleIAB.AnswerPaid = true;
        try
        {
            game.Run("press ShopButton", "press Buy100", "press Buy350", "press Buy750", "press Buy1200");
            // The packs add 120, 455, 1050 and 1800 coins.
            Assert.Equal(100 + 120 + 455 + 1050 + 1800, Score.GetCoinsCount());
            // An owned coins100 purchase gets consumed instead of being bought again.
            CSGlobal.google_purchases = new List<GooglePurchase> { new GooglePurchase { productId = "coins100_google" } };
            var said = game.Said("press Buy100");
            Assert.Contains("consumeProduct coins100_google", said);
            Assert.DoesNotContain("purchaseProduct", said);
        }
        finally
        {
            GoogleIAB.AnswerPaid = false;
        }
    }

    [Fact]
    public void LeaderboardButton_SubmitsTheScoreAndShowsTheBoard()
    {
        using var game = new Game();
        var said = game.Said("fall 0", "fall 1", "press MenuButton", "press LeaderboardButton");
        // Two coins fell, so the submitted score is 2.
        Assert.Contains("submitScore leaderboard_android 2", said);
        Assert.Contains("showLeaderboards", said);
    }

    [Fact]
    public void FacebookButton_OpensThePageWithScoreAndLevel()
    {
        using var game = new Game();
        var said = game.Said("fall 0", "press MenuButton", "press FacebookButton");
        Assert.Contains("is 1 in level 1", said);
        Assert.Contains("OpenURL: " + Facebook_API.osx_facebook_url, said);
    }

    [Fact]
    public void MoreGamesFreeGamesAndMoreCoins_ReachTheirServices()
    {
        using var game = new Game();
        var said = game.Said("press FreeGamesButton", "press MoreCoinsButton", "press MenuButton", "press MoreGamesButton");
        Assert.Contains("Upsight: sendContentRequest more_games", said);
        Assert.Contains("Tapjoy: ShowPromotion", said);
        Assert.Contains("Chartboost: showMoreApps", said);
    }

    [Fact]
    public void Ads_ShowUnlessPaid_AndAppOpensAreTracked()
    {
        using (var game = new Game())
        {
            var log = game.Log.ToString();
            Assert.Contains("AppLovin: showBanner", log);
            Assert.Contains("Interstitial", log);
            Assert.Contains("Upsight: requestAppOpen", log);
            Assert.Contains("Upsight: requestAppOpen", game.Said("pause", "resume"));
        }
        using (var game = new Game(toMainGame: false))
        {
            // Set before the wait that reaches MainGame, so startup must skip banner and
            // interstitial.
            AdManager.instance.isPaid = AdManager.IsPaid.Yes;
            var said = game.Said("wait 3");
            Assert.DoesNotContain("showBanner", said);
            Assert.DoesNotContain("Interstitial", said);
        }
    }

    [Fact]
    public void LevelUp_AsksForAReviewWithItsMessage()
    {
        using var game = new Game();
        Assert.DoesNotContain("Review prompt", game.Log.ToString());
        // Thirty XP from the first level reach level 2, which asks for a review.
        var said = game.Said("fall " + Put(CoinBase.CoinType.XP30));
        Assert.Contains("Review prompt: Congratulations! You made it to Level 2!", said);
        Assert.Equal("2", Text("LevelLabel"));
    }
}
