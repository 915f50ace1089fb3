/*
 * Drives the coin-pusher board through a new Game in each test: commands such as tap, wait and
 * fall go to the host, and state is read back through the static Board, Score and Coins accessors
 * and the Count, Text, Shown and Put helpers. Each Game gets a fixed random seed and its own save
 * folder, so tests start from the same fresh board and share nothing. That board holds 30 normal
 * coins, one shower and one prize, the 32 items that later counts start from.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using Type = CoinBase.CoinType;

public class BoardTests
{
    [Fact]
    public void FreshBoard_HasThirtyCoinsTheFirstPrizeAndShowerAndHundredCoins()
    {
        using var game = new Game();
        Assert.Equal(30, Count(Type.NormalCoin));
        Assert.Equal(1, Count(Type.CoinShower));
        // Single also proves the fresh board holds exactly one prize.
        var prize = Board.CoinsList.Single(c => c.cointType == Type.CoinPrize);
        Assert.Equal(CoinBase.PrizeType.Prize3, prize.prizeType);
        Assert.Equal("100", Text("CoinsLabel"));
    }

    [Fact]
    public void Tap_SpendsACoinAndDropsOneAboveThePoint_OnceAPlateReturn()
    {
        using var game = new Game();
        game.Run("tap 100 200");
        Assert.Equal(99, Score.GetCoinsCount());
        var dropped = Board.CoinsList.Last();
        // The 32 fresh items plus the coin the tap dropped.
        Assert.Equal(32 + 1, Board.CoinsList.Count);
        // The tap at x 100 is left of the middle of the 720-wide screen, so the coin lands at
        // negative world x.
        Assert.True(dropped.transform.position.x < 0);
        // These taps come right after the first, one on each side, and cost nothing because the
        // plate has not come back yet.
        game.Run("tap 600 200", "tap 360 900");
        Assert.Equal(99, Score.GetCoinsCount());
        // After 1.6 seconds the plate has returned, so the tap at x 600 is taken and drops a coin
        // right of centre.
        game.Run("wait 1.6", "tap 600 200");
        Assert.Equal(98, Score.GetCoinsCount());
        Assert.True(Board.CoinsList.Last().transform.position.x > 0);
    }

    [Fact]
    public void Tap_WithNoCoinsOpensShopAlert_ClickInsideClosesIt_HintAfterIdle()
    {
        using var game = new Game();
        SetCoins(0);
        game.Run("tap 360 200");
        Assert.True(Shown("ShopAlert"));
        // The empty-handed tap drops nothing; the board keeps its 32 items.
        Assert.Equal(32, Board.CoinsList.Count);
        game.Run("tap 360 650");
        Assert.False(Shown("ShopAlert"));
        // The hint is still hidden after 9 idle seconds and shows by 10.5, which brackets its
        // delay.
        game.Run("wait 9");
        Assert.False(Shown("TapZoneHint"));
        game.Run("wait 1.5");
        Assert.True(Shown("TapZoneHint"));
        // With coins again, a tap after the plate's return is accepted and hides the hint.
        SetCoins(5);
        game.Run("wait 1.6", "tap 360 200");
        Assert.False(Shown("TapZoneHint"));
    }

    [Fact]
    public void Plate_TravelsSevenAndAHalfAndBack()
    {
        using var game = new Game();
        var plate = Board.targetObjects.Plate;
        float low = 99, high = -99;
        // Sixty samples 0.034 seconds apart cover about two seconds, enough to see both ends of
        // the plate's run, one near z 6 and one near z 14.
        for (var i = 0; i < 60; i++)
        {
            game.Run("wait 0.034");
            low = System.Math.Min(low, plate.position.z);
            high = System.Math.Max(high, plate.position.z);
        }
        Assert.InRange(low, 6.0f, 6.5f);
        Assert.InRange(high, 14f, 14.5f);
    }

    [Fact]
    public void Fall_RewardsEachTypeWithItsInfoText()
    {
        using var game = new Game();
        var expected = new (Type type, int score, int coins, string info)[]
        {
            (Type.NormalCoin, 1, 1, "Coins: 1"), (Type.BonusCoin1, 2, 1, "Bonus coin!"), (Type.CoinWall, 1, 1, "Coins wall!"),
            (Type.XP15, 15, 1, "Bonus XP!"), (Type.XP30, 30, 1, "Bonus XP!"), (Type.XP50, 50, 1, "Bonus XP!"),
            (Type.CoinShower, 6, 6, "Coins shower!"), (Type.CoinGift, 4, 4, "Gift!"), (Type.BonusCoinGiant, 1, 1, "Giant coin!"),
        };
        foreach (var (type, score, coins, info) in expected)
        {
            var before = Score.GetScoreData();
            // Put appends the item and returns its index, so fall takes that exact item through
            // the reward code.
            game.Run("fall " + Put(type));
            // Each reward is measured against the snapshot taken just before it, so the order of
            // the table does not matter.
            Assert.Equal(before.Points + score, Score.GetCurCount());
            Assert.Equal(before.Coins + coins, Score.GetCoinsCount());
            Assert.Equal(info, Text("InfoLabel"));
        }
        // The gift's four items stand at the extra places, the first at the anchor.
        var gift = Board.CoinsList.Where(c => c.cointType >= Type.CoinWall && c.cointType <= Type.BonusCoinGiant && c.transform.position.y == 10).ToList();
        // The range filter relies on the gift's items falling between CoinWall and BonusCoinGiant
        // in the enum; they sit 4 apart in x from the anchor.
        Assert.Equal(4, gift.Count);
        Assert.Equal(Coins.ExtraCoinPosition.localPosition.x, gift[0].transform.position.x);
        Assert.Equal(Coins.ExtraCoinPosition.localPosition.x + 4, gift[1].transform.position.x);
        var prizes = Count(Type.CoinPrize);
        // GiantCoin, not BonusCoinGiant, is the type whose fall adds a prize.
        game.Run("fall " + Board.CoinsList.FindIndex(c => c.cointType == Type.GiantCoin));
        Assert.Equal(prizes + 1, Count(Type.CoinPrize));
    }

    [Fact]
    public void RandomBonus_ReplacesABoardCoinEveryIntervalWithinTheLimits()
    {
        using var game = new Game();
        Score.SetScoreCoinsUp(20);
        var total = Board.CoinsList.Count;
        // Waits in 100-second steps, at most 20 of them, until the bonus count rises above the one
        // bonus on a fresh board.
        for (var i = 0; i < 20 && Board.GetBonusCount() == 1; i++) game.Run("wait 100");
        // The total is unchanged and one normal coin is gone, so the bonus replaced a coin instead
        // of adding one.
        Assert.Equal(total, Board.CoinsList.Count);
        Assert.Equal(29, Count(Type.NormalCoin));
        Assert.Equal(2, Board.GetBonusCount());

        // At the coin or bonus limit nothing is replaced.
        while (Board.GetBonusCount() < Board.settings.MaxBonusCount) Put(Type.BonusCoin1);
        Assert.All(Enumerable.Range(0, 50), _ => Assert.False(Coins.GenerateRandomBonus()));
        // Lifting the bonus limit isolates the coin limit for the second check.
        Board.settings.MaxBonusCount = 99;
        while (Board.GetCoins() < Board.settings.MaxCoinCount) Put(Type.NormalCoin);
        Assert.All(Enumerable.Range(0, 50), _ => Assert.False(Coins.GenerateRandomBonus()));
    }

    [Fact]
    public void RandomBonus_OnTheBasicLevelDropsAPrizeUpToTheMaximum()
    {
        using var game = new Game();
        // Eight calls on a fresh board reach MaxPrizeCount, and the coin count climbs from 100 to
        // 108 along the way.
        for (var i = 0; i < 8; i++) Coins.GenerateRandomBonus();
        Assert.Equal(Board.settings.MaxPrizeCount, Count(Type.CoinPrize));
        Assert.Equal(108, Score.GetCoinsCount());
    }

    [Fact]
    public void Wall_StaysUpWallTimeViewSecondsAHitThenGoesDown()
    {
        using var game = new Game();
        var wall = Board.wall.RootWall.transform;
        game.Run("fall " + Put(Type.CoinWall), "wait 1.1");
        // About a second after one wall hit, the wall stands at y 0.5.
        Assert.Equal(0.5f, wall.position.y, 3);
        // A second hit 1.1 seconds after the first: the wall is still up 8.5 seconds later and
        // down, back at y -3, two seconds after that.
        game.Run("fall " + Put(Type.CoinWall), "wait 8.5");
        Assert.True(Board.wall.isUp);
        game.Run("wait 2");
        Assert.False(Board.wall.isUp);
        Assert.Equal(-3f, wall.position.y, 3);
    }

    [Fact]
    public void GiantCoin_ShakesTheBoardThenPutsItBack()
    {
        using var game = new Game();
        var start = Board.Bet.position;
        game.Run("fall " + Put(Type.BonusCoinGiant), "wait 0.1");
        // The board is moved off its x 0.1 seconds after the giant coin falls and is back at its
        // start 0.5 seconds later.
        Assert.NotEqual(start.x, Board.Bet.position.x);
        game.Run("wait 0.5");
        Assert.Equal(start.x, Board.Bet.position.x);
        // The shake leaves the first item moving toward negative z.
        Assert.True(Board.CoinsList[0].gameObject.rigidbody.velocity.z < 0);
    }

    [Fact]
    public void Bell_RingsWhenANewBonusComesOnTheBoard()
    {
        using var game = new Game();
        Put(Type.CoinGift);
        Assert.Contains("Bell rings", game.Said("wait 0.1"));
        // Taking a coin off the board does not ring the bell; only a new bonus does.
        Assert.DoesNotContain("Bell rings", game.Said("fall 0", "wait 0.1"));
    }

    [Fact]
    public void Timer_CountsThirtyDownAndRegeneratesACoinUnderForty()
    {
        using var game = new Game();
        SetCoins(39);
        // Gives the timer a second to show a value before it is read.
        game.Run("wait 1.1");
        var time = int.Parse(Text("TimerLabel"));
        game.Run("wait 1.04");
        // The label drops by one about each second.
        Assert.Equal(time - 1, int.Parse(Text("TimerLabel")));
        game.Run("wait 31");
        // The 31 seconds cover the 30-second count, so 39 coins become 40, and at 40 a further
        // wait adds nothing.
        Assert.Equal(40, Score.GetCoinsCount());
        game.Run("wait 31");
        Assert.Equal(40, Score.GetCoinsCount());
    }
}
