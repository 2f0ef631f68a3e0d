/*
 * Keeps a cached reference to this component's GameObject, filled on the first SelfTransform read
 * or at Start, so later reads return the stored reference.
 */
using UnityEngine;

public class CacheGameObjectMonoBehaviour : MonoBehaviour
{
    GameObject _cacheGameObject;
    public GameObject SelfTransform
    {
        get { return _cacheGameObject ?? (_cacheGameObject = gameObject); }
    }
    public void Start()
    {
        if (_cacheGameObject == null)
        {
            _cacheGameObject = gameObject;
        }
    }
}
