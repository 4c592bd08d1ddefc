// Stand-in for the ad plug-in: its client interfaces and Android clients, which show no ads.
namespace GoogleMobileAds.Common
{
    public interface IAdListener { }
    public interface IGoogleMobileAdsBannerClient { }
    public interface IGoogleMobileAdsInterstitialClient { }
}

namespace GoogleMobileAds.Android
{
    using GoogleMobileAds.Common;

    public class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        public readonly IAdListener Listener;
        public AndroidBannerClient(IAdListener listener) { Listener = listener; }
    }

    public class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        public readonly IAdListener Listener;
        public AndroidInterstitialClient(IAdListener listener) { Listener = listener; }
    }
}
