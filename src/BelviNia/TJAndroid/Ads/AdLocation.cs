/*
 * Reads ad switch and rate settings that a Java-side object pushes back as strings. Init creates
 * that object once and registers OnADLocCallBack as its callback target. Each callback string then
 * sets the open or closed state, the cross-promotion value or the per-type rates, or hands its
 * payload on to another component. A result starting with "extra:" is parsed twice: once into the
 * static rates that every instance shares, and once into this instance's dictionary. GetAdLocState
 * reports the last switch state, which stays UnInit until an "on", "off" or "error" result
 * arrives.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using BelviNia.Tools;

using UnityEngine;
using BelviNia.TJAndroid.Tools;
using BelviNia.LANLANIA;

namespace BelviNia.TJAndroid.Ads
{
    public class AdLocation : TJLogger
    {
        public enum AdLocState
        {
            UnUse,
            UnInit,
            Open,
            Close
        }
        /// <summary>
        /// Static, so every instance and caller sees the last rate parsed; -1 stands for not
        /// received or not parsable.
        /// </summary>
        public static float BannerRate = -1;
        public static float InsertRate = -1;
        public static float SplashRate = -1;
        public enum AdType
        {
            banner,
            inters,
            splash,
            aliRed
        }

        private AndroidJavaObject jo;

        private float miniAdsValue = -1f;
        private Dictionary<AdType, object> extraDic = new Dictionary<AdType, object>();

        private AdLocState adLocState = AdLocState.UnInit;//默认状态

        public AdLocation()
        {
        }

        /// <summary>
        /// 初始化广告位置
        /// </summary>
        /// <param name="key"></param>
        public void Init(string key)
        {
            // Only the first call creates the Java object and runs init; a later call, even with
            // another key, does nothing.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.location.Main");
                // The callback target is set before init runs, so it is already in place when init
                // starts.
                jo.CallStatic("setCallBack", "TJSDK", "OnADLocCallBack");//游戏obj名 和 游戏函数名
                jo.CallStatic("init",key);
            }

        }

        // 回调 广告类型
        public void OnADLocCallBack(string result)
        {
            TJLog("广告开关回调值：" + result);

          

            // Any result containing the text extra enters this parse, not only one starting with
            // it, and the same string still reaches the switch below.
            if (result.Contains("extra"))
            {
                Debug.Log("extra 开始解析");
                // Strips the text before the first colon together with the colon, e.g.
                // "extra:[{\"adType\":\"banner\",\"adRate\":0.5}]" becomes the bare JSON array;
                // Replace removes every occurrence of that prefix, not just the first.
                var extraJson = result.Replace(result.Split(':')[0] + ":", string.Empty);
                Debug.Log("extra的值：" + extraJson);
                try
                {
                    var jsonObject = LitJson.JsonMapper.ToObject(extraJson);
                    foreach (LitJson.JsonData pair in jsonObject)
                    {
                        // Each element must have exactly two members, read by position: the first
                        // is the ad type name and the second its rate, so
                        // {"adType":"banner","adRate":0.5} sets BannerRate to 0.5.
                        if (pair.Count == 2)
                        {
                            if (pair[0].ToString() == "banner")
                            {
                                try
                                {
                                    // Parsed with the invariant culture, so "0.5" reads the same
                                    // whatever the device's locale.
                                    AdLocation.BannerRate = float.Parse(pair[1].ToString(), CultureInfo.InvariantCulture);
                                    Debug.Log("banner"+ AdLocation.BannerRate);
                                }
                                catch 
                                {
                                    // A rate that does not parse resets to -1 rather than keeping
                                    // an earlier value.
                                    AdLocation.BannerRate = -1;
                                }
                                
                            }
                            if (pair[0].ToString() == "inters")
                            {
                                try
                                {
                                    AdLocation.InsertRate = float.Parse(pair[1].ToString(), CultureInfo.InvariantCulture);
                                    Debug.Log("Insert" + AdLocation.InsertRate);
                                }
                                catch
                                {
                                    AdLocation.InsertRate = -1;
                                }
                            }

                            if (pair[0].ToString() == "splash")
                            {
                                try
                                {
                                    AdLocation.SplashRate = float.Parse(pair[1].ToString(), CultureInfo.InvariantCulture);
                                    Debug.Log("Splash" + AdLocation.SplashRate);
                                }
                                catch
                                {
                                    AdLocation.SplashRate = -1;
                                }
                            }
                        }
                        else
                        {
                            Debug.Log("extra 格式错误");
                        }
                    }
                }
                catch
                {
                    Debug.Log("extra解析错误");
                }
                
            }

            // 如果传回来的 是开
            switch(result)
            {
                case "on":
                    adLocState = AdLocState.Open;
                    break;
                case "off":
                    adLocState = AdLocState.Close;
                    break;
                case "error":
                    adLocState = AdLocState.Close;
                    break;
                default:
                    // The part before the first colon selects the payload kind.
                    var array = result.Split(':');
                    if (array[0].Equals("value"))
                    {
                        TJLog("===== 互推比例 =====\n" + result);
                        // e.g. "value:0.3" leaves "0.3", which sets miniAdsValue to 0.3.
                        result = result.Replace("value:", string.Empty);
                        // A malformed value reads as -1, not received or not parsable.
                        try
                        {
                            miniAdsValue = float.Parse(result, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            miniAdsValue = -1;
                        }
                    }

                    else if (array[0].Equals("extra"))
                    {
                        TJLog("===== 额外配置 =====\n" + result);
                        // Cleared first, so the dictionary holds only the entries of the latest
                        // extra payload.
                        extraDic.Clear();
                        result = result.Replace("extra:", string.Empty);
                        try
                        {
                            // Deserialize must give a list of objects. A null list or a non-object
                            // item throws into the outer catch, which ends the walk and keeps the
                            // entries added so far.
                            var list = TJMiniJSON.Json.Deserialize(result) as List<object>;
                            for (var i = 0; i < list.Count; i++)
                            {
                                var dic = list[i] as Dictionary<string, object>;
                                if (dic.ContainsKey("adType") && dic.ContainsKey("adRate"))
                                {
                                    try
                                    {
                                        // The adType text must match an AdType member name
                                        // exactly, case included. An unknown name or a repeated
                                        // type throws, so that entry is skipped and the first
                                        // entry of a type is kept.
                                        extraDic.Add((AdType)System.Enum.Parse(typeof(AdType), dic["adType"].ToString()), dic["adRate"]);
                                    }
                                    catch (System.Exception e)
                                    {

                                    }

                                }
                            }
                            // The aliRed entry's rate value, as text, goes to CopyString.
                            if (extraDic.ContainsKey(AdType.aliRed))
                            {
                                TJTools.Instance.CopyString(extraDic[AdType.aliRed].ToString());
                            }
                        }
                        catch (System.Exception e)
                        {

                        }

                    }
                    else if (array[0].Equals("wxmini"))
                    {
                        TJLog("===== 微信配置 =====\n" + result);
                        result = result.Replace("wxmini:", string.Empty);
                        if (string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                        WXMiniController.Instance.InitPromo(result);
                    }
                    break;
            }
            TJLog("广告开关回调：" + adLocState.ToString());
        }

        /// <summary>
        /// 获取加载广告位置的状态
        /// </summary>
        /// <returns></returns>
        public AdLocState GetAdLocState()
        {
            return adLocState;
        }
    }
}
