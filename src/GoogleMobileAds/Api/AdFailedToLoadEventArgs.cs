namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event args passed when an ad fails to load
    /// The event is invoked through <see cref="GoogleMobileAds.Api.InterstitialAd"/> or 
    /// <see cref="GoogleMobileAds.Api.BannerView"/>
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// User friendly explanation of the failure
        /// </summary>
        public string Message { get; set; }
    }
}
