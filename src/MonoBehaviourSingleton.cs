/*
 * Instance returns the cached T, otherwise the first T found in the scene, otherwise a new
 * GameObject named after T with T added. Awake caches only the first instance, so later copies
 * stay alive but are not returned. Unity's == null treats a destroyed instance as missing, so a
 * new one is found or created.
 */
using UnityEngine;

/// <summary>
/// UnityEngineのSingleton基底
/// 
/// 使用方法
/// (1) 継承する
/// (2) Reset() にて \"gameObject.name = typeof(T).Name;\" を必ず追加する
///     &#64;HideInInspector を同時に追加しておくと良い
/// 
/// </summary>
/// <example>
/// ~~~
/// public sealed class XXXXX : MonoBehaviourSingleton<XXXXX> {}
/// ~~~
/// </example>
public class MonoBehaviourSingleton<T> : MonoBehaviour
    where T : MonoBehaviourSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
            }

            if (_instance == null)
            {
                GameObject obj = new GameObject();

                obj.AddComponent(typeof(T));

                obj.name = typeof(T).Name;

                _instance = (T)obj.GetComponent(typeof(T));
            }
            return _instance;
        }
    }

    protected void Awake()
    {
        if (_instance == null)
        {
            _instance = GetComponent<T>();
        }
    }
}
