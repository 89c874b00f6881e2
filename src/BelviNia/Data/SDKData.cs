/*
 * Holds compile-time string constants for third-party SDK setup: app keys, secrets, ad slot
 * identifiers, a wake interval and a channel name. Because these are const, their values are
 * copied into each assembly that reads them, so changing one requires rebuilding those callers as
 * well.
 */
namespace BelviNia.Data
{
    public static class SDKData
    {
        public const string TjAppKey = "YOUR_TJ_APP_KEY";
        public const string AppLovinSdkKey = "YOUR_APPLOVIN_SDK_KEY";
        public const string BuglyAppID = "YOUR_BUGLY_APP_ID";
        public const string UMENG_APPKEY = "YOUR_UMENG_APP_KEY";
        public const string TalkingDataKey = "";
        public const string ReyunKey = "YOUR_REYUN_KEY";

        public const string WeixinKey = "";
        public const string WeixinSecret = "";
        public const string QqKey = "";
        public const string QqSecret = "";
        public const string SinaKey = "";
        public const string SinaSecret = "";
        public const string SharePath = "";

        // 广点通联盟广告一些信息
        public const string GdtAppId = "YOUR_GDT_APP_ID";
        public const string GdtBannerKey = "YOUR_GDT_BANNER_KEY";
        public const string GdtInsertKey = "YOUR_GDT_INSERT_KEY";
        /// <summary>
        /// This holds the same text as GdtInsertKey, so the two slots share one value until one of
        /// them is edited.
        /// </summary>
        public const string GdtIncentInsertKey = "YOUR_GDT_INSERT_KEY";
        public const string GdtSplashKey = "YOUR_GDT_SPLASH_KEY";
        /// <summary>
        /// This is kept as a string, so callers must parse it before using it as a number.
        /// </summary>
        public const string AwakeTime = "10";

        // DTSEA
        public const string DtseaSlotId = "YOUR_DTSEA_SLOT_ID";

        /// <summary>
        /// This and XiaomiAppId carry identical text, and editing one does not update the other.
        /// </summary>
        public const string XiaomiPayAppId = "YOUR_XIAOMI_APP_ID";
        public const string XiaomiPayAppKey = "YOUR_XIAOMI_PAY_APP_KEY";
        public const string XiaomiAppId = "YOUR_XIAOMI_APP_ID";
        public const string XiaomiBannerKey = "YOUR_XIAOMI_BANNER_KEY";
        public const string XiaomiInsertKey = "YOUR_XIAOMI_INSERT_KEY";
        public const string XiaomiSplashKey = "YOUR_XIAOMI_SPLASH_KEY";

        public const string ChannelId = "xiaomi";
    }
}
