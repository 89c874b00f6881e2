/*
 * Defines the ad provider contract and one AppLovin-backed implementation of it. AdsBase gives
 * every operation a virtual default that logs an error and does nothing or returns false, so a
 * subclass overrides only what its provider supports. Its callback fields and banner settings hold
 * the state that a subclass works with. ApplovinAds starts the SDK, preloads a rewarded and an
 * interstitial ad, and reacts to the event strings fed into OnADCallBack. In that handler a failed
 * load or a hidden ad starts a new load, and a hidden rewarded video reports through the stored
 * callback whether its reward was approved.
 */
using System;
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.TJAndroid.Ads
{
    public class AdsBase : TJLogger
    {
        public class AdsTypes
        {
            public const string splash = "Splash";
            public const string banner = "Banner";
            public const string insert = "Insert";
            public const string incentInsert = "IncentInsert";
            public const string incent = "Incent";
            public const string video = "Video";
            public const string native = "Native";
            public const string awake = "Awake";
            public const string lockAd = "Lock";
            public const string exit = "Exit";
        }

        public class AdsStates
        {
            public const string recive = "onADReceive";
            public const string noAD = "onNoAD";
            public const string open = "onADOpened";
            public const string exposure = "onADExposure";
            public const string complete = "onADComplete";
            public const string incomplete = "onADIncomplete";
            public const string clicked = "onADClicked";
            public const string closed = "onADClosed";
            public const string error = "onADError";
        }

        public enum BannerPos
        {
            down,
            up
        }

        public enum BannerWidth
        {
            wrap,
            fill
        }

        /// <summary>
        /// ApplovinAds stores the rewarded caller's callback in incentCallBack and calls it with
        /// true or false once the video is hidden.
        /// </summary>
        protected Action<bool> splashCallBack;
        protected Action<bool> bannerCallBack;
        protected Action<bool> insertCallBack;
        protected Action<bool> incentInsertCallBack;
        protected Action<bool> incentCallBack;
        protected Action<bool> videoCallBack;
        protected Action<bool> nativeCallBack;

        protected AndroidJavaObject jo;
        protected string[] mKey;
        /// <summary>
        /// Stays false unless a subclass sets it; IsSplashReady in this class returns it.
        /// </summary>
        protected bool hasInit = false;
        protected bool hasSplash = false;
        protected BannerPos bannerPos;
        protected BannerWidth bannerWidth;

        public AdsBase()
        {
        }

        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

        public virtual void InitSuccess()
        {
            TJLogError("请重载 InitSuccess 方法");
        }

        public virtual void InitFail()
        {
            TJLogError("请重载 InitFail 方法");
        }

        public virtual void ShowSplash(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowSplash 方法");
        }

        public virtual void ShowBanner(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowBanner 方法");
        }

        /// <summary>
        /// Only stores the position and keeps the previous width; with no width ever set, that
        /// width is wrap, the first enum member and so the field's default.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos)
        {
            bannerPos = pos;
        }

        public virtual void SetBannerPos(BannerPos pos, BannerWidth width)
        {
            bannerPos = pos;
            bannerWidth = width;
        }

        public virtual void CloseBanner()
        {
            TJLogError("请重载 CloseBanner 方法");
        }

        public virtual void ShowNative(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowNative 方法");
        }

        public virtual void CloseNative()
        {
            TJLogError("请重载 CloseNative 方法");
        }

        public virtual void ShowInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowInsert 方法");
        }

        public virtual void ShowIncentInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentInsert 方法");
        }

        public virtual void ShowIncent(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentVideo 方法");
        }

        public virtual void ShowInsertVideo(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowInsertVideo 方法");
        }

        public virtual void ShowAwake(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowAwake 方法");
        }

        public virtual void LoadInsert()
        {
            TJLogError("请重载 LoadInsert 方法");
        }

        public virtual void LoadIncentInsert()
        {
            TJLogError("请重载 LoadIncentInsert 方法");
        }

        public virtual void LoadIncent()
        {
            TJLogError("请重载 LoadIncentVideo 方法");
        }

        public virtual bool IsBannerReady()
        {
            TJLogError("请重载 IsBannerReady 方法");
            return false;
        }

        public virtual bool IsInsertReady()
        {
            TJLogError("请重载 IsInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentInsertReady()
        {
            TJLogError("请重载 IsIncentInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentReady()
        {
            TJLogError("请重载 IsIncentReady 方法");
            return false;
        }

        /// <summary>
        /// Unlike the other readiness defaults, this one returns hasInit instead of false.
        /// </summary>
        public virtual bool IsSplashReady()
        {
            TJLogError("请重载 IsSplashReady 方法");
            return hasInit;
        }

        public virtual void OnADCallBack(string ev)
        {
            TJLogError("请重载 OnADCallBack 方法");
        }

        public virtual void RemoveAd()
        {
            TJLogError("请重载 RemoveAd 方法");
        }
    }
    
    public class ApplovinAds : AdsBase
    {
        // Set by the reward approval event; the rewarded callback reports it when the video hides.
        private bool rewardApproved = false;

        public override void Init(params string[] key)
        {
            // key must hold at least two entries: key[0] is the SDK key and key[1] goes to
            // SetUnityAdListener. With fewer entries, reading the first missing index throws
            // IndexOutOfRangeException.
            TJLog("Applovin Init key" + key[0]);
            AppLovin.SetSdkKey(key[0]);
            AppLovin.InitializeSdk();
            AppLovin.SetUnityAdListener(key[1]);
            // Both ad kinds start loading right after setup, so they can be ready by the first
            // show.
            LoadIncent();
            LoadInsert();
        }

        public override void ShowIncent(System.Action<bool> ac)
        {
            // Overwrites any callback still pending from an earlier show.
            incentCallBack = ac;
            TJLog("展示激励视频");
            AppLovin.ShowRewardedInterstitial();
        }

        public override void ShowInsertVideo(System.Action<bool> ac)
        {
            insertCallBack = ac;
            TJLog("展示插屏视频");
            AppLovin.ShowInterstitial();
        }

        public override void OnADCallBack(string ev)
        {
            TJLog("回调信息: " + ev);
            // Events are matched by substring, in this order, and only the first match runs, so a
            // new tag that contained an earlier one would be caught by the earlier branch.
            if (ev.Contains("REWARDAPPROVEDINFO"))
            {
                // Set before the fields are parsed, so the reward counts as approved even if
                // parsing throws. The event is expected as three '|'-separated parts, e.g.
                // "REWARDAPPROVEDINFO|10|coins" gives amount 10 and currency "coins".
                rewardApproved = true;
                var fields = ev.Split('|');
                double amount = double.Parse(fields[1]);
                string currency = fields[2];
                TJLog("视频开始播放  ");
            }
            else if (ev.Contains("LOADEDREWARDED"))
            {
                TJLog("load reward video success");
            }
            else if (ev.Contains("LOADEDINTER"))
            {
                TJLog("load inter video success");
            }
            else if (ev.Contains("LOADREWARDEDFAILED"))
            {
                TJLog("load reward video fail go to load again");
                // A failed load starts another one straight away, so a provider that keeps failing
                // keeps this cycle going.
                LoadIncent();
            }
            else if (ev.Contains("LOADINTERFAILED"))
            {
                TJLog("load inter video fail go to load again");
                LoadInsert();
            }
            else if (ev.Contains("HIDDENREWARDED"))
            {
                TJLog("视频播放完成，现在取下次视频");
                if (incentCallBack != null)
                {
                    // A video closed before its reward was approved reports false.
                    incentCallBack(rewardApproved);
                    incentCallBack = null;
                }
                // Reset even when no callback is waiting, so an approval cannot carry over to the
                // next video.
                rewardApproved = false;
                LoadIncent();
            }
            else if (ev.Contains("HIDDENINTER"))
            {
                TJLog("插屏播放完成，现在取下次插屏");
                LoadInsert();
            }
        }

        public override void LoadIncent()
        {
            TJLog("获取视频");
            AppLovin.LoadRewardedInterstitial();
        }

        public override void LoadInsert()
        {
            TJLog("获取插频");
            AppLovin.PreloadInterstitial();
        }

        public override bool IsBannerReady()
        {
            // Banners are not offered here; ShowBanner stays the base version, which only logs an
            // error.
            return false;
        }

        public override bool IsIncentReady()
        {
            // A not-ready result also requests a new load, so each poll that finds nothing ready
            // starts another load until one succeeds.
            if (AppLovin.IsIncentInterstitialReady())
            {
                TJLog("视频加载好啦");
                return true;
            }
            else
            {
                TJLog("视频没加载好");
                LoadIncent();
                return false;
            }
        }

        public override bool IsInsertReady()
        {
            // Same pattern as IsIncentReady: a false result also requests a new interstitial load.
            if (AppLovin.HasPreloadedInterstitial())
            {
                TJLog("插频加载好啦");
                return true;
            }
            else
            {
                TJLog("插频没加载好");
                LoadInsert();
                return false;
            }
        }

    }
}
