/*
 * Turns the Trail object on or off, reached through the MonoSingleMode instance.
 */
using UnityEngine;

/// <summary>
/// 拖尾
/// </summary>
public class TrailControler : MonoSingleMode<TrailControler>
{
    public GameObject Trail;

    public void ShowTrail()
    {
        Trail.SetActive(true);
    }

    public void HideTrail()
    {
        Trail.SetActive(false);
    }
}
