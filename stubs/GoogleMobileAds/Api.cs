// Stand-in for the mobile ads SDK: no ad service is reached. An ad loads at once, and each Show and
// Hide prints one line saying what would be on screen.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public enum Gender { Male }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// Each builder method ignores its argument and returns the same builder. The real SDK
            /// builder keeps these settings for the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class Ad
    {
        protected readonly string adUnitId;
        bool loaded;

        protected Ad(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        /// <summary>
        /// This stub never raises AdFailedToLoad, AdClosing or AdLeftApplication. The real SDK
        /// raises them on failed loads and on user actions.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        protected void Opened() => AdOpened?.Invoke(this, EventArgs.Empty);
        protected void Closed() => AdClosed?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
        public void Show() => Console.WriteLine("Banner ad shown at the bottom: " + adUnitId);
        public void Hide() => Console.WriteLine("Banner ad hidden: " + adUnitId);
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        // Shown full screen, then closed as if by the user.
        public void Show()
        {
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            Opened();
            Closed();
        }
    }
}
