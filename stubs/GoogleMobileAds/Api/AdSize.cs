// Stand-in for the ad service's banner size: a bare type, since the banner client names it.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A banner size; no banner is served.
    /// </summary>
    public class AdSize
    {
    }
}
