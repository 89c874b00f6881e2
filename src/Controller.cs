using UnityEngine;

/// <summary>
/// 玩家
/// </summary>
public class Controller : MonoSingleMode<Controller>
{
    private Vector3 mStartPosition;

    void Start()
    {
        mStartPosition = transform.localPosition;
    }

    //回到开始的位置
    public void RestPosition()
    {
        transform.localPosition = mStartPosition;
    }

    /// <summary>
    /// A hit while playing opens RevivePanel, unless a revive's invincibility has CanTrigger false.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (GameDate.GameReady && GameDate.CanTrigger)
        {
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.RevivePanel);
        }
    }
}
