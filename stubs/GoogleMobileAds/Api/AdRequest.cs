// Stand-in for the ad service's request: it carries nothing.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An empty ad request.
    /// </summary>
    public class AdRequest
    {
        /// <summary>
        /// Builds an empty request.
        /// </summary>
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
