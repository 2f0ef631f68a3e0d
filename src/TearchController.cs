/*
 * Shows this object and plays the swipe state on its Animator that matches a TutorialType. It can
 * also hide the object, or destroy it after calling PlayData.CheckTearcher.
 */
using UnityEngine;
using Rallefen.Utils.Singleton;

public class TearchController : MonoBehaviourSingleton<TearchController>
{
    private Animator tearch;

    public void PlayTearchAnimator(TutorialType type)
    {
        // The Animator is looked up again on every call; a type other than the four swipes leaves
        // the object unchanged.
        tearch = this.transform.GetComponent<Animator>();
        switch (type)
        {
            case TutorialType.SwipDown:
                // These strings must match the Animator's state names exactly, spaces included.
                string stateName = "Swip Down";
                CheckTearchShow(true);
                tearch.Play(stateName);
                break;
            case TutorialType.SwipUp:
                stateName = "Swip Up";
                CheckTearchShow(true);
                tearch.Play(stateName);
                break;
            case TutorialType.SwipLeft:
                stateName = "Swip Left";
                CheckTearchShow(true);
                tearch.Play(stateName);
                break;
            case TutorialType.SwipRight:
                stateName = "Swip Right";
                CheckTearchShow(true);
                tearch.Play(stateName);
                break;
            default:
                break;
        }
    }

    public void CheckTearchShow(bool show)
    {
        this.transform.gameObject.SetActive(show);
    }

    public void DestroyTearch()
    {
        PlayData.CheckTearcher();
        // PlayData.CheckTearcher runs before the object is queued for destruction.
        Destroy(this.transform.gameObject);
    }
}
