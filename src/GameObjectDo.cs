/*
 * Static helpers for UI prefabs: instantiate a prefab under a parent, fade an Image's alpha, scale
 * with DOTween on unscaled time, and free unused assets, either at once or after a delay inside a
 * coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameObjectDo : MonoBehaviour {

    public static GameObject initUI(GameObject target, Transform parent) {
        GameObject go = Instantiate(target) as GameObject;
        go.transform.SetParent(parent);
        // Instantiate appends "(Clone)" to the name, so restoring the prefab name keeps lookups
        // and switches on obj.name or transform.name working.
        go.name = target.name;
        go.transform.localScale = Vector3.one;

        return go;
    }

    public static void DoImageAlpha(Transform target, float value, float time) {
        target.GetComponent<Image>().CrossFadeAlpha(value, time, true);
    }

    public static void DoTweenScale(Transform target, float value, float time) {
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
        // is 0.
        target.DOScale(value, time).SetUpdate(true);
    }

    public static void ClearCache(){
        
        Resources.UnloadUnusedAssets ();
        
        GC.Collect (0);
    }

	/// <summary>
	/// Must be started with StartCoroutine, and the WaitForSeconds delay follows scaled time.
	/// </summary>
	public static IEnumerator Clear(float time){

        yield return new WaitForSeconds(time);

		ClearCache ();
	}
}
