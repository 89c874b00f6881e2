/*
 * Scales the object uniformly to mScale over mScaleTime seconds and back, linearly and forever;
 * with mScale 1.5 and mScaleTime 2, it reaches 1.5 after 2 s and returns to its start scale 2 s
 * later.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// Scale youyu.
/// 固定脚本，设置游戏物体大小，到指定时间，物体变大到指定的倍数
/// </summary>
public class ScaleYouyu : MonoBehaviour
{
    public float mScale;
    public float mScaleTime;
    Tweener tweener;
    void Start()
    {
        tweener = transform.DOScale(new Vector3(mScale, mScale, mScale), mScaleTime).OnComplete(() =>
        {
        }).SetAutoKill(false);
        tweener.SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        tweener.Pause();
    }
    void Update()
    {
        tweener.Play();
    }
}
