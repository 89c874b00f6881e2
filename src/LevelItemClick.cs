/*
 * Makes a level button show its lock state and act on it. The level index comes from the object's
 * name, which LevelItemController sets to "Item" plus a zero-based number, and
 * GameDate.GetUnlockLevel returning "1" marks the level unlocked. The lock state is redrawn on
 * Start and on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItemClick : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Click);
        RefeshLockState();
    }


    void Update()
    {

    }

    void Awake()
    {

    }
    void OnEnable()
    {
        RefeshLockState();
        Debug.Log("--LevelItemClick--OnEnable--");
    }


    /// <summary>
    /// 进入选择的关卡
    /// </summary>
    public void Click()
    {
        // For "Item3", level 3 is selected and 4 becomes the level to unlock; int.Parse throws if
        // the name has any other form.
        string levelIndex = transform.name.Replace("Item", string.Empty);
        GameDate.CurrentSeclectLevel = int.Parse(levelIndex);
        GameDate.NextUnlockLevel = int.Parse(levelIndex) + 1;
        if (GameDate.GetUnlockLevel(int.Parse(levelIndex)) == "1")
        {
            Debug.Log("已解锁关卡");
            MonoSingleMode<LevelsManage>.mInstance.ReadLevelConfig(int.Parse(levelIndex));
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.GamePanel);
        }
        else
        {
            Debug.Log("没有解锁关卡");
        }
    }
    /// <summary>
    /// 刷新关卡是否锁住了
    /// </summary>
    public void RefeshLockState()
    {
        string levelIndex = transform.name.Replace("Item",string.Empty);
        if (GameDate.GetUnlockLevel(int.Parse(levelIndex)) == "1")
        {
            GetComponent<Image>().sprite = LevelsModePanel.Instance.UnLockImage;
            // The first child is shown only for unlocked levels; the sprites come from
            // LevelsModePanel.Instance, which must already be set.
            transform.GetChild(0).gameObject.SetActive(true);
            Debug.Log("--UnLockImage--");
        }
        else
        {
            GetComponent<Image>().sprite = LevelsModePanel.Instance.LockImage;
            transform.GetChild(0).gameObject.SetActive(false);
            Debug.Log("--LockImage--");
        }
    }
}
