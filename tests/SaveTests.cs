/*
 * Checks that the game state outlives a restart: the first Game plays, saves on pause or escape
 * and is disposed, and a second Game on the same folder must show the same board, labels and prize
 * collection. A fresh folder holding an unreadable save must give the fresh board and a log note.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class SaveTests
{
    static string Layout()
    {
        // One string of each item's type, prize and position, so a restored board can be compared
        // in one assert.
        return string.Join(";", Board.CoinsList.Select(c => c.cointType + " " + c.prizeType + " " + c.transform.position));
    }

    [Theory]
    [InlineData("pause")]
    [InlineData("key escape")]
    public void PauseOrEscape_SavesAndTheNextStartRestoresTheGame(string command)
    {
        string folder, layout;
        using (var game = new Game())
        {
            // Index 31 is the shower and 30 the prize; taking 31 first keeps 30 pointing at the
            // prize. The tap costs 1 and the shower gives 6, so 100 − 1 + 6 = 105 coins and 6
            // points.
            game.Run("tap 200 200", "fall 31", "fall 30", "wait 0.5");
            layout = Layout();
            // Pause returns true and key escape false, and either way the save must already be
            // written.
            Assert.Equal(command == "pause", game.Run(command));
            folder = game.SaveFolder;
        }
        using (new Game(folder))
        {
            Assert.Equal(layout, Layout());
            Assert.Equal("105", Text("CoinsLabel"));
            Assert.Equal("6/20", Text("ScoreLabel"));
            Assert.Equal(1, PrizeManager.instance.Collection[2, 2]);
        }
    }

    [Fact]
    public void Resume_GivesACoinPerFiveMinutesAwayUpToForty()
    {
        using var game = new Game();
        SetCoins(38);
        // 1000 seconds away would give 3 coins at five minutes each, but 38 + 3 is cut to 40.
        game.Run("pause", "away 1000", "resume");
        Assert.Equal(40, Score.GetCoinsCount());
        game.Run("pause", "away 1000", "resume");
        Assert.Equal(40, Score.GetCoinsCount());
        SetCoins(10);
        // 700 seconds hold two full five-minute spans, so 10 becomes 12.
        game.Run("pause", "away 700", "resume");
        Assert.Equal(12, Score.GetCoinsCount());
    }

    [Fact]
    public void NoSaveOrAnUnreadableOne_GivesTheFreshBoard()
    {
        var folder = Path.Combine(Path.GetTempPath(), "coinpusher-" + System.Guid.NewGuid());
        Directory.CreateDirectory(folder);
        // The Board line ends in an x where a number is expected, so the save can't be parsed.
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "Board\t0 0 0 x\nScore\t1 2 3\n");
        using var game = new Game(folder);
        Assert.Equal(32, Board.CoinsList.Count);
        Assert.Equal("100", Text("CoinsLabel"));
        Assert.Contains("can't be read", game.Log.ToString());
    }
}
