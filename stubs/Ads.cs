// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements) and Google Mobile Ads
// (GoogleMobileAds.Api). No ad is fetched or shown; each call is written to the log. A video
// reports showResult (Finished unless a test sets another); a shown interstitial closes at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult showResult = ShowResult.Finished;
        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode) { Debug.Log("Unity Ads initialised: " + gameId); }

        /// <summary>
        /// Calls resultCallback at once, inside Show, with showResult; the real SDK reports the
        /// result only after the video has played.
        /// </summary>
        public static void Show(string placementId, ShowOptions options = null)
        {
            Debug.Log("Unity Ads video shown: " + placementId + ", " + showResult);
            if (options != null && options.resultCallback != null) options.resultCallback(showResult);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        readonly string adUnitId;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { UnityEngine.Debug.Log("Banner loaded: " + adUnitId); }
        public void Show() { UnityEngine.Debug.Log("Banner shown: " + adUnitId); }
        public void Hide() { UnityEngine.Debug.Log("Banner hidden: " + adUnitId); }
        public void Destroy() { UnityEngine.Debug.Log("Banner destroyed: " + adUnitId); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            UnityEngine.Debug.Log("Interstitial loaded: " + adUnitId);
        }

        /// <summary>
        /// Raises OnAdClosed inside Show, as if the user closed the ad at once; a real interstitial
        /// closes only when dismissed, and its LoadAd can fail.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Debug.Log("Interstitial shown: " + adUnitId);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { UnityEngine.Debug.Log("Interstitial destroyed: " + adUnitId); }
    }
}
