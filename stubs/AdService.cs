// Stand-in for the ad service on the "adMob" and "uad" objects: it shows no ad, it prints what it
// would show.
using System;
using UnityEngine;

public class AdService : MonoBehaviour
{
	public void ShowInterstitial() { Console.WriteLine(gameObject.name + " shows an interstitial"); }
	public void HideBanner() { Console.WriteLine(gameObject.name + " hides the banner"); }
	public void ShowAd() { Console.WriteLine(gameObject.name + " shows an ad"); }
}
