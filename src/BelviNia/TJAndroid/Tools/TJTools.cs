/*
 * Puts text on the clipboard through GUIUtility.systemCopyBuffer, reached as TJTools.Instance.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Tools
{
    /// <summary>
    /// 工具
    /// </summary>
    public class TJTools : MonoSingleton<TJTools>
    {
        //复制到剪贴板
        public void CopyString(string text)
        {
            GUIUtility.systemCopyBuffer = text;
        }
    }
}
