/*
 * Ends a run. When the panel opens, it stops scoring and music, picks a game-over or
 * level-unlocked tip, shows the final and best score, saves a new best, zeroes the score, levels
 * the camera and then calls the PushIconPanel, Commit and TJSDKBase helpers. A tap returns to the
 * start panel and resets the trail, player position and level, but taps do nothing while the child
 * "Commit" object is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class EndPanel : SceneCtrl, IPointerDownHandler
{
    private GameObject CommitPanel;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (CommitPanel.activeSelf)
            return;
        MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.StartPanel);
        MonoSingleMode<TrailControler>.mInstance.HideTrail();

        MonoSingleMode<Controller>.mInstance.RestPosition();
        MonoSingleMode<LevelsManage>.mInstance.ResetLevel();
    }


    void Start()
    {
        CommitPanel = transform.gameObject.FindChild("Commit");
    }

    void Update()
    {
    }

    void OnEnable()
    {
        GameDate.GameReady = false;
        AudioManager.Instance.StopBackGroundMusic();
        LevelsManage.CurrentLevel = 0;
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
        // The label is filled before HighScore is raised, so a new record still shows the old best
        // here: with a best of 500 and a score of 620, it displays 500 while 620 is saved.
        transform.gameObject.FindChild<Text>("EndPanelHighScoreText").text = "历史最高分:" + GameDate.HighScore.ToString();

        if (GameDate.HighScore <= GameDate.Score)
        {
            GameDate.HighScore = GameDate.Score;
        }
        // The score is zeroed only after it has been shown and saved; RevivePanel skips this step,
        // so a revived run keeps its score.
        GameDate.Score = 0;
        MonoSingleMode<CameraRotControler>.mInstance.GameEndRestCamera();
        PushIconPanel.Instance.PushClick();
        GameDate.CanTrigger = true;
        Commit.instance.CommitShow();
        TJSDKBase.Instance.ShowInsert(null);

    }

}
