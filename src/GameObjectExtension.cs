using UnityEngine;

/// <summary>
/// 按名字查找子物体
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// The first descendant of that name at any depth, active or not; null when none.
    /// </summary>
    public static GameObject FindChild(this GameObject gameObject, string name)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject child = gameObject.transform.GetChild(i).gameObject;
            GameObject found = child.name == name ? child : child.FindChild(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T FindChild<T>(this GameObject gameObject, string name) where T : Component
    {
        GameObject child = gameObject.FindChild(name);
        return child == null ? null : child.GetComponent<T>();
    }
}
