/*
 * Runs the in-game HUD and the score clock. AddOne repeats every 0.1 s and adds a point while the
 * game is ready and no UI mask is up, and Update copies the score to its label each frame.
 * OnEnable branches on GameDate.CanTrigger: false means the player has just revived, so play
 * resumes at once with a 3.5 s invincible window; true shows the tap-to-start prompt, and a tap
 * then clears it, sets GameReady and shows the trail.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

[Serializable]
public class GamePanel : SceneCtrl, IPointerDownHandler
{
    /// <summary>
    /// Points between gold rewards; at one point per 0.1 s tick, 300 points take about 30 seconds
    /// of play.
    /// </summary>
    private const int GoldCoinAddCondition = 300;

    private int TimeCount;
    private Text GamePanelGoldCoinText;
    private Text GamePanelReviveCountText;

    public void OnPointerDown(PointerEventData eventData)
    {
        transform.gameObject.FindChild<Text>("GameTipText").text = string.Empty;
        transform.gameObject.FindChild<Text>("HighScoreText").text = string.Empty;
        GameDate.GameReady = true;
        MonoSingleMode<TrailControler>.mInstance.ShowTrail();
    }

    void Awake()
    {
        GamePanelGoldCoinText = transform.gameObject.FindChild<Text>("GamePanelGoldCoinText");
        GamePanelReviveCountText = transform.gameObject.FindChild<Text>("GamePanelReviveCountText");
    }

    void OnEnable()
    {
        if (!GameDate.CanTrigger)
        {
            transform.gameObject.FindChild<Text>("GameTipText").text = string.Empty;
            transform.gameObject.FindChild<Text>("HighScoreText").text = string.Empty;
            GameDate.GameReady = true;
            MonoSingleMode<TrailControler>.mInstance.ShowTrail();
            StartCoroutine(InvincibleTime());
        }
        else
        {
            transform.gameObject.FindChild<Text>("GameTipText").text = "点 击 屏 幕\n开 始 游 戏";
            transform.gameObject.FindChild<Text>("HighScoreText").text = "历史最高分:" + GameDate.HighScore.ToString();
        }
        if (GameDate.CanTrigger == false)
            MonoSingleMode<ReviveControler>.mInstance.ShowReviveSprite();
        else
            MonoSingleMode<ReviveControler>.mInstance.HideReviveSprite();
        RefreshGoldCoinUI();
        TJSDKBase.Instance.CloseBanner();
        TJSDKBase.Instance.ShowBanner(null);
    }


    void FixedUpdate()
    {

    }

    void Start()
    {
        // Started once and kept running; whether a tick scores is decided inside AddOne, not by
        // stopping the repeat.
        InvokeRepeating("AddOne", 0, 0.1f);
    }

    void Update()
    {
        transform.gameObject.FindChild<Text>("ScoreText").text = GameDate.Score.ToString();
    }

    /// <summary>
    /// 无敌时间
    /// </summary>
    /// <returns></returns>
    IEnumerator InvincibleTime()
    {
        MonoSingleMode<ReviveControler>.mInstance.ShowReviveSprite();
        Debug.Log("InvincibleTime");
        yield return new WaitForSeconds(3.5f);
        // The window ends by setting CanTrigger back to true, the same flag RevivePanel clears
        // before reopening this panel.
        GameDate.CanTrigger = true;
        Debug.Log("无敌结束。。");
        MonoSingleMode<ReviveControler>.mInstance.HideReviveSprite();
    }

    private void AddOne()
    {
        if (GameDate.GameReady && !MonoSingleMode<UIMaskPanel>.mInstance.UIMaskPanelActive())
        {
            GameDate.Score++;
            // Example: the score ticks from 299 to 300, 300 % 300 is 0, so gold rises by 10 and
            // the gold label is updated at once.
            if (GameDate.Score % GoldCoinAddCondition == 0)
            {
                GameDate.GoldCoin += 10;  
                GamePanelGoldCoinText.text = GameDate.GoldCoin.ToString();
            }
        }
    }

    public void RefreshGoldCoinUI()
    {
        GamePanelGoldCoinText.text = GameDate.GoldCoin.ToString();
        GamePanelReviveCountText.text = GameDate.CanReviveCount.ToString();
    }

}
