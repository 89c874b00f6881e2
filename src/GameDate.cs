using UnityEngine;

/// <summary>
/// 游戏数据：本局的状态，以及 PlayerPrefs 保存的金币、复活次数、最高分、每日看广告次数和关卡解锁
/// </summary>
public static class GameDate
{
    //本局分数
    public static int Score;
    //是否正在游戏
    public static bool GameReady;
    //是否无尽模式
    public static bool IsEndLessMode;
    //本局是否通过了当前关卡
    public static bool HasPassCurrentLevel;
    //选择的关卡
    public static int CurrentSeclectLevel;
    //通关后解锁的关卡
    public static int NextUnlockLevel;
    /// <summary>
    /// True while a new run waits for a tap; false only from a revive until its invincibility ends.
    /// </summary>
    public static bool CanTrigger = true;

    //金币
    public static int GoldCoin
    {
        get { return PlayerPrefs.GetInt("GoldCoin", 0); }
        set { PlayerPrefs.SetInt("GoldCoin", value); }
    }

    //复活次数
    public static int CanReviveCount
    {
        get { return PlayerPrefs.GetInt("CanReviveCount", 0); }
        set { PlayerPrefs.SetInt("CanReviveCount", value); }
    }

    //最高分
    public static int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }

    //今天看广告的次数
    public static int WatchAdCountEveryDay
    {
        get { return PlayerPrefs.GetInt("WatchAdCountEveryDay", 0); }
        set { PlayerPrefs.SetInt("WatchAdCountEveryDay", value); }
    }

    /// <summary>
    /// "1" when the level is unlocked, else "0". Level 0 is unlocked from the start.
    /// </summary>
    public static string GetUnlockLevel(int level)
    {
        return PlayerPrefs.GetString("UnlockLevel" + level, level == 0 ? "1" : "0");
    }

    //解锁关卡
    public static void UnlockLevel(int level)
    {
        PlayerPrefs.SetString("UnlockLevel" + level, "1");
    }
}
