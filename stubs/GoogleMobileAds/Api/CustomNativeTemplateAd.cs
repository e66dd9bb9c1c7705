// Stand-in for Google Mobile Ads' CustomNativeTemplateAd: only named as the type of
// CustomNativeEventArgs.nativeAd; no ads are served here.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
