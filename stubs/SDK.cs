// Stand-in for the ads, billing and rate-us SDK: ads only log; billing answers unpaid unless a test sets payForTests.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static SDKManager instance;
    public bool isAdmobInterstitialOpen = true, isAdmobBannerOpen = true, payForTests;

    static SDKManager()
    {
        // The test host's reset drops the instance, so the next Instance() call makes a new one
        // with every flag back at its default.
        Host.OnReset += () => instance = null;
    }

    public static SDKManager Instance() => instance ?? (instance = new SDKManager());

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (isAdmobInterstitialOpen)
            Debug.Log("SDKManager: show " + type);
    }

    public void BillItem(SDKComponent item, string key)
    {
        Debug.Log("SDKManager: purchase of " + key + (payForTests ? " paid" : " was not paid"));
        if (payForTests)
            item.BuySucceeded();
    }

    public void CloseAdMobeInterstitialAllTheTime() => isAdmobInterstitialOpen = false;

    public void CloseAdMobeBannerAllTheTime() => isAdmobBannerOpen = false;
}

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;
    public List<string> completedLevels = new List<string>();

    static RatemeLevelHandler()
    {
        Host.OnReset += () => instance = null;
    }

    public static RatemeLevelHandler GetInstance() => instance ?? (instance = new RatemeLevelHandler());

    public void CompleteLevel(string levelKey, Action callback)
    {
        completedLevels.Add(levelKey);
        callback?.Invoke();
    }
}
