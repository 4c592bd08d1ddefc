/*
 * Static factory that builds the banner and interstitial ad clients and passes the given listener
 * to each. Both methods construct the Android implementations, and no platform check is made.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds {
internal class GoogleMobileAdsClientFactory
	{
		// Creates the banner client
		internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener) {
			return new GoogleMobileAds.Android.AndroidBannerClient(listener);
		}

		// Creates the interstitial client
		internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient (IAdListener listener) {
			return new GoogleMobileAds.Android.AndroidInterstitialClient (listener);
		}
	}
}
