/*
 * Tests drive the running Unity game scene through scripted steps and check the screen, saved game
 * data, audio state and counted log messages afterwards. Each test first calls Fresh, passing its
 * theory arguments where there are any, and returns at once when Fresh gives true. Otherwise it
 * seeds GameDate or PlayerPrefs values and then hands Play a sequence of commands such as click,
 * tap, wait, hit, type, send and show. Named values are read from the returned text with Shown.
 * Count is checked against message texts to confirm how often ads, toasts and Java bridge calls
 * happened. Because waits are timed, several scores are checked as ranges.
 */
using System;
using BelviNia.LANLANIA;
using BelviNia.TJAndroid.Ads;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void StartScreenShowsTotalsAndSwitchesMusic()
    {
        if (Fresh()) return;
        // These values are seeded before any command, so the start panel shows them when drawn.
        GameDate.GoldCoin = 30;
        GameDate.CanReviveCount = 2;
        GameDate.HighScore = 99;
        // The trip into the gift panel and back must land on StartPanel with the totals intact.
        var screen = Play("click StartPanelGiftBtn", "click GiftPanelBackBtn", "show");
        Assert.Equal("StartPanel", Shown(screen, "panel"));
        Assert.Equal("30", Shown(screen, "StartPanelGoldText"));
        Assert.Equal("2", Shown(screen, "StartPanelReviveCountText"));
        // The high score follows a fixed label prefix, so the expected text includes it.
        Assert.Equal("历史最高分:99", Shown(screen, "StartPanelHighScoreText"));
        var icon = GameObject.Find("SwitchSoundBtn").GetComponent<Image>();
        Assert.Equal("MusicOn", icon.sprite.name);
        // One click flips both the icon sprite and the static MusicSwitch flag.
        Play("click SwitchSoundBtn");
        Assert.Equal("MusicOff", icon.sprite.name);
        Assert.False(AudioManager.MusicSwitch);
    }

    [Fact]
    public void EndlessModeScoresPaysAndTiltsTheCamera()
    {
        if (Fresh()) return;
        // The two-second wait lets the game panel appear before the tip, the zero score and the
        // first track are checked.
        var screen = Play("click EndlessModeBtn", "wait 2", "show");
        Assert.Equal("GamePanel", Shown(screen, "panel"));
        // The expected tip holds a literal backslash and n, not a newline.
        Assert.Equal("点 击 屏 幕\\n开 始 游 戏", Shown(screen, "GameTipText"));
        Assert.Equal("0", Shown(screen, "ScoreText"));
        Assert.Equal("Music1", GameObject.Find("AudioManager").GetComponent<AudioSource>().clip.name);
        // After the starting tap, 24 seconds give about 240 points, roughly 10 a second, and the
        // range absorbs frame timing. The camera is then tilted to 45 on z and no coins have been
        // paid yet.
        screen = Play("tap", "wait 24", "show");
        Assert.InRange(int.Parse(Shown(screen, "ScoreText")), 238, 242);
        Assert.Equal("45.00", Shown(screen, "camera z"));
        Assert.Equal("0", Shown(screen, "GamePanelGoldCoinText"));
        // Eight seconds later, 32 seconds in, the tilt is back to 0 and 10 coins have been paid.
        screen = Play("wait 8", "show");
        Assert.Equal("0.00", Shown(screen, "camera z"));
        Assert.Equal("10", Shown(screen, "GamePanelGoldCoinText"));
    }

    [Fact]
    public void LevelModeUnlocksTheNextLevel()
    {
        if (Fresh()) return;
        // Clicking the locked Item1 leaves the level panel open with a single level number, 1.
        var screen = Play("click ClassicModeBtn", "click Item1", "show");
        Assert.Equal("LevelsModePanel", Shown(screen, "panel"));
        Assert.Equal("1", Shown(screen, "LevelNumber"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "LevelNumber"));
        Assert.Equal("Lock", GameObject.Find("Item1").GetComponent<Image>().sprite.name);
        // Item0 starts level 1. The run is still going at 4.8 seconds and ends within the next 0.4
        // seconds with 50 points and the unlock tip.
        screen = Play("click Item0", "tap", "wait 4.8", "show");
        Assert.Equal("GamePanel", Shown(screen, "panel"));
        screen = Play("wait 0.4", "show");
        Assert.Equal("EndPanel", Shown(screen, "panel"));
        Assert.Equal("恭喜，下一关已解锁", Shown(screen, "EndPanelTipText"));
        Assert.Equal("50", Shown(screen, "EndPanelScoreText"));
        // A tap after a one-second delay leaves the end panel. Level mode then lists both 1 and 2,
        // and Item1's sprite reads UnLock.
        screen = Play("wait 1", "tap", "click ClassicModeBtn", "show");
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen, "LevelNumber: [12]").Count);
        Assert.Equal("UnLock", GameObject.Find("Item1").GetComponent<Image>().sprite.name);
        Assert.Equal("StartPanel", Shown(Play("click BackBtn", "show"), "panel"));
    }

    [Fact]
    public void DeathOffersAReviveWithInvincibility()
    {
        if (Fresh()) return;
        GameDate.CanReviveCount = 1;
        // A hit after 3 seconds opens the revive panel with 30 points on the end panel text and a
        // high score of 0. A confirm clicked straight away leaves that panel open, and the single
        // revive is still in stock.
        var screen = Play("click EndlessModeBtn", "tap", "wait 3", "hit", "click RevivePanelConfirmBtn", "show");
        Assert.Equal("RevivePanel", Shown(screen, "panel"));
        Assert.Equal("1", Shown(screen, "RevivePanelReviveCountText"));
        Assert.Equal("30", Shown(screen, "EndPanelScoreText"));
        Assert.Equal("历史最高分:0", Shown(screen, "EndPanelHighScoreText"));
        // A second later, confirm spends the revive and resumes the run; an immediate hit does not
        // end it while the revive sprite is active.
        screen = Play("wait 1", "click RevivePanelConfirmBtn", "hit", "show");
        Assert.Equal("GamePanel", Shown(screen, "panel"));
        Assert.Equal("0", Shown(screen, "GamePanelReviveCountText"));
        Assert.Equal("", Shown(screen, "GameTipText"));
        Assert.True(GameObject.Find("ReviveSprite").activeSelf);
        // 3.4 seconds into the protection a hit is still absorbed, and scoring has kept going to
        // about 67.
        screen = Play("wait 3.4", "hit", "show");
        Assert.Equal("GamePanel", Shown(screen, "panel"));
        Assert.InRange(int.Parse(Shown(screen, "ScoreText")), 65, 69);
        // By 3.6 seconds the sprite is gone and a hit brings back the revive panel.
        screen = Play("wait 0.2", "hit", "show");
        Assert.Null(GameObject.Find("ReviveSprite"));
        Assert.Equal("RevivePanel", Shown(screen, "panel"));
        // With no revive left, confirm does not resume the run.
        Assert.Equal("RevivePanel", Shown(Play("wait 1", "click RevivePanelConfirmBtn", "show"), "panel"));
    }

    [Fact]
    public void GameOverRecordsTheBestAndReturnsToStart()
    {
        if (Fresh()) return;
        GameDate.HighScore = 20;
        // Moving the player off its start lets the final look show that returning to start puts it
        // back at the origin.
        GameObject.Find("Player").transform.localPosition = new Vector3(2, 0, 0);
        // Five seconds give 50 points, beating the stored 20. Cancel leads to the end panel, and a
        // tap right after does not leave it.
        var screen = Play("click EndlessModeBtn", "tap", "wait 5", "hit", "wait 1", "click RevivePanelCancelBtn", "tap", "show");
        Assert.Equal("EndPanel", Shown(screen, "panel"));
        Assert.Equal("游戏结束", Shown(screen, "EndPanelTipText"));
        Assert.Equal("50", Shown(screen, "EndPanelScoreText"));
        // By the time the end panel shows, the best is saved, the current score is back to 0 and
        // one interstitial has been requested.
        Assert.Equal(50, GameDate.HighScore);
        Assert.Equal(0, GameDate.Score);
        Assert.Equal(1, Count("展示插屏视频"));
        // A tap after a second returns to start; look reports each object's active state and
        // position.
        screen = Play("wait 1", "tap", "show", "look Trail", "look Player");
        Assert.Equal("StartPanel", Shown(screen, "panel"));
        Assert.Equal("历史最高分:50", Shown(screen, "StartPanelHighScoreText"));
        Assert.Contains("Trail: active=False", screen);
        Assert.Contains("Player: active=True position=(0.00, 0.00, 0.00)", screen);
    }

    [Fact]
    public void ShopPacksTradeCoinsForRevives()
    {
        if (Fresh()) return;
        // The four packs bought in turn take exactly 285 coins and leave 36 revives.
        GameDate.GoldCoin = 285;
        var screen = Play("click StartPanelShopBtn", "click FillFrame1Btn", "click FillFrame2Btn", "click FillFrame3Btn", "click FillFrame4Btn", "show");
        Assert.Equal("0", Shown(screen, "ShopPanelGoldText"));
        Assert.Equal("36", Shown(screen, "ShopPanelReviveCountText"));
        // Buying again with no coins changes nothing and sends one not-enough-coins message
        // through the Java string bridge.
        screen = Play("click FillFrame1Btn", "show");
        Assert.Equal("0", Shown(screen, "ShopPanelGoldText"));
        Assert.Equal("36", Shown(screen, "ShopPanelReviveCountText"));
        Assert.Equal(1, Count("new java.lang.String(金币数量不足)"));
        Assert.Equal("StartPanel", Shown(Play("click ShopPanelCloseBtn", "show"), "panel"));
    }

    [Fact]
    public void WatchingAnAdPaysAndStartsTheCooldown()
    {
        if (Fresh()) return;
        // The second click falls inside the cooldown, so only one ad pays 60 coins and counts as 1
        // of 5. The countdown reads 59 or 60 depending on timing.
        var screen = Play("click StartPanelShopBtn", "click WatchAdBtn", "click WatchAdBtn", "show");
        Assert.Equal("60", Shown(screen, "ShopPanelGoldText"));
        Assert.Equal("看广告获得金币(1/5)", Shown(screen, "WatchAdText"));
        Assert.Matches("^还剩(59|60)秒$", Shown(screen, "LeftText"));
    }

    [Fact]
    public void TheFifthAdIsTheLastOfTheDay()
    {
        if (Fresh()) return;
        // With four ads already counted for today, the next one is the fifth: the button goes away
        // and no countdown label is shown.
        GameDate.WatchAdCountEveryDay = 4;
        TimeManage.SignNow();
        var screen = Play("click StartPanelShopBtn", "click WatchAdBtn", "show");
        Assert.Equal("看广告获得金币(5/5)", Shown(screen, "WatchAdText"));
        Assert.Null(GameObject.Find("WatchAdBtn"));
        Assert.DoesNotContain("LeftText", screen);
        // Moving the last watch back one day makes a reopened shop reset the count to 0 and bring
        // the button back.
        PlayerPrefs.SetString("LastWatchAdTime", DateTime.Now.AddDays(-1).Ticks.ToString());
        screen = Play("click ShopPanelCloseBtn", "click StartPanelShopBtn", "show");
        Assert.Equal("看广告获得金币(0/5)", Shown(screen, "WatchAdText"));
        Assert.NotNull(GameObject.Find("WatchAdBtn"));
    }

    [Fact]
    public void GiftCodesPayOnceEach()
    {
        if (Fresh()) return;
        Play("click StartPanelGiftBtn");
        // Each of the three codes pays once, and together they bring GoldCoin to 110.
        foreach (var code in new[] { "AXTFY00042", "BXTFY12345", "CXTFY99999" })
            Play("type GiftPanelInputField " + code, "click GiftPanelConfirmBtn");
        Assert.Equal(110, GameDate.GoldCoin);
        Assert.Equal("20金币解锁成功", Shown(Play("show"), "GiftPanelResultTipText"));
    }

    [Theory]
    [InlineData("AXTFY0001", "输入兑换码错误")]
    [InlineData("DXTFY00001", "输入兑换码错误")]
    [InlineData("AXTFY00000", "输入兑换码错误")]
    [InlineData("AXTFY00007", "此兑换码已经解锁过")]
    public void GiftCodeRefusals(string code, string tip)
    {
        // Each refused code leaves the seeded 5 coins untouched and sends its tip exactly once
        // through the Java string bridge.
        if (Fresh(new object[] { code, tip })) return;
        GameDate.GoldCoin = 5;
        GiftPanel.HasGive_50_CoinGift = true;
        var screen = Play("click StartPanelGiftBtn", "type GiftPanelInputField " + code, "click GiftPanelConfirmBtn", "show");
        Assert.Equal(tip, Shown(screen, "GiftPanelResultTipText"));
        Assert.Equal(5, GameDate.GoldCoin);
        Assert.Equal(1, Count("new java.lang.String(" + tip + ")"));
    }

    [Fact]
    public void RemoteAdConfigReachesItsReaders()
    {
        if (Fresh()) return;
        // Five callbacks arrive in one Play call, and each logs the switch-open message, giving
        // five.
        Play("send TJSDK OnADLocCallBack on", "send TJSDK OnADLocCallBack value:0.3",
            "send TJSDK OnADLocCallBack extra:[[\"banner\",\"0.5\"],[\"inters\",\"0.25\"],[\"splash\"]]",
            "send TJSDK OnADLocCallBack extra:[{\"adType\":\"aliRed\",\"adRate\":\"红包口令 8\"}]",
            "send TJSDK OnADLocCallBack wxmini:{\"appId\":\"wx1\"}");
        Assert.Equal(1, Count("===== 互推比例 =====\nvalue:0.3"));
        // The first extra list sets the banner and interstitial rates; splash, which has no rate,
        // stays at -1.
        Assert.Equal(0.5f, AdLocation.BannerRate);
        Assert.Equal(0.25f, AdLocation.InsertRate);
        Assert.Equal(-1f, AdLocation.SplashRate);
        // One extra message is logged as malformed, yet the aliRed rate text still reaches the
        // clipboard.
        Assert.Equal(1, Count("extra 格式错误"));
        Assert.Equal("红包口令 8", GUIUtility.systemCopyBuffer);
        // The wxmini payload is kept verbatim as the promo config.
        Assert.Equal("{\"appId\":\"wx1\"}", WXMiniController.Instance.PromoConfig);
        Assert.Equal(5, Count("广告开关回调：Open"));
    }

    [Theory]
    [InlineData("off")]
    [InlineData("error")]
    public void SwitchOffStopsBannerAndInterstitial(string state)
    {
        if (Fresh(new object[] { state })) return;
        // Both off and error disable ads: after a full run to the end panel, no interstitial or
        // banner call is logged.
        Play("send TJSDK OnADLocCallBack " + state, "click EndlessModeBtn", "tap", "hit", "click RevivePanelCancelBtn");
        Assert.Equal("EndPanel", Shown(Play("show"), "panel"));
        Assert.Equal(0, Count("展示插屏视频"));
        Assert.Equal(0, Count("ShowBanner"));
    }

    [Fact]
    public void AppLovinBackendPreloadsPaysOnceAndReloads()
    {
        if (Fresh()) return;
        // One rewarded and one interstitial preload are already logged by the time the test
        // starts.
        Assert.Equal(1, Count("获取视频"));
        Assert.Equal(1, Count("获取插频"));
        Play("click StartPanelShopBtn");
        // The ad's events are on their way while the listener is elsewhere; then it closes early.
        AppLovin.SetUnityAdListener("Elsewhere");
        Play("click WatchAdBtn");
        AppLovin.SetUnityAdListener("TJSDK");
        // The hidden event for the ad whose events went elsewhere pays nothing; the next watch
        // with the listener restored pays 60.
        Play("send TJSDK OnADCallBack HIDDENREWARDED");
        Assert.Equal(0, GameDate.GoldCoin);
        Play("click WatchAdBtn", "send TJSDK OnADCallBack HIDDENREWARDED");
        Assert.Equal(60, GameDate.GoldCoin);
        // The failed interstitial load logs one reload and a second request. The video request
        // count ends at 5 after two watches and one failed load.
        Play("send TJSDK OnADCallBack LOADINTERFAILED", "send TJSDK OnADCallBack LOADREWARDEDFAILED");
        Assert.Equal(1, Count("load inter video fail go to load again"));
        Assert.Equal(2, Count("获取插频"));
        Assert.Equal(5, Count("获取视频"));
    }

    [Fact]
    public void ApplePayAnswersUnpaid()
    {
        if (Fresh()) return;
        string good = null;
        bool? paid = null;
        // The callbacks have run by the time Pay and RestorePay return. Pay passes back the
        // product id with false, and RestorePay passes an empty id with false.
        ApplePay.Instance.Pay("gold_100", (id, flag) => { good = id; paid = flag; });
        Assert.Equal("gold_100", good);
        Assert.False(paid);
        ApplePay.Instance.RestorePay((id, flag) => { good = id; paid = flag; });
        Assert.Equal("", good);
        Assert.False(paid);
    }

    [Fact]
    public void ToastGoesThroughTheAndroidBridge()
    {
        if (Fresh()) return;
        // An int message is sent as a Java string and shown with exactly one makeText and show
        // call.
        MonoSingleMode<MessageTip>.mInstance.ToastText(42);
        Assert.Equal(1, Count("new java.lang.String(42)"));
        Assert.Equal(1, Count("android.widget.Toast.makeText.show()"));
    }

    [Fact]
    public void AudioSwitchesChangesTrackFadesAndPlaysSounds()
    {
        if (Fresh()) return;
        var music = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        Play("click EndlessModeBtn", "wait 2");
        Assert.Equal("Music1", music.clip.name);
        // Volume is read from the live AudioSource, so a fade after the hit shows as a lower
        // value.
        float playing = music.volume;
        Assert.True(playing > 0.05f);
        Play("tap", "hit", "wait 2");
        Assert.True(music.volume < playing);
        // Switching music off zeroes the volume at once and stops playback, yet PlaySound still
        // sets IsPlaying true.
        AudioManager.MusicSwitch = false;
        Assert.Equal(0f, music.volume);
        Assert.False(AudioManager.IsPlaying);
        AudioManager.PlaySound(0);
        Assert.True(AudioManager.IsPlaying);
        // The master switch acts through AudioListener.volume, which reaches 0 for every source at
        // once.
        AudioManager.Switch = false;
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(AudioManager.Switch);
    }

    [Fact]
    public void UIMaskStopsTheScore()
    {
        if (Fresh()) return;
        // The score is taken one second into a run. While the mask is shown it stays frozen for 2
        // seconds, and once the mask is hidden it moves again.
        var score = Shown(Play("click EndlessModeBtn", "tap", "wait 1", "send UIMaskPanel ShowUIMaskPanel", "show"), "ScoreText");
        Assert.Equal(score, Shown(Play("wait 2", "show"), "ScoreText"));
        Assert.NotEqual(score, Shown(Play("send UIMaskPanel HideUIMaskPanel", "wait 1", "show"), "ScoreText"));
    }

    [Fact]
    public void DecorationsSpinPulseAndMove()
    {
        if (Fresh()) return;
        // The cloud transform is kept so later positions can be compared. After one second the
        // spinner is past 90 degrees, the heart is scaled 1.4 to 1.5, and the cloud sits near 2 on
        // x.
        var cloud = GameObject.Find("Cloud").transform;
        Play("wait 1");
        Assert.True(GameObject.Find("Spinner").transform.eulerAngles.z > 90);
        Assert.InRange(GameObject.Find("Heart").transform.localScale.x, 1.4f, 1.5f);
        float half = cloud.localPosition.x;
        Assert.InRange(half, 1.8f, 2.2f);
        // At 2.5 seconds the cloud has moved further but stays below 4, and the heart has shrunk
        // back toward 1.
        Play("wait 1.5");
        Assert.True(cloud.localPosition.x < 4 && cloud.localPosition.x > half);
        Assert.InRange(GameObject.Find("Heart").transform.localScale.x, 1f, 1.3f);
    }
}
