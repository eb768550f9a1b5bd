// Stand-in for the ZenvirixCMS ad service: each call prints "ad CALL N" and shows nothing.
using System;

public class ZenvirixCMS {
	public static bool startInterstitialShow = false;
	public static readonly ZenvirixCMS Instance = new ZenvirixCMS();

	public void ShowStartInterstitial (int n) { Console.WriteLine("ad ShowStartInterstitial " + n); }
	public void ShowBanner (int n) { Console.WriteLine("ad ShowBanner " + n); }
	public void ShowInterstitial (int n) { Console.WriteLine("ad ShowInterstitial " + n); }
}
