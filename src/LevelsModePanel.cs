/*
 * Level-select panel that exposes itself through a static Instance, holds the locked and unlocked
 * sprites that each level button reads, and wires the back button to hide the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class LevelsModePanel : SceneCtrl
{
    //关卡返回按钮
    private Button BackBtn;
    //初期选关
    private Button Item1;
    //内容物体父物体
    private GameObject Content;

    //单例
    public static LevelsModePanel Instance;


    public Sprite LockImage;
    public Sprite UnLockImage;
    void Awake()
    {
        // Set in Awake so LevelItemClick can read the sprites in its own Start or OnEnable.
        Instance = this;
        Debug.Log("--LevelsModePanel-Awake-");
    }
    void Start()
    {
        BackBtn = transform.gameObject.FindChild<Button>("BackBtn");
        Item1 = transform.gameObject.FindChild<Button>("Item1");
        Content = transform.gameObject.FindChild("Content");
        BindButton(BackBtn, () => { MonoSingleMode<SceneManager>.mInstance.Hide(); }, ButtonAniType.shake);
        BindButton(Item1, () => { }, ButtonAniType.shake);
    }

    void Update()
    {
        
    }
}
