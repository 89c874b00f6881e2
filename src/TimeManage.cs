using System;
using UnityEngine;

/// <summary>
/// 看广告的时间：一分钟冷却，每天重新计数
/// </summary>
public static class TimeManage
{
    //记录现在为最后一次看广告的时间
    public static void SignNow()
    {
        PlayerPrefs.SetString("LastWatchAdTime", DateTime.Now.Ticks.ToString());
    }

    //冷却在一分钟后结束
    public static void SetMinuteTargetTime()
    {
        PlayerPrefs.SetString("WatchAdTargetTime", DateTime.Now.AddMinutes(1).Ticks.ToString());
    }

    /// <summary>
    /// Whole seconds left of the cooldown, 0 when it is past or never started.
    /// </summary>
    public static int LeftTime()
    {
        TimeSpan left = new DateTime(long.Parse(PlayerPrefs.GetString("WatchAdTargetTime", "0"))) - DateTime.Now;
        return left.TotalSeconds > 0 ? (int)Math.Ceiling(left.TotalSeconds) : 0;
    }

    /// <summary>
    /// True when the last ad was watched before today, or never.
    /// </summary>
    public static bool CheckReceiveEnable()
    {
        return new DateTime(long.Parse(PlayerPrefs.GetString("LastWatchAdTime", "0"))).Date < DateTime.Today;
    }
}
