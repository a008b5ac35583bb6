using UnityEngine;

/// <summary>
/// Base of the scene's single components. Single finds the instance, also while its object is
/// inactive, and finds the new one after the scene reloads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _single;

    public static T Single
    {
        get
        {
            // A destroyed instance compares equal to null, so a reloaded scene is searched again.
            if (_single == null)
            {
                _single = FindObjectOfType<T>(true);
            }
            return _single;
        }
    }

    /// <summary>
    /// Like Single, but makes the instance on a new object when the scene has none.
    /// </summary>
    public static T InitSingle
    {
        get
        {
            if (Single == null)
            {
                _single = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _single;
        }
    }

    protected virtual void OnDestroy()
    {
        if (_single == this)
        {
            _single = null;
        }
    }
}
