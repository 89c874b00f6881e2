/*
 * Moves the object back and forth between its starting local position and TargetPosition's local
 * position, taking IntervalTime seconds each way at constant speed and repeating forever; the
 * tween is created paused and starts on the first Update.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 设置从本地坐标点到指定坐标点的 间隔时间。固定动画
/// </summary>
public class MoveTarget : MonoBehaviour
{
    public Transform TargetPosition;
    public int IntervalTime;
    Tweener tweener;
    void Start()
    {
        tweener = transform.DOLocalMove(new Vector3(TargetPosition.localPosition.x, TargetPosition.localPosition.y, TargetPosition.localPosition.z), IntervalTime).SetAutoKill(false);
        tweener.SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        tweener.Pause();
    }

    void Update()
    {
        tweener.Play();
    }

}
