using UnityEngine;
using Rallefen.Utils.Singleton;

public class TearchController : MonoBehaviourSingleton<TearchController>
{
    private Animator tearch;

    /// <summary>
    /// Only the four swipe types show the tutorial; any other type leaves the object unchanged. The
    /// state names, spaces included, must match the Animator.
    /// </summary>
    public void PlayTearchAnimator(TutorialType type)
    {
        tearch = this.transform.GetComponent<Animator>();
        switch (type)
        {
            case TutorialType.SwipDown:
                string action1 = "Swip Down";
                CheckTearchShow(true);
                tearch.Play(action1);
                break;
            case TutorialType.SwipUp:
                action1 = "Swip Up";
                CheckTearchShow(true);
                tearch.Play(action1);
                break;
            case TutorialType.SwipLeft:
                action1 = "Swip Left";
                CheckTearchShow(true);
                tearch.Play(action1);
                break;
            case TutorialType.SwipRight:
                action1 = "Swip Right";
                CheckTearchShow(true);
                tearch.Play(action1);
                break;
            default:
                break;
        }
    }

    public void CheckTearchShow(bool show)
    {
        this.transform.gameObject.SetActive(show);
    }

    /// <summary>
    /// Calls PlayData.CheckTearcher before this object is destroyed.
    /// </summary>
    public void DestoryTearch()
    {
        PlayData.CheckTearcher();
        Destroy(this.transform.gameObject);
    }
}
