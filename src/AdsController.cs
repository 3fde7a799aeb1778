/*
 * Runs the game's ads: Google interstitials and a bottom banner, which are skipped once the
 * remove-ads PlayerPrefs key exists, plus Unity videos and rewarded videos, which do not check
 * that key. One persistent instance is kept across scenes. UI buttons call the collect methods,
 * which pick an ad and hand the payout to MoveScript. Nothing is requested until SlowStart's delay
 * ends. After that, each Google ad object is destroyed and requested again whenever it closes or
 * fails to load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;

public class AdsController : MonoBehaviour 
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves, so other scripts reach
    /// the ads through this field.
    /// </summary>
    public static AdsController instance;
    public GameObject CollectEarningBar;
    public GameObject CollectMoneyBar;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    public string bannerId = "ca-app-pub-3940256099942544/6300978111";
    public string intestitiId = "ca-app-pub-3940256099942544/1033173712";

    //UNITY ADS ID
    public string UnityGameId = "UNITY ADS ID HERE";

    /// <summary>
    /// Only the presence of this string as a PlayerPrefs key is checked; the stored value is never
    /// read here.
    /// </summary>
    [HideInInspector]
    public string hasPurchasedRemoveAds = "YesPurchased";

    public int b4Interstiti = 1; //collect taps before an ad is shown

    /// <summary>
    /// Starts at 2, so before SlowStart resets it to 0 the first collect tap already passes the ad
    /// check.
    /// </summary>
    [HideInInspector]
    public int interstitiCounter = 2;

    void Awake()
	{
        MakeSingleton();
        StartCoroutine(SlowStart());
    }

    void MakeSingleton()
	{
		if (instance != null)
			Destroy(gameObject);
		else
		{
			instance = this;
            DontDestroyOnLoad(gameObject);
		}
    }

	#region Collect button
    public void CollectButtonClicked()
	{
        if (!PlayerPrefs.HasKey(hasPurchasedRemoveAds))
        {
            // With b4Interstiti at 1 and the counter at 0, taps raise it to 1 and then 2, and the
            // third tap starts an ad and resets it, giving one ad per three taps.
            if (interstitiCounter > b4Interstiti)
            {
                // The int overload excludes 3, so rand is 1 or 2 with even odds: 2 picks the
                // Google interstitial and 1 picks the Unity video placement.
                int rand = UnityEngine.Random.Range(1, 3);
                if (rand > 1)
                {
                    ShowInterstitial();
                }
                else
                {
                    Advertisement.Show("video");
                }
                interstitiCounter = 0;
            }
            else
            {
                interstitiCounter++;
            }
            // Money is collected on every tap, with or without an ad.
            MoveScript.instance.CollectMoney();
        }
		else
		{
            MoveScript.instance.CollectMoney();
        }
    }

    //add coins button
    public void CollectX2ButtonClicked()
    {
        // The payout is made in HandleShowResult once the video reports its result, not here.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    public void CollectX2EarningClicked()
    {
        ShowOptions _options = new ShowOptions { resultCallback = HandleEarningsResult };

        Advertisement.Show("rewardedVideo", _options);
    }

    #endregion

    #region INTERSTITIAL GOOGLE ADS

    public void RequestInterstitial()
    {

        // Each request builds a new object, and the handlers are attached before loading so that a
        // load failure is caught.
        interstitial = new InterstitialAd(intestitiId);
        RegisterToInterstitialHandlers();

        AdRequest _request = new AdRequest.Builder().Build();
        interstitial.LoadAd(_request);

    }

    private void RegisterToInterstitialHandlers()
    {
        this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        this.interstitial.OnAdClosed += HandleOnAdClosed;

    }
    private void UnRegisterToInterstitialHandlers()
    {
        this.interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        this.interstitial.OnAdClosed -= HandleOnAdClosed;
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A fresh InterstitialAd is created on each request, so the handlers come off the old
        // object first to avoid stacking callbacks, and the old object is destroyed.
        UnRegisterToInterstitialHandlers();
        this.interstitial.Destroy();
        RequestInterstitial();
    }

    /// <summary>
    /// Closing runs the same destroy-and-reload cycle as a failure, so the next interstitial loads
    /// while play continues.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        UnRegisterToInterstitialHandlers();
        this.interstitial.Destroy();
        RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        // This stays null until SlowStart's first request, so a call before then shows nothing.
        if (interstitial != null)
        {
            interstitial.Show();
        }
    }
    #endregion

    #region BANNER GOOGLE ADS

    public void RequestBanner()
    {
        // The banner is recreated through this method after every close or failure, so once
        // remove-ads is bought no new banner is requested.
        if (!PlayerPrefs.HasKey(hasPurchasedRemoveAds))
        {
            bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
            RegisterToBannerHandlers();
            AdRequest _request = new AdRequest.Builder().Build();
            bannerView.LoadAd(_request);
        }
    }

    private void RegisterToBannerHandlers()
    {
        this.bannerView.OnAdFailedToLoad += HandleOnBannerAdFailedToLoad;
        this.bannerView.OnAdClosed += HandleOnBannerAdClosed;

    }
    private void UnRegisterToBannerHandlers()
    {
        this.bannerView.OnAdFailedToLoad -= HandleOnBannerAdFailedToLoad;
        this.bannerView.OnAdClosed -= HandleOnBannerAdClosed;
    }

    public void HandleOnBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        UnRegisterToBannerHandlers();
        this.bannerView.Destroy();
        RequestBanner(); 
    }

    public void HandleOnBannerAdClosed(object sender, EventArgs args)
    {
        UnRegisterToBannerHandlers();
        this.bannerView.Destroy();
        RequestBanner();
    }

    public void ShowBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }

    }
    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    #endregion

    #region UNITY REWARDED VIDEO ADS
    //doubles the collected money when the UNITY ADS video is completed (attached DOUBBLE MONEY button)
    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            MoveScript.instance.CollectMoneyX2();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            // A skipped or failed double-money video falls back to the normal collect path, which
            // counts the tap and may start another ad.
            CollectButtonClicked();
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            CollectButtonClicked();
        }

    }
    void HandleEarningsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed - Offer a reward to the player");
                MoveScript.instance.CollectEarningsX2();

                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
                // Unlike HandleShowResult, this fallback pays out directly through MoveScript and
                // leaves the interstitial counter untouched.
                MoveScript.instance.CollectEarnings();

                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show");
                MoveScript.instance.CollectEarnings();
                break;
        }
    }
    #endregion


    //WAITS BEFORE INITIALIZING UNITY ADS AND LOADING GOOGLE ADS
    IEnumerator SlowStart()

    {
        // Uses real time, so a paused timeScale does not delay the 20 seconds. Until this
        // finishes, no ads are loaded.
        yield return new WaitForSecondsRealtime(20);

        // Resetting here, after the delay, restarts the three-tap count once ads can load.
        interstitiCounter = 0;

        // Only the Unity Ads initialization depends on this check; the Google requests below run
        // either way. The false argument turns off test mode.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(UnityGameId, false);
        }

     
        RequestInterstitial();
        RequestBanner();
    }
}
