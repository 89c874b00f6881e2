/*
 * Offers a revive after the player dies. On open, it stops scoring and music, fills the same tip
 * and score labels as the end screen, saves a new best, levels the camera and shows the remaining
 * revive count, but unlike EndPanel it keeps the score. Confirm spends one revive, clears
 * CanTrigger and reopens GamePanel; cancel goes to EndPanel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class RevivePanel : SceneCtrl, IPointerDownHandler //复活界面
{
    //如果在过场动画，点击按钮无效
    private GameObject CommitPanel;

    private Text RevivePanelReviveCountText;
    private Button RevivePanelConfirmBtn;
    private Button RevivePanelCancelBtn;

    void Awake()
    {
        RevivePanelReviveCountText = transform.gameObject.FindChild<Text>("RevivePanelReviveCountText");
        RevivePanelConfirmBtn = transform.gameObject.FindChild<Button>("RevivePanelConfirmBtn");
        RevivePanelCancelBtn = transform.gameObject.FindChild<Button>("RevivePanelCancelBtn");
    }

    void Start()
    {
        // Found in Start, after Awake has already looked up the buttons and the label; the confirm
        // handler checks it on each click.
        CommitPanel = transform.gameObject.FindChild("RevivePanelCommit");

        BindButton(RevivePanelConfirmBtn, () =>
        {
            if (CommitPanel.activeSelf) //如果是过场时间，点击无效果
                return;
            // With no revives left, confirm does nothing; only cancel leaves the panel.
            if (GameDate.CanReviveCount > 0)
            {
                GameDate.CanReviveCount--;
                // GamePanel.OnEnable reads this false flag as a revive: it skips the start prompt
                // and runs InvincibleTime, which sets the flag back to true after 3.5 s.
                GameDate.CanTrigger = false;
                MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.GamePanel);
            }
        }, ButtonAniType.shake);

        BindButton(RevivePanelCancelBtn, () => { MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.EndPanel); }, ButtonAniType.shake);
    }

    void OnEnable()
    {
        GameDate.GameReady = false;
        AudioManager.Instance.StopBackGroundMusic();

        if (GameDate.IsEndLessMode)
        {
            transform.gameObject.FindChild<Text>("EndPanelTipText").text = "游戏结束";
        }
        else
        {
            if (GameDate.GetUnlockLevel(GameDate.NextUnlockLevel) == "1" && GameDate.HasPassCurrentLevel)
            {
                transform.gameObject.FindChild<Text>("EndPanelTipText").text = "恭喜，下一关已解锁";
            }
            else
            {
                transform.gameObject.FindChild<Text>("EndPanelTipText").text = "游戏结束";
            }
        }


        GameDate.HasPassCurrentLevel = false;
        transform.gameObject.FindChild<Text>("EndPanelScoreText").text = GameDate.Score.ToString();
        transform.gameObject.FindChild<Text>("EndPanelHighScoreText").text = "历史最高分:" + GameDate.HighScore.ToString();

        if (GameDate.HighScore <= GameDate.Score)
        {
            GameDate.HighScore = GameDate.Score;
        }
        MonoSingleMode<CameraRotControler>.mInstance.GameEndRestCamera();
        PushIconPanel.Instance.PushClick();
        // Filled on each enable, so after one revive with 2 left, the next visit shows 1.
        RevivePanelReviveCountText.text = GameDate.CanReviveCount.ToString();
        Commit.instance.CommitShow();
    }
     

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

}
