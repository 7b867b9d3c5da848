// Stand-in for the ad service that src/ calls: each call writes one line naming itself and shows
// no ad.
using System;

public class AdManager
{
    public static readonly AdManager instence = new AdManager();

    public void InitialAds() => Console.WriteLine("ad InitialAds");
    public void ShowUnityAd() => Console.WriteLine("ad ShowUnityAd");
    public void ShowChartBoost() => Console.WriteLine("ad ShowChartBoost");
    public void ShowInterstitial() => Console.WriteLine("ad ShowInterstitial");
}
