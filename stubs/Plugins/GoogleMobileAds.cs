// Stand-in for Google's AdMob plug-in (GoogleMobileAds.Api): calls are logged (PluginLog); an
// interstitial loads when asked and, when shown, opens and closes at once.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            PluginLog.Add("AdMob", "InterstitialAd " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            PluginLog.Add("AdMob", "LoadAd " + adUnitId);
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        // An interstitial shows once; it must be loaded again before the next show.
        public void Show()
        {
            PluginLog.Add("AdMob", "Show " + adUnitId);
            if (!loaded)
                return;
            loaded = false;
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            PluginLog.Add("AdMob", "Destroy " + adUnitId);
            loaded = false;
        }
    }
}
