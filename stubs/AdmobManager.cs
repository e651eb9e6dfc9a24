// Stand-in for the AdMob ads manager: no ad is ever shown; each call says on the console what was asked.
using System;
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager Instance;
    public static Action OnRemoveAdsChanged;

    public static bool IsRemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds") == 1; }
        set
        {
            PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0);
            if (OnRemoveAdsChanged != null) OnRemoveAdsChanged();
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void FullRequest(int id)
    {
        Console.WriteLine("Ads: interstitial " + id + " requested, none loaded");
    }

    public void ShowFull(int id)
    {
        Console.WriteLine("Ads: interstitial " + id + " asked, none shown");
    }

    public void HideBanner()
    {
        Console.WriteLine("Ads: banner hidden");
    }

    public bool GetRewardedUnityAdsReady()
    {
        return false;
    }

    public void ShowRewardedAds()
    {
        Console.WriteLine("Ads: rewarded video asked, no ad to show");
    }
}
