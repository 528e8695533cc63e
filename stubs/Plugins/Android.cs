// Stand-in for the Android native bridges (Google Play game services, Google Play in-app billing, native dialogs): each call
// answers on the next frame through the callbacks handed to it. Game services sign a local player in and keep reported scores
// and achievements in memory; a board's world rank is the place of the player's best score among every score reported to it
// (higher first); their views stay open until the host closes them (SdkStandIn.CloseAd("GameServices")). Billing looks products
// up in the table the host or a test sets (SetProduct; an id not in it is reported invalid) and answers unpaid (the purchase
// fails) unless a test's own call to SetPaid made that product paid. A dialog waits for the host or a test to answer it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AndroidGameServices
{
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	// Host/test: the signed-in player's name.
	public static string PlayerName = "Player";
	public static bool IsSignedIn { get; private set; }
	// Every score reported to each board (a test may add other players' scores), and each achievement's percent.
	public static readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
	public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();

	// Test: signed out, nothing reported.
	public static void Reset()
	{
		IsSignedIn = false;
		best.Clear();
		Scores.Clear();
		Achievements.Clear();
	}

	public static void SignIn() { IsSignedIn = true; }

	public static void SubmitScore(string leaderboardId, long score)
	{
		if (!IsSignedIn) return;
		if (!Scores.ContainsKey(leaderboardId)) Scores[leaderboardId] = new List<long>();
		Scores[leaderboardId].Add(score);
		if (!best.ContainsKey(leaderboardId) || score > best[leaderboardId]) best[leaderboardId] = score;
	}

	public static void SetAchievement(string achievementId, float percent) { if (IsSignedIn) Achievements[achievementId] = percent; }

	public static void ResetAchievements() { Achievements.Clear(); }

	// The rank as text; fails when the player has no score on the board.
	public static void LoadRank(string leaderboardId, Action<string> loaded, Action failed)
	{
		long mine;
		if (!IsSignedIn || !best.TryGetValue(leaderboardId, out mine)) { SdkStandIn.Later(failed); return; }
		string rank = (1 + Scores[leaderboardId].Count(s => s > mine)).ToString();
		SdkStandIn.Later(() => loaded(rank));
	}

	public static void ShowView(string view, Action shown, Action closed)
	{
		SdkStandIn.Later(shown);
		SdkStandIn.Opened("GameServices", view, () => SdkStandIn.Later(closed));
	}
}

// A product's details, as the store answers them.
public class AndroidBillingProduct
{
	public string productId;
	public string price;
	public string currencyCode;
	public string currencySymbol;
	public string formattedPrice;
}

public static class AndroidBilling
{
	static readonly HashSet<string> paid = new HashSet<string>();
	static readonly List<string> owned = new List<string>();
	static readonly Dictionary<string, AndroidBillingProduct> products = new Dictionary<string, AndroidBillingProduct>();

	// Host/test: a product of the store's table, e.g. ("VehicleUaz", "0.99", "USD", "$").
	public static void SetProduct(string productId, string price, string currencyCode, string currencySymbol)
	{
		products[productId] = new AndroidBillingProduct { productId = productId, price = price, currencyCode = currencyCode,
			currencySymbol = currencySymbol, formattedPrice = currencySymbol + price };
	}

	// Test only: purchases of this product answer paid (true) or unpaid (false, the default).
	public static void SetPaid(string productId, bool isPaid) { if (isPaid) paid.Add(productId); else paid.Remove(productId); }

	// Test: nothing paid, nothing owned, no products.
	public static void Reset()
	{
		paid.Clear();
		owned.Clear();
		products.Clear();
	}

	// Connects to the store and looks the products up: answers the details of those in the table.
	public static void Init(string[] productIds, Action<List<AndroidBillingProduct>> done)
	{
		var found = productIds.Where(products.ContainsKey).Select(id => products[id]).ToList();
		foreach (string id in productIds.Where(id => !products.ContainsKey(id))) Debug.Log("AndroidBilling: invalid product id " + id);
		SdkStandIn.Later(() => done(found));
	}

	public static void Purchase(string productId, Action<string> purchased, Action<string> failed)
	{
		if (!paid.Contains(productId)) { SdkStandIn.Later(() => failed(productId)); return; }
		owned.Add(productId);
		SdkStandIn.Later(() => purchased(productId));
	}

	// Answers each product owned, then finished.
	public static void Restore(Action<string> restored, Action finished)
	{
		string[] done = owned.ToArray();
		SdkStandIn.Later(() =>
		{
			foreach (string p in done) restored(p);
			finished();
		});
	}
}

public static class AndroidDialogs
{
	static Action<string[]> answer;

	// Host/test: the open dialog ("alert <title>", "prompt <title>"), null when none is.
	public static string Showing { get; private set; }

	// Host/test answers the open dialog: an alert with the pressed button's label, a prompt with its field texts (fewer: cancelled).
	public static void Answer(params string[] texts)
	{
		Action<string[]> a = answer;
		answer = null;
		Showing = null;
		if (a != null) SdkStandIn.Later(() => a(texts));
	}

	public static void ShowAlert(string title, string message, string[] buttons, Action<string> clicked)
	{
		Open("alert " + title, t => clicked(t[0]));
	}

	public static void ShowPrompt(string title, string message, string[] placeHolders, Action<string[]> finished, Action cancelled)
	{
		Open("prompt " + title, t => { if (t.Length < placeHolders.Length) cancelled(); else finished(t); });
	}

	static void Open(string view, Action<string[]> onAnswer)
	{
		Showing = view;
		answer = onAnswer;
	}
}
