// Stand-in for the Chartboost ad plug-in, written for this project: it prints what it was asked and
// shows no ads.
using UnityEngine;

public static class Chartboost
{
    public static void init() { Debug.Log("Chartboost: init"); }
    public static void setActive(bool active) { Debug.Log("Chartboost: setActive " + active); }
    public static void showInterstitial() { Debug.Log("Chartboost: showInterstitial"); }
    public static void showMoreApps() { Debug.Log("Chartboost: showMoreApps"); }
}
