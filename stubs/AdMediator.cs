// Stand-in of the ad service, not the service: it shows no ad, it says which ad was asked for.
public static class AdMediator
{
	public static void showInterstitial() { System.Console.WriteLine("ad: interstitial"); }
	public static void showVideo() { System.Console.WriteLine("ad: video"); }
}
