namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad lifecycle callbacks raised by the client; FireAdClosing comes before FireAdClosed.
    /// </summary>
    internal interface IAdListener
    {
        // Called when an ad is received from the server.
        void FireAdLoaded();

        // Called when an ad request fails.  The error contains more details.
        void FireAdFailedToLoad(string message);

        // Called before an overlay takes over the screen.
        void FireAdOpened();

        // Called just before an ad closes the overlay.
        void FireAdClosing();

        // Called when an ad closes the overlay.
        void FireAdClosed();

        // Called when the user has left the app.
        void FireAdLeftApplication();
    }
}
