/*
 * Covers the level flow and menus: Splash gives way to MainGame before 2.7 seconds, menus switch
 * GameManager's mode and hide the info label, the shop offers free coins on later closes, and the
 * screen fit scales art by the screen height.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void Start_GoesFromSplashThroughLoadGameToMainGame()
    {
        using var game = new Game(toMainGame: false);
        game.Run("wait 2.4");
        Assert.Equal("Splash", Engine.Level);
        game.Run("wait 0.3");
        Assert.Equal("MainGame", Engine.Level);
        // The implicit bool conversion is true once GameManager.instance exists.
        Assert.True(Board);
        Assert.True(AdManager.instance);
    }

    [Fact]
    public void SelectGameButton_LoadsSelectGameAfterOneSecond()
    {
        using var game = new Game();
        game.Run("press MenuButton", "press SelectGameButton", "wait 0.9");
        Assert.Equal("MainGame", Engine.Level);
        game.Run("wait 0.2");
        Assert.Equal("SelectGame", Engine.Level);
        // Leaving MainGame leaves no GameManager.instance.
        Assert.False(Board);
    }

    [Fact]
    public void Menus_OpenCloseSetModeAndHideInfo()
    {
        using var game = new Game();
        game.Run("press MenuButton");
        Assert.True(Shown("MenuPanel"));
        Assert.False(Shown("InfoPanel"));
        Assert.Equal(GameManager.GameMode.ViewMenu, Board.gameMode);
        // While the menu is open a falling coin leaves the info label blank.
        game.Run("fall 0");
        Assert.Equal("", Text("InfoLabel") ?? "");
        game.Run("press UnlockButton");
        Assert.True(Shown("CoinAlert"));
        game.Run("press CloseMenuButton");
        Assert.False(Shown("MenuPanel"));
        Assert.Equal(GameManager.GameMode.Playing, Board.gameMode);
        game.Run("fall 0");
        // The coin falls counted from the start, so the second shows Coins: 2.
        Assert.Equal("Coins: 2", Text("InfoLabel"));
    }

    [Fact]
    public void ShopClose_OffersFreeCoinsOnLaterClosesButNotAfterPurchase()
    {
        using var game = new Game();
        game.Run("press ShopButton", "press CloseShopButton");
        Assert.False(Shown("FreeCoinAlert"));
        // A purchase in between stops the free-coin offer on that close; it shows again on the
        // next.
        game.Run("press ShopButton", "press Buy100", "press CloseShopButton");
        Assert.False(Shown("FreeCoinAlert"));
        game.Run("press ShopButton", "press CloseShopButton");
        Assert.True(Shown("FreeCoinAlert"));
    }

    [Theory]
    [InlineData(1280, 0.8352425f, 1f)]
    [InlineData(1800, 1.4199123f, 1.7f)]
    [InlineData(2400, 1.670485f, 2f)]
    public void ScreenFit_ScalesByHeightAndPlacesShakeAtItsLabel(int height, float backgroundX, float frameX)
    {
        using var game = new Game(height: height);
        Assert.Equal(backgroundX, Find("Background").transform.localScale.x);
        Assert.Equal(frameX, Find("Frame").transform.localScale.x);
        var camera = Find("UICamera").GetComponent<Camera>();
        var label = Find("CoinsLabel").GetComponent<UIBase>().RectElement;
        // Labels count y from the top and screen points from the bottom, hence height minus
        // label.y.
        var expected = camera.ScreenToWorldPoint(new Vector3(label.x, height - label.y, camera.nearClipPlane));
        Assert.Equal(expected.x, Find("CoinsShake").transform.position.x);
        Assert.Equal(expected.y, Find("CoinsShake").transform.position.y);
    }
}
