/*
 * Shop screen that trades gold for revives and grants gold for rewarded ads, with at most five ads
 * counted per period. Awake looks up child widgets by name and Start binds the buttons. OnEnable
 * and each purchase call RefeshWatchAdShow to rewrite the labels from GameDate. Update re-checks
 * every frame whether the ad button should be locked behind TimeManage's countdown.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 商店界面
/// </summary>

public class ShopPanel : SceneCtrl
{
    #region 需要获取的面板内容

    private Button ShopPanelCloseBtn;
    private Button FillFrame1Btn;
    private Button FillFrame2Btn;
    private Button FillFrame3Btn;
    private Button FillFrame4Btn;
    /// <summary>
    /// Public, but Awake overwrites it with the child lookup, so any Inspector assignment is
    /// replaced.
    /// </summary>
    public Button WatchAdBtn;

    public Text WatchAdText;
    public Text LeftTimeText;
    public Text ShopPanelGoldText;
    public Text ShopPanelReviveCountText;
    #endregion
    /// <summary>
    /// 获取已知的面板
    /// </summary>

    void Awake()
    {
        ShopPanelCloseBtn = gameObject.FindChild<Button>("ShopPanelCloseBtn");
        FillFrame1Btn = gameObject.FindChild<Button>("FillFrame1Btn");
        FillFrame2Btn = gameObject.FindChild<Button>("FillFrame2Btn");
        FillFrame3Btn = gameObject.FindChild<Button>("FillFrame3Btn");
        FillFrame4Btn = gameObject.FindChild<Button>("FillFrame4Btn");
        WatchAdBtn = gameObject.FindChild<Button>("WatchAdBtn");
        WatchAdText = gameObject.FindChild<Text>("WatchAdText");
        // The child looked up is named LeftText, not LeftTimeText.
        LeftTimeText = gameObject.FindChild<Text>("LeftText");
        ShopPanelGoldText = gameObject.FindChild<Text>("ShopPanelGoldText");
        ShopPanelReviveCountText = gameObject.FindChild<Text>("ShopPanelReviveCountText");

    }
    /// <summary>
    /// 绑定按钮
    /// </summary>
    void Start()
    {
        BindButton(ShopPanelCloseBtn, () =>
        {
            // Closing goes through the SceneManager singleton rather than deactivating this
            // object.
            MonoSingleMode<SceneManager>.mInstance.Hide();
        }, ButtonAniType.shake);
        BindButton(FillFrame1Btn, () =>
        {
            // Bundles cost 10 gold for 1 revive, 45 for 5, 80 for 10 and 150 for 20; without
            // enough gold only the warning toast runs.
            if (GameDate.GoldCoin >= 10)
            {
                GameDate.CanReviveCount++;
                GameDate.GoldCoin -= 10;
                MonoSingleMode<MessageTip>.mInstance.ToastText("获得1次复活机会");
                // Refreshes the gold and revive labels so they show the new totals.
                RefeshWatchAdShow();
            }
            else
            {
                MonoSingleMode<MessageTip>.mInstance.ToastText("金币数量不足");
            }
        }, ButtonAniType.shake);

        BindButton(FillFrame2Btn, () =>
        {
            if (GameDate.GoldCoin >= 45)
            {
                GameDate.CanReviveCount += 5;
                GameDate.GoldCoin -= 45;
                MonoSingleMode<MessageTip>.mInstance.ToastText("获得5次复活机会");
                RefeshWatchAdShow();
            }
            else
            {
                MonoSingleMode<MessageTip>.mInstance.ToastText("金币数量不足");
            }
        }, ButtonAniType.shake);

        BindButton(FillFrame3Btn, () =>
        {
            if (GameDate.GoldCoin >= 80)
            {
                GameDate.CanReviveCount += 10;
                GameDate.GoldCoin -= 80;
                MonoSingleMode<MessageTip>.mInstance.ToastText("获得10次复活机会");
                RefeshWatchAdShow();
            }
            else
            {
                MonoSingleMode<MessageTip>.mInstance.ToastText("金币数量不足");
            }
        }, ButtonAniType.shake);
        BindButton(FillFrame4Btn, () =>
        {
            if (GameDate.GoldCoin >= 150)
            {
                GameDate.CanReviveCount += 20;
                GameDate.GoldCoin -= 150;
                MonoSingleMode<MessageTip>.mInstance.ToastText("获得20次复活机会");
                RefeshWatchAdShow();
            }
            else
            {
                MonoSingleMode<MessageTip>.mInstance.ToastText("金币数量不足");
            }
        }, ButtonAniType.shake);
        BindButton(WatchAdBtn, () =>
        {
            Debug.Log("看广告");
            WatchAdBtnClick();
        }, ButtonAniType.shake);

    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame so the countdown text updates live.
        CheckEnableWatchAdBtn();
    }

    /// <summary>
    /// 刷新需要显示的东西
    /// </summary>
    private void OnEnable()
    {
        // OnEnable runs after Awake, so the label fields are already found when it refreshes on
        // each showing.
        RefeshWatchAdShow();
    }

    /// <summary>
    /// 检查广告按钮是否可用
    /// </summary>
    public  void CheckEnableWatchAdBtn()
    {
        // The button locks with a seconds countdown while time remains and fewer than five ads are
        // used. At five the else branch makes it interactable again, but RefeshWatchAdShow has
        // already hidden it.
        if (TimeManage.LeftTime() > 0 && GameDate.WatchAdCountEveryDay < 5)
        {
            LeftTimeText.gameObject.SetActive(true);
            WatchAdBtn.interactable = false;
            LeftTimeText.text= "还剩"+TimeManage.LeftTime()+"秒";

        }
        else
        {
            WatchAdBtn.interactable = true;
            LeftTimeText.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新界面的方法
    /// </summary>
    public void RefeshWatchAdShow()
    {
        // When TimeManage reports a new receive window, the counter resets to 0 before visibility
        // is decided, which brings the button back.
        if (TimeManage.CheckReceiveEnable())
        {
            GameDate.WatchAdCountEveryDay = 0;
        }
        if(GameDate.WatchAdCountEveryDay < 5)
        {
            WatchAdBtn.gameObject.SetActive(true);
        }
        else
        {
            WatchAdBtn.gameObject.SetActive(false);
        }
        WatchAdText.text = "看广告获得金币("+GameDate.WatchAdCountEveryDay +"/5)";
        ShopPanelGoldText.text = GameDate.GoldCoin.ToString();
        ShopPanelReviveCountText.text = GameDate.CanReviveCount.ToString();
    }
    /// <summary>
    /// 看广告按钮点击
    /// </summary>

    public void WatchAdBtnClick()
    {
        // Each completed ad is worth a fixed 60 gold.
        int addCoin = 60;
        // The reward, counter increment and TimeManage updates happen only if the callback reports
        // success and the five-ad cap is still not reached when it runs.
        TJSDKBase.Instance.ShowIncent(ok =>
        {
            if (ok&& GameDate.WatchAdCountEveryDay < 5)
            {
                GameDate.GoldCoin += addCoin;
                TJSDKBase.Instance.toastText("恭喜获得"+ addCoin + "金币");
                GameDate.WatchAdCountEveryDay++;
                TimeManage.SignNow();
                TimeManage.SetMinuteTargetTime();
                RefeshWatchAdShow();
                if (GameDate.WatchAdCountEveryDay >= 5)
                {
                    WatchAdBtn.gameObject.SetActive(false);
                }
                else
                {
                    WatchAdBtn.gameObject.SetActive(true);
                }
            }
        });
        // Runs right after the ad is requested. If the callback comes later, the labels keep their
        // pre-reward values until the callback refreshes them.
        RefeshWatchAdShow();
    }

    
}
