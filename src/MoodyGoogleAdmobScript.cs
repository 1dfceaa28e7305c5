/*
 * Creates one banner and two interstitials and keeps them in static fields, so MainMenu and later
 * instances of this script reuse the same ads. Awake builds them only while bannerView is null.
 * RequestBanner must run before RequestInterstitial, which reads both interstitial fields.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class MoodyGoogleAdmobScript : MonoBehaviour {
	public static string test_id = "YOUR_TEST_DEVICE_ID";
	public string Banner_Id;
	public string Interstitial1_Id;
	public string Interstitial2_Id;
	public static BannerView bannerView;
	public static InterstitialAd interstitial1;
	public static InterstitialAd interstitial2;

	void  Awake () { // admob start methods

		if (bannerView == null) {
			print ("banner null");
			RequestBanner ();
			RequestInterstitial ();
			bannerView.Show ();
		}


	}

	private void RequestBanner()
	{
		bannerView = new BannerView(Banner_Id, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(createAdRequest());
		interstitial1 = new InterstitialAd(Interstitial1_Id);
		interstitial2 = new InterstitialAd(Interstitial2_Id);
		print ("request banner");
	}

	/// <summary>
	/// Public and static so other code can ask for a reload; an interstitial that is already loaded
	/// is not requested again.
	/// </summary>
	public static void RequestInterstitial()
	{
		if (!interstitial1.IsLoaded()) {
			interstitial1.LoadAd(createAdRequest());
		}
		if (!interstitial2.IsLoaded()) {
			interstitial2.LoadAd(createAdRequest());
		}
	}
	private static AdRequest createAdRequest() {
		// Every request adds "SIMULATOR" and test_id as test devices.
		return new AdRequest.Builder ().AddTestDevice ("SIMULATOR").AddTestDevice(test_id).Build();
	}
}
