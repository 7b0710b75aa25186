/*
 * Shows Google Mobile Ads banners and interstitials, chosen by the active scene. The "AnaMenu"
 * scene requests a banner and counts one interstitial chance, and any other scene hides and
 * destroys the banner. The ad objects are static, so a banner created in the menu is still
 * reachable from the manager in the next scene.
 */
using GoogleMobileAds.Api;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager instance;

    private static InterstitialAd inter_reklamObjesi;
    private static BannerView bannerView;

    private string inter_id_ios = "YOUR_INTERSTITIAL_AD_UNIT_ID_IOS";
    private string inter_id_android = "YOUR_INTERSTITIAL_AD_UNIT_ID_ANDROID";

    private string banner_id_ios = "YOUR_BANNER_AD_UNIT_ID_IOS";
    private string banner_id_android = "YOUR_BANNER_AD_UNIT_ID_ANDROID";

    public static string PREF_REKLAM = "PREF_REKLAM";

    void Awake()
    {
        // GetComponent returns this same component, and each Awake overwrites the shared
        // reference.
        instance = GetComponent<AdmobManager>();
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "AnaMenu")
        {
            RequestBanner();
            IntersitialGoster();
        }
        else
        {
            CloseBanner();
        }
    }

    public void IntersitialGoster()
    {
        // The counter lives in PlayerPrefs, starts at 1 and is raised after the check, so only
        // calls that read 6, 12, 18… show an ad, persisting across sessions.
        if(PlayerPrefs.GetInt(PREF_REKLAM, 1) % 6 == 0)
        {
            showIntersitial();
        }

        PlayerPrefs.SetInt(PREF_REKLAM, PlayerPrefs.GetInt(PREF_REKLAM, 1) + 1);
    }

    void showIntersitial()
    {
        // Any earlier interstitial is destroyed before a new one is built.
        if (inter_reklamObjesi != null) inter_reklamObjesi.Destroy();
        inter_reklamObjesi = new InterstitialAd(inter_id_android);
        AdRequest request = new AdRequest.Builder().Build();
        inter_reklamObjesi.LoadAd(request);

        StartCoroutine(ReklamiGoster());
    }

    IEnumerator ReklamiGoster()
    {
        // Polls once per frame until the ad reports it has loaded, then shows it.
        while (inter_reklamObjesi.IsLoaded() == false)
            yield return null;

        inter_reklamObjesi.Show();
    }

    void RequestBanner()
    {
        bannerView = new BannerView(banner_id_android, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }


    public void CloseBanner()
    {
        bannerView.Hide();
        bannerView.Destroy();
    }
}
