/*
 * Kinds of native ad; CustomTemplate is the only member, so it is also the default.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
