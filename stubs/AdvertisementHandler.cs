// Stand-in for the ad service: it shows no ads and prints one line per call.
using System;

public static class AdvertisementHandler
{
	public static void EnableAds() { Console.WriteLine("ads enabled"); }
	public static void DisableAds() { Console.WriteLine("ads disabled"); }
	public static void ShowAds() { Console.WriteLine("ads shown"); }
	public static void HideAds() { Console.WriteLine("ads hidden"); }
}
