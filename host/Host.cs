/*
 * Drives the game from text commands in place of a device. Start resets the engine, sets the
 * screen and platform, registers the scene builders and loads the splash scene. After that, each
 * Execute call runs one command. Commands become engine input (taps, the Escape key, button
 * messages, a coin's trigger) or a count of fixed 1/30 s frames, and look prints the screen and
 * the board. Execute returns false once a quit is requested.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does what Unity would for the game: starts the first scene, runs frames, and takes typed commands
/// for what a player, the touch screen and the physics engine would deliver.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30;

    public static void Start(int width, int height)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        // Android is the platform AdSocial.Purch checks before it sends a purchase on to
        // AdManager.
        Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        Engine.LoadLevel("Splash");
    }

    /// <summary>Carries out one command; false once the game has quit.</summary>
    public static bool Execute(string line)
    {
        var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // A missing argument (words[1] out of range) or a non-number ends in the catch and prints
        // the usage; any other exception is not caught here.
        try
        {
            Run(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(Usage);
        }
        // This check runs after every command, even one that failed, because the game itself can
        // request a quit during the frames a command runs.
        if (!Engine.QuitRequested) return true;
        Engine.Quit();
        return false;
    }

    const string Usage = "commands: wait S, tap X Y, press NAME, fall N, pause, away S, resume, key escape, look, quit";

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames by rounding: wait 1 runs 30 frames and wait 0.1 runs
                // 3. The loop stops early once a quit is requested.
                for (var n = (int) Math.Round(Number(words[1]) / FrameTime); n > 0 && !Engine.QuitRequested; n--) Engine.Frame(FrameTime);
                break;
            case "tap":
                // Commands give y from the top, as the scene rects do, while the engine's screen y
                // runs up from the bottom: on a 1280 high screen, tap 100 200 lands at (100,
                // 1080).
                Engine.Tap(new Vector3(Number(words[1]), Screen.height - Number(words[2]), 0));
                Engine.Frame(FrameTime);
                break;
            case "key" when words.Length > 1 && words[1] == "escape":
                Engine.Key(KeyCode.Escape);
                Engine.Frame(FrameTime);
                break;
            case "press":
                // Only objects active in the hierarchy count, so a button inside a closed panel is
                // reported as not on the screen.
                var button = Engine.objects.FirstOrDefault(o => o.name == words[1] && o.activeInHierarchy);
                if (button) button.SendMessage("SetPress");
                else Console.WriteLine("no button " + words[1] + " on the screen");
                break;
            case "fall":
                var coins = GameManager.instance ? GameManager.instance.CoinsList : null;
                var index = (int) Number(words[1]);
                // Hands the tray's collider to the coin as if it had fallen in. The index is the
                // coin's place in CoinsList, the same numbers look prints after each type.
                if (coins != null && index >= 0 && index < coins.Count) coins[index].gameObject.SendMessage("OnTriggerEnter", Engine.objects.First(o => o.name == "Tray").GetComponent<Collider>());
                else Console.WriteLine("no coin " + words[1] + " on the board");
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "away":
                Engine.Away(Number(words[1]));
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "look":
                Look();
                break;
            case "quit":
                Engine.QuitRequested = true;
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static void Look()
    {
        Console.WriteLine("scene: " + Engine.Level + (GameManager.instance ? ", mode: " + GameManager.instance.gameMode : ""));
        var ui = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine("labels: " + string.Join(", ", ui.Select(o => o.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.gameObject.name + " " + l.UI_Data.Text)));
        Console.WriteLine("images: " + string.Join(", ", ui.Select(o => o.GetComponent<UIDrawTexture>()).Where(d => d != null).Select(d => d.gameObject.name + " " + (d.UI_Data.Image ? d.UI_Data.Image.name : "none"))));
        Console.WriteLine("panels: " + string.Join(", ", ui.Where(o => o.GetComponent<UIPanel>() != null).Select(o => o.name)));
        if (!GameManager.instance) return;
        var game = GameManager.instance;
        // Groups coin indexes by type, giving lines such as NormalCoin 0 2; BonusCoin1 1.
        var coins = game.CoinsList.Select((c, i) => new { c.cointType, i }).GroupBy(c => c.cointType);
        Console.WriteLine("board: " + string.Join("; ", coins.Select(g => g.Key + " " + string.Join(" ", g.Select(c => c.i)))));
        Console.WriteLine("plate z " + game.targetObjects.Plate.position.z.ToString("F2", CultureInfo.InvariantCulture)
            + ", wall " + (game.wall.isUp ? "up" : "down") + " at y " + game.wall.RootWall.transform.position.y.ToString("F2", CultureInfo.InvariantCulture)
            + ", bet " + game.Bet.position);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
