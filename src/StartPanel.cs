/*
 * Main menu that starts endless or classic mode, opens the shop and gift screens, and toggles
 * background music. Awake finds the gold and revive labels and sets the music button's sprite from
 * the stored switch. Start finds and binds the buttons. OnEnable refreshes gold, revives and high
 * score on each showing and depends on Awake having filled the label fields.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 开始界面UI
/// </summary>
public class StartPanel : SceneCtrl
{

    #region  需要获取的界面
    private Button EndlessModeBtn;
    private Button ClassicModeBtn;
    private Button StartPanelShopBtn;
    private Button StartPanelGiftBtn;
    /// <summary>
    /// Index 0 is shown while music is on and index 1 while off, so at least two sprites are
    /// needed.
    /// </summary>
    public Sprite[] BgmSprite;
    private Button SwitchSoundBtn;

    private Text StartPanelGoldText;
    private Text StartPanelReviveCountText;

    #endregion

    /// <summary>
    /// 获取需要的面板
    /// </summary>
    void Awake()
    {

        StartPanelGoldText = gameObject.FindChild<Text>("StartPanelGoldText");
        StartPanelReviveCountText = gameObject.FindChild<Text>("StartPanelReviveCountText");
        if (AudioManager.MusicSwitch == true)
        {
            transform.Find("SwitchSoundBtn").GetComponent<Image>().sprite = BgmSprite[0];
        }
        else
        {
            transform.Find("SwitchSoundBtn").GetComponent<Image>().sprite = BgmSprite[1];
        }
    }

    public void BgmSwitch()
    {
        // The MusicSwitch setter also resets the volume of existing music sources, so the toggle
        // is heard immediately.
        AudioManager.MusicSwitch = !AudioManager.MusicSwitch;
        if (AudioManager.MusicSwitch == true)
        {
            transform.Find("SwitchSoundBtn").GetComponent<Image>().sprite = BgmSprite[0];
        }
        else
        {
            transform.Find("SwitchSoundBtn").GetComponent<Image>().sprite = BgmSprite[1];
        }
        Debug.Log("声音是否打开" + AudioManager.MusicSwitch);

    }

    /// <summary>
    /// 绑定按钮
    /// </summary>
    void Start()
    {

        EndlessModeBtn = gameObject.FindChild<Button>("EndlessModeBtn");
        ClassicModeBtn = gameObject.FindChild<Button>("ClassicModeBtn");
        SwitchSoundBtn = gameObject.FindChild<Button>("SwitchSoundBtn");
        StartPanelShopBtn = gameObject.FindChild<Button>("StartPanelShopBtn");
        StartPanelGiftBtn = gameObject.FindChild<Button>("StartPanelGiftBtn");
        BindButton(SwitchSoundBtn, () =>
        {
            BgmSwitch();
        }, ButtonAniType.shake);
        BindButton(EndlessModeBtn, () =>
        {
            Debug.Log("切换GamePanel");
            // Moves to the next background track. The mode flag is then set before Open, so it is
            // already in place when the next panel opens.
            AudioManager.Instance.SwichBackGroundMusic();
            GameDate.IsEndLessMode = true;
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.GamePanel);
            // Both mode buttons close the push icon, while OnEnable here calls PushClick each time
            // the menu reappears.
            PushIconPanel.Instance.PushIconClose();

        }, ButtonAniType.shake);
        BindButton(ClassicModeBtn, () =>
        {
            AudioManager.Instance.SwichBackGroundMusic();
            GameDate.IsEndLessMode = false;
            Debug.Log("切换LevelsModePanel");
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.LevelsModePanel);
            PushIconPanel.Instance.PushIconClose();
        }, ButtonAniType.shake);
        BindButton(StartPanelShopBtn, () =>
        {
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.ShopPanel);
        }, ButtonAniType.shake);
        BindButton(StartPanelGiftBtn, () =>
        {
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.GiftPanel);
        }, ButtonAniType.shake);
    }

    private void OnEnable()
    {
        StartPanelGoldText.text = GameDate.GoldCoin.ToString();
        StartPanelReviveCountText.text = GameDate.CanReviveCount.ToString();
        // The high-score label is looked up on every enable instead of being cached in Awake.
        gameObject.FindChild<Text>("StartPanelHighScoreText").text = "历史最高分:" + GameDate.HighScore.ToString();
        PushIconPanel.Instance.PushClick();
    }

    // Update is called once per frame
    void Update()
    {
  
    }

}
