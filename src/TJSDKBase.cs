using System;
using UnityEngine;
using BelviNia.Data;
using BelviNia.TJAndroid.Ads;

/// <summary>
/// 广告SDK入口，挂在 "TJSDK" 物体上：广告开关 AdLocation 和广告后端 ApplovinAds
/// </summary>
public class TJSDKBase : MonoBehaviour
{
    public static TJSDKBase Instance;

    private AdLocation adLocation;
    private AdsBase ads;

    void Awake()
    {
        Instance = this;
        adLocation = new AdLocation();
        adLocation.Init(SDKData.TjAppKey);
        ads = new ApplovinAds();
        ads.Init(SDKData.AppLovinSdkKey, gameObject.name);
    }

    //广告开关回调
    public void OnADLocCallBack(string result)
    {
        adLocation.OnADLocCallBack(result);
    }

    //广告回调
    public void OnADCallBack(string ev)
    {
        ads.OnADCallBack(ev);
    }

    /// <summary>
    /// Shows nothing while the remote switch is off.
    /// </summary>
    public void ShowBanner(Action<bool> ac)
    {
        if (adLocation.GetAdLocState() != AdLocation.AdLocState.Close)
        {
            ads.ShowBanner(ac);
        }
    }

    public void CloseBanner()
    {
        ads.CloseBanner();
    }

    /// <summary>
    /// Shows nothing while the remote switch is off.
    /// </summary>
    public void ShowInsert(Action<bool> ac)
    {
        if (adLocation.GetAdLocState() != AdLocation.AdLocState.Close)
        {
            ads.ShowInsertVideo(ac);
        }
    }

    public void ShowIncent(Action<bool> ac)
    {
        ads.ShowIncent(ac);
    }

    public void toastText(string text)
    {
        MonoSingleMode<MessageTip>.mInstance.ToastText(text);
    }
}
