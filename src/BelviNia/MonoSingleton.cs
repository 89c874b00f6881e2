/*
 * Gives each subclass T one shared instance: Instance takes the first T that FindObjectOfType
 * finds, or else adds a T to a new GameObject named after T, and caches it.
 */
using UnityEngine;

namespace BelviNia
{
    /// <summary>
    /// 单例：场景中没有时，首次使用在自己的物体上创建
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}
