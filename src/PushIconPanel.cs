/*
 * Shows or hides the PushIcon object on request; Awake stores this component in the static
 * Instance for other scripts.
 */
using UnityEngine;

/// <summary>
/// 互推图标面板
/// </summary>
public class PushIconPanel : MonoBehaviour
{
    public static PushIconPanel Instance;
    public GameObject PushIcon;

    void Awake()
    {
        Instance = this;
    }

    public void PushClick()
    {
        PushIcon.SetActive(true);
    }

    public void PushIconClose()
    {
        PushIcon.SetActive(false);
    }
}
