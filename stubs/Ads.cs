// Stand-in for the two ad services AdManager calls: the banner network and the interstitial network.
// No ads are fetched or shown; each call prints what it would show.
using System;

/// <summary>
/// The banner network.
/// </summary>
public static class BannerAds
{
	public static void Show() { Console.WriteLine("Ad: banner shown"); }
}

/// <summary>
/// The interstitial network: Show shows an interstitial only after Request has fetched one.
/// </summary>
public static class InterstitialAds
{
	static bool ready;

	public static void Request()
	{
		ready = true;
		Console.WriteLine("Ad: interstitial requested");
	}

	public static void Show()
	{
		Console.WriteLine(ready ? "Ad: interstitial shown" : "Ad: no interstitial to show");
		ready = false;
	}
}
