/*
 * Shows a short Android toast with an object's text by calling the Java layer through Unity's
 * Android bridge. ToastText takes the current activity from UnityPlayer and its application
 * context. It then posts the creation and display of the toast to the activity's UI thread, where
 * Android toasts must run.
 */
using System;
using UnityEngine;

public class MessageTip : MonoSingleMode<MessageTip>
{
    public MessageTip()
    {
    }

    // Use this for initialization
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public void ToastText(object str)
    {
        //获取当前Activity
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // 调用Android Toast类
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        //获取上下文
        AndroidJavaObject context = jo.Call<AndroidJavaObject>("getApplicationContext");
        //Toast执行内容
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            //转换成Android中的参数
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
            // The duration is read from Toast's LENGTH_SHORT field instead of a literal.
            AndroidJavaObject javaObject = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
            javaObject.Call("show");

        }));
    }
}
