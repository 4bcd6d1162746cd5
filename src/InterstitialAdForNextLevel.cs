using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads an interstitial when a gameplay scene starts, shown at level complete and game over.
/// </summary>
public class InterstitialAdForNextLevel : MonoBehaviour {

	public static InterstitialAdForNextLevel instance;

	[SerializeField]
	string adUnitId;

	InterstitialAd interstitial;

	void Awake() {
		instance = this;
	}

	void Start () {
		RequestInterstitial ();
	}

	void RequestInterstitial() {
		interstitial = new InterstitialAd (adUnitId);
		interstitial.LoadAd (new AdRequest ());
	}

	/// <summary>
	/// Shows the ad only once it has loaded, then loads the next one; the number is not used.
	/// </summary>
	public void ShowInterstitial(int number) {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		}
	}
}
