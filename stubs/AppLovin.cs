// Stand-in for the AppLovin ad plug-in, written for this project: it prints what it was asked and shows
// no ads.
using UnityEngine;

public static class AppLovin
{
    public static void init() { Debug.Log("AppLovin: init"); }
    public static void showBanner() { Debug.Log("AppLovin: showBanner"); }
    public static void showInterstitial() { Debug.Log("AppLovin: showInterstitial"); }
}
