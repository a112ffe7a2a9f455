/*
 * Declares one native ad type, CustomTemplate, and a three-valued Gender.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
