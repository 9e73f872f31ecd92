// Stand-in for the app store's billing service: it answers unpaid. Nothing is owned and a purchase
// fails, unless a test's own call to Grant marks a product paid; the program never calls Grant.
using System;

public static class AppStore
{
	private static string[] s_Paid = new string[0];

	/// <summary>
	/// For tests: marks exactly these products paid (none clears them).
	/// </summary>
	public static void Grant(params string[] productIds)
	{
		s_Paid = productIds;
	}

	public static string[] GetPurchases()
	{
		return (string[])s_Paid.Clone();
	}

	public static void Purchase(string productId, Action<bool> done)
	{
		done(Array.IndexOf(s_Paid, productId) >= 0);
	}

	public static void Restore(Action done)
	{
		done();
	}
}
