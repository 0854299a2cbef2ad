// Stand-in for the AdMob ads plug-in, which can't be had here: no network and no ads; each call
// keeps what it was given and prints one line starting "ads:" with the unit ID.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : new() {
	public static T instance = new T();
}

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner {
	public string unitID;
	public TextAnchor anchor;
	public GADBannerSize size;
	public bool shown;

	public void Show () {
		shown = true;
		Console.WriteLine("ads: banner " + unitID + " shown at " + anchor + ", " + size);
	}
}

public class AndroidAdMobController {
	public string bannersUnitID;
	public string interstisialsUnitID;
	public GoogleMobileAdBanner banner;
	public int interstitialsStarted;

	public void Init (string unitID) {
		bannersUnitID = unitID;
		Console.WriteLine("ads: init, banner unit " + unitID);
	}

	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size) {
		banner = new GoogleMobileAdBanner();
		banner.unitID = bannersUnitID;
		banner.anchor = anchor;
		banner.size = size;
		Console.WriteLine("ads: banner " + bannersUnitID + " created");
		return banner;
	}

	public void SetInterstisialsUnitID (string unitID) {
		interstisialsUnitID = unitID;
		Console.WriteLine("ads: interstitial unit " + unitID);
	}

	public void StartInterstitialAd () {
		interstitialsStarted++;
		Console.WriteLine("ads: interstitial " + interstisialsUnitID + " started");
	}
}
