// Stand-in for the app store's billing service: no purchase can be made here, so every item
// answers unpaid unless a test's own call has marked it paid.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class Store
{
	static readonly HashSet<string> paid = new HashSet<string>();

	internal static void MarkPaid(string productId) { paid.Add(productId); }

	public static bool Buy(string productId) { return Answer("buy", productId); }

	public static bool Restore(string productId) { return Answer("restore", productId); }

	static bool Answer(string request, string productId)
	{
		bool isPaid = paid.Contains(productId);
		Console.WriteLine("Store " + request + " " + productId + ": " + (isPaid ? "paid" : "unpaid"));
		return isPaid;
	}
}
