using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 按钮动画类型
/// </summary>
public enum ButtonAniType
{
    shake
}

/// <summary>
/// 界面基类
/// </summary>
public class SceneCtrl : MonoBehaviour
{
    /// <summary>
    /// 绑定按钮：点击时播放按钮动画并执行 action
    /// </summary>
    public void BindButton(Button button, UnityAction action, ButtonAniType aniType)
    {
        button.onClick.AddListener(() =>
        {
            if (aniType == ButtonAniType.shake)
            {
                // A short shake: 10 degrees and back in 0.1s.
                button.transform.DORotate(new Vector3(0, 0, 10), 0.05f).SetLoops(2, LoopType.Yoyo);
            }
            action();
        });
    }
}
