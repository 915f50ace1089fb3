/*
 * Holds the constants that the store, leaderboard, ad and social code look up: the game's title,
 * product ids for four coin packs per store, app, leaderboard and ad ids, and the shared list of
 * owned billing purchases.
 */
using System.Collections.Generic;

// The game's name and the made-up ids it uses with the store, leaderboard, ad and social services.

public enum PurchCoin {
	/// <summary>
	/// The four coin packs in rising size; Scenes gives One to Buy100 and so on up to Four for
	/// Buy1200.
	/// </summary>
	One,
	Two,
	Three,
	Four
}

public static class StringData {
	public const string gameName = "Coin Pusher";
}

/// <summary>
/// Static, so the billing handlers in AdSocial and any other reader share one list across scenes.
/// </summary>
public static class CSGlobal {
	// The purchases billing reports as owned; null until it has answered.
	public static List<GooglePurchase> google_purchases;
}

public static class Inapp_API {
	/// <summary>
	/// Four packs for each of three stores, in the same rising size order as PurchCoin.
	/// </summary>
	public const string inapp_100coins_iphone = "coins100_iphone";
	public const string inapp_350coins_iphone = "coins350_iphone";
	public const string inapp_750coins_iphone = "coins750_iphone";
	public const string inapp_1200coins_iphone = "coins1200_iphone";
	public const string inapp_100coins_google = "coins100_google";
	public const string inapp_350coins_google = "coins350_google";
	public const string inapp_750coins_google = "coins750_google";
	public const string inapp_1200coins_google = "coins1200_google";
	public const string inapp_100coins_amazon = "coins100_amazon";
	public const string inapp_350coins_amazon = "coins350_amazon";
	public const string inapp_750coins_amazon = "coins750_amazon";
	public const string inapp_1200coins_amazon = "coins1200_amazon";
	public const string appid_iphone = "000000000";
}

public static class Leaderboard_API {
	public const string leaderboard_iphone = "leaderboard_iphone";
	public const string leaderboard_android = "leaderboard_android";
	public const string leaderboard_amazon = "leaderboard_amazon";
}

public static class Mopub_API {
	public const string mopub_appid_iphone = "mopub_iphone";
	public const string mopub_appid_android = "mopub_android";
}

public static class Playhaven_API {
	public const string playhaven_appid_android = "content_android";
	public const string playhaven_signature_android = "signature_android";
}

public static class Facebook_API {
	public const string osx_facebook_url = "https://www.facebook.com/coinpusher.example";
}
