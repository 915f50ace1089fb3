/*
 * Follows a prize from its fall into the collection and the prize view, then through selling it
 * and through the spin wheel. On a fresh board fall 30 takes the one Prize3 off the board, which
 * lands in Collection[2, 2].
 */
using UnityEngine;
using Xunit;
using static Game;

public class PrizeTests
{
    [Fact]
    public void Prize_FallsInJoinsTheCollectionAndShowsUntilItsSoundEnds()
    {
        using var game = new Game();
        game.Run("fall 30");
        Assert.Equal(1, PrizeManager.instance.Collection[2, 2]);
        Assert.True(Shown("PrizeView"));
        // The shown prize object carries the double clone suffix in its name.
        Assert.True(Shown("Prize3(Clone)(Clone)"));
        Assert.Equal("prize3", Find("PrizeImage").GetComponent<UIDrawTexture>().UI_Data.Image.name);
        Assert.Equal("You won XXXX prize! Collect them all", Find("PrizeText").GetComponent<GUIText>().text);
        game.Run("press MenuButton", "wait 0.1");
        Assert.False(Shown("PrizeView"));
        // After the menu closes and three seconds pass, the view stays hidden and the prize object
        // is gone.
        game.Run("press CloseMenuButton", "wait 3");
        Assert.False(Shown("PrizeView"));
        Assert.Null(Find("Prize3(Clone)(Clone)"));
    }

    [Fact]
    public void Sell_TakesAHeldPrizeForCoins_AndNothingWhenNoneIsHeld()
    {
        using var game = new Game();
        game.Run("fall 30", "press MenuButton", "press SellButton");
        Assert.Equal(0, PrizeManager.instance.Collection[2, 2]);
        // The fall gives no coins here, so the sale alone raises the balance from 100 to 110.
        Assert.Equal(110, Score.GetCoinsCount());
        // With nothing held, selling again leaves the coins as they were.
        game.Run("press SellButton");
        Assert.Equal(110, Score.GetCoinsCount());
    }

    [Fact]
    public void SpinWheel_StartAndStopGiveASectorsCoinsAndTheModeComesBack()
    {
        using var game = new Game();
        game.Run("press SpinButton");
        Assert.Equal(GameManager.GameMode.ViewMenu, Board.gameMode);
        // Stopping before a start gives no coins.
        game.Run("press SpinStopButton");
        Assert.Equal(100, Score.GetCoinsCount());
        game.Run("press SpinStartButton", "wait 1", "press SpinStopButton");
        // After a real spin the gain is one of the wheel's sector values, and the panel and game
        // mode return to play.
        Assert.Contains(Score.GetCoinsCount() - 100, SpinWeelManager.instance.Sectors);
        Assert.False(Shown("WheelPanel"));
        Assert.Equal(GameManager.GameMode.Playing, Board.gameMode);
    }
}
