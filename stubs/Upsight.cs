// Stand-in for the Upsight tracking and content plug-in (Upsight, UpsightManager), written for this
// project: it prints what it was asked and shows no content.
using System;
using UnityEngine;

public static class Upsight
{
    public static void init(string appId, string signature, string pushSenderId) { Debug.Log("Upsight: init " + appId); }
    public static void registerForPushNotifications() { Debug.Log("Upsight: registerForPushNotifications"); }
    public static void requestAppOpen() { Debug.Log("Upsight: requestAppOpen"); }
    public static void sendContentRequest(string placement, bool showsOverlay, bool animate, string dimensions) { Debug.Log("Upsight: sendContentRequest " + placement); }
}

public static class UpsightManager
{
    public static event Action<int> badgeCountRequestSucceededEvent;
}
