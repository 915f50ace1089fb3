// Stand-in for the Play Games sign-in and leaderboard plug-in, written for this project: it prints what
// it was asked and signs nobody in.
using UnityEngine;

public static class PlayGameServices
{
    public static void authenticate() { Debug.Log("PlayGameServices: authenticate"); }
    public static void submitScore(string leaderboardId, long score) { Debug.Log("PlayGameServices: submitScore " + leaderboardId + " " + score); }
    public static void showLeaderboards() { Debug.Log("PlayGameServices: showLeaderboards"); }
}
