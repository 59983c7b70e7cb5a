// Stand-in for the ad service: shows no ad, logs what it would show; no interstitial once RemoveAds is purchased.
using UnityEngine;

public class adsController : MonoBehaviour {

	public static adsController instance;

	void Awake () {
		instance = this;
	}

	public void showInterstitial () {
		if (PlayerPrefs.GetString ("RemoveAds") != "Purchased")
			Debug.Log ("Ad: interstitial");
	}

	public void showHideBanner (bool show) {
		Debug.Log ("Ad: banner " + (show ? "shown" : "hidden"));
	}
}
