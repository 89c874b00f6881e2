/*
 * Turns the ReviveSprite object on or off; other scripts reach it through the MonoSingleMode
 * instance.
 */
using UnityEngine;

/// <summary>
/// 复活后的护盾
/// </summary>
public class ReviveControler : MonoSingleMode<ReviveControler>
{
    public GameObject ReviveSprite;

    public void ShowReviveSprite()
    {
        ReviveSprite.SetActive(true);
    }

    public void HideReviveSprite()
    {
        ReviveSprite.SetActive(false);
    }
}
