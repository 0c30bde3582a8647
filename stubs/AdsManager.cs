// Ad service stand-in: shows no ad, only prints what it was asked.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;

	void Awake ()
	{
		instance = this;
	}

	public void hideBanner ()
	{
		Console.WriteLine ("ads: hide banner");
	}

	public void showBanner ()
	{
		Console.WriteLine ("ads: show banner");
	}

	public void loadInterstitial (int index)
	{
		Console.WriteLine ("ads: load interstitial " + index);
	}

	public void showInterstitial (int index)
	{
		Console.WriteLine ("ads: show interstitial " + index);
	}
}
