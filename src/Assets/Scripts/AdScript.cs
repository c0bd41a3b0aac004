/*
 * Shows a bottom banner and loads and shows rewarded videos through the Google Mobile Ads SDK.
 * Each banner call initializes the SDK with the app id before requesting an ad.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdScript : MonoBehaviour
{
    BannerView bannerView;
    RewardBasedVideoAd rewardedAd;
    /// <summary>
    /// While true, the next MostrarVidio call initializes the SDK and requests a new video. It
    /// stays false until a loaded video is shown.
    /// </summary>
    public bool uCop = true;
    private void cargarInformacio(string appId)
    {
        MobileAds.Initialize(appId);
    }
    public void MostrarBanner(string appId, string adUnitId)
    {
        cargarInformacio(appId);
        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
    public void EliminarBaner()
    {
        bannerView.Destroy();
    }
    private void cargarReward(string appId, string adUnitId)
    {
        this.rewardedAd = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardedAd.LoadAd(request, adUnitId);
    }
    /// <summary>
    /// Returns true only when the video was loaded and has been shown; otherwise it returns false.
    /// </summary>
    public bool MostrarVidio(string appId, string adUnitId)
    {
        if (uCop)
        {
            cargarInformacio(appId);
            cargarReward(appId, adUnitId);
            uCop = false;
        }
        if (this.rewardedAd.IsLoaded())
        {
            this.rewardedAd.Show();
            uCop = true;
            return true;
        }
        return false;
    }
}
