namespace GoogleMobileAds.Api
{
    // Gender for ad request.
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
