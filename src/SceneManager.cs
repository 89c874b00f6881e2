/*
 * Switches the UI panels that are its direct children, located by the enum value's name. A stack
 * keeps the order they were opened: Open hides the top and shows the new one, while Hide goes back
 * one. Start opens StartPanel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理：界面是它的子物体，名字与枚举相同
/// </summary>
public class SceneManager : MonoSingleMode<SceneManager>
{
    public enum mSceneNameEnum
    {
        StartPanel,
        GamePanel,
        LevelsModePanel,
        ShopPanel,
        GiftPanel,
        EndPanel,
        RevivePanel
    }

    /// <summary>
    /// 打开过的界面，栈顶是当前界面
    /// </summary>
    private Stack<GameObject> mOpenedPanels = new Stack<GameObject>();

    void Start()
    {
        Open(mSceneNameEnum.StartPanel);
    }

    /// <summary>
    /// 隐藏当前界面，打开指定界面
    /// </summary>
    public void Open(mSceneNameEnum name)
    {
        if (mOpenedPanels.Count > 0)
        {
            mOpenedPanels.Peek().SetActive(false);
        }
        // An enum value with no direct child of that name throws here.
        mOpenedPanels.Push(transform.Find(name.ToString()).gameObject);
        mOpenedPanels.Peek().SetActive(true);
    }

    /// <summary>
    /// 隐藏当前界面，回到上一个界面
    /// </summary>
    public void Hide()
    {
        // Needs two panels on the stack: with only one, the Peek after the Pop throws.
        mOpenedPanels.Pop().SetActive(false);
        mOpenedPanels.Peek().SetActive(true);
    }
}
