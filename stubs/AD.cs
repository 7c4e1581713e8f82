// Stand-in for AD, the interstitial ad wrapper, an ad service that can't be had here.
using UnityEngine;

public class AD : MonoBehaviour
{
    bool loaded;

    public void RequestInterstitial() { loaded = true; }

    public void ShowInterstitial()
    {
        if (loaded) Debug.Log("Ad: shows the interstitial");
        loaded = false;
    }
}
