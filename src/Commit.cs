/*
 * Shows both transition overlays for one second: CommitShow starts a coroutine that turns
 * EndPanelCommit and RevivePanelCommit on, waits a second, then turns both off. Awake stores the
 * component in the static instance field.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 过场动画：结束界面和复活界面打开时显示一秒
/// </summary>
public class Commit : MonoBehaviour
{
    public static Commit instance;
    public GameObject EndPanelCommit;
    public GameObject RevivePanelCommit;

    void Awake()
    {
        instance = this;
    }

    public void CommitShow()
    {
        StartCoroutine(CommitAni());
    }

    IEnumerator CommitAni()
    {
        EndPanelCommit.SetActive(true);
        RevivePanelCommit.SetActive(true);
        yield return new WaitForSeconds(1f);
        EndPanelCommit.SetActive(false);
        RevivePanelCommit.SetActive(false);
    }
}
