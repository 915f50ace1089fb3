/*
 * Runs the whole game in-process for one test. The constructor points the persistent data path at
 * a save folder, routes console output into Log, seeds Random with 7, clears the first-run and
 * purchase flags, starts the host at 720 wide by the given height and, by default, waits 3 seconds
 * to reach the main game. Tests then drive it with Run and Said, which pass each command line to
 * Host.Execute, and query it with static helpers that look objects up by name in Engine.objects.
 * Dispose only puts the first console writer back and leaves the save folder, so a second Game can
 * reopen it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game started through the host, as `dotnet run` starts it, with its own save folder and log.</summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Captured once when the type loads, so Dispose restores the real console even after several
    /// games.
    /// </summary>
    static readonly TextWriter console = Console.Out;
    public readonly StringWriter Log = new StringWriter();
    public readonly string SaveFolder;

    public Game(string saveFolder = null, int height = 1280, bool toMainGame = true)
    {
        // A new folder per game unless one is passed in to reopen saved state.
        SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "coinpusher-" + Guid.NewGuid());
        Application.persistentDataPath = SaveFolder;
        Console.SetOut(Log);
        // The fixed seed gives every test the same random layout and bonuses.
        UnityEngine.Random.InitState(7);
        ViewAdInClose.g_firstRun = false;
        CSGlobal.google_purchases = null;
        Host.Start(720, height);
        // Three seconds take the game past the splash and loading screens into MainGame.
        if (toMainGame) Run("wait 3");
    }

    public static GameManager Board { get { return GameManager.instance; } }
    public static ScoreManager Score { get { return ScoreManager.instance; } }
    public static CoinManager Coins { get { return (CoinManager) UnityEngine.Object.FindObjectOfType(typeof(CoinManager)); } }

    public bool Run(params string[] lines)
    {
        // All stops at the first command that Execute rejects and returns false, which SaveTests
        // uses to tell pause from key escape.
        return lines.All(Host.Execute);
    }

    /// <summary>What the log gained while the lines ran.</summary>
    public string Said(params string[] lines)
    {
        // Marks how much text the log held before the lines ran.
        var mark = Log.ToString().Length;
        Run(lines);
        return Log.ToString().Substring(mark);
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    public static bool Shown(string name)
    {
        var found = Find(name);
        // Unity's Object-to-bool conversion makes a missing object count as not shown.
        return found && found.activeInHierarchy;
    }

    public static string Text(string label)
    {
        // Throws if the label is not found.
        return Find(label).GetComponent<UILabel>().UI_Data.Text;
    }

    public static int Count(CoinBase.CoinType type)
    {
        return Board.CoinsList.Count(c => c.cointType == type);
    }

    /// <summary>Lays an item on the board as CoinManager does; returns its index for `fall`.</summary>
    public static int Put(CoinBase.CoinType type)
    {
        Coins.CreateBonusItem(new Vector3(0, 1, 6), Quaternion.identity, (int) type);
        // The new item is appended, so its index is the last one.
        return Board.CoinsList.Count - 1;
    }

    public static void SetCoins(int coins)
    {
        // Passes the difference from the current count, so the balance ends at the given value.
        Score.SetPartyCoinsCount(coins - Score.GetCoinsCount());
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
