/*
 * Extension helpers for GameObject, MonoBehaviour and Transform. They provide two log shortcuts
 * and a lookup that returns the first MonoBehaviour assignable to T, which also works for
 * interfaces. GetPerent walks recursively up to the top-most ancestor.
 */
using UnityEngine;

static class MyExtensions
{
    public static void ShowHellow(this GameObject gameobj)
    {
        Debug.Log("Hellow ");
    }

    public static void ShowHellow(this GameObject gameobj, string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Components are checked in GetComponents order, and the method returns null when none
    /// matches.
    /// </summary>
    public static T GetComponent2<T>(this GameObject obj) where T : class
    {
        MonoBehaviour[] components = obj.GetComponents<MonoBehaviour>();
        T found = null;
        foreach (MonoBehaviour m in components)
            if (m is T)
            {
                found =  m as T;
                break;
            }
        return found;
    }

    public static Transform GetPerent(this Transform tr)
    {
        if (tr.parent == null)
            return tr;

        return GetPerent(tr.parent);
    }

    public static T GetComponent2<T>(this MonoBehaviour behaviour) where T : class
    {

        return GetComponent2<T>(behaviour.gameObject);
    }

}
