// Stands in for the app store (billing and review prompts): no store is reached; every purchase is answered unpaid.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public static class AppStore
{
	// Only a test may set this: nothing in the game or the host grants a purchase.
	internal static bool AnswerPaid;

	public static void Start()
	{
		Debug.Log("store: ready");
	}

	public static void Purchase(string productId, Action<bool, string> done)
	{
		Debug.Log("store: purchase " + productId + (AnswerPaid ? " paid" : " unpaid"));
		done(AnswerPaid, "purchase of " + productId + (AnswerPaid ? " completed" : " not paid"));
	}

	public static void ShowAlert(string title, string message, string button)
	{
		Debug.Log("alert: " + title + " | " + message + " | " + button);
	}

	public static void ShowReviewPrompt(string title, string message, string url)
	{
		Debug.Log("review: " + title + " | " + message + " | " + url);
	}
}
