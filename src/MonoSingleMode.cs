using UnityEngine;

/// <summary>
/// 场景单例：mInstance 是场景中的 T，醒来时记下，未醒来时首次使用再查找
/// </summary>
public class MonoSingleMode<T> : MonoBehaviour where T : MonoSingleMode<T>
{
    private static T _instance;

    public static T mInstance
    {
        get
        {
            // A subclass with its own Awake hides this one, so its instance is found on first use.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = (T)this;
    }
}
