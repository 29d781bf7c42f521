/*
 * Keeps one globally reachable ad component alive across scenes and passes banner and interstitial
 * calls through to the BannerAds and InterstitialAds helpers. RequestDisplayInterstitial chains a
 * request and a show with a short delay between them.
 */
using UnityEngine;
using System.Collections;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance = null;

    void OnEnable()
    {
        // Assigned on every enable, so whichever instance was enabled most recently is the one
        // Instance points to.
        Instance = this;
    }

    void Start()
    {
        // Done in Start, so the object only survives scene loads once it has had one frame in its
        // first scene.
        DontDestroyOnLoad(this);
    }

    public void DisplayAMBanner()
    {
        BannerAds.Show();
    }

    public void DisplayCBInterstitial()
    {
        InterstitialAds.Show();
    }

    public void RequestCBInterstitial()
    {
        InterstitialAds.Request();
    }

    /// <summary>
    /// Must be run with StartCoroutine. The half-second wait gives the request time to act before
    /// Show is called.
    /// </summary>
    public IEnumerator RequestDisplayInterstitial()
    {
        RequestCBInterstitial();
        yield return new WaitForSeconds(0.5f);
        DisplayCBInterstitial();
    }
}
