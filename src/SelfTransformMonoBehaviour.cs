using UnityEngine;

public class SelfTransformMonoBehaviour : MonoBehaviour
{
    private Transform _transform;
    public  Transform SelfTransform
    {
        get
        {
            // Transform is cached on first access; ?? checks C# null, not Unity's destroyed-object
            // null.
            return _transform ?? (_transform = transform);
        }
    }

    /// <summary>
    /// Public Start here is hidden by any Start a subclass declares; SelfTransform fills the cache
    /// on its own either way.
    /// </summary>
    public void Start()
    {
        if(_transform == null)
        {
            _transform = transform;
        }
    }
}

/// <summary>
/// シングルトン基底
/// </summary>
/// <example>
/// // My Cache クラス作成例
/// using UnityEngine;
/// using System;
/// using System.Collections;
/// using System.Collections.Generic;
/// 
/// public class MyCache : SingletonObject < MyCache > {
/// 
/// }
/// </example>
public class SingletonObject<T> where T : class, new()
{
    /// <summary>
    /// Created eagerly at type load; the null check covers only a later reset of the field.
    /// </summary>
    private static T _instance = new T();
    public static T Instance
    {
        get
        {
            var instance = _instance;

            if (instance == null)
            {
                instance = new T();
                _instance = instance;
            }

            return instance;
        }
    }
}
