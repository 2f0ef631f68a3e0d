/*
 * Runs the tutorial in response to trigger volumes. A StartTutorial trigger begins it only while
 * the stored "StartTutorial" flag is still true, which it is by default on first run, and sets the
 * tutorial state and UI. While IsTutorial is set, a step trigger ramps time down to a stop and
 * plays its hint animation. ActionTutorial then checks the player's input against that step and,
 * on a match, restores time and hides the hint. EndTutorial stores false, so later runs skip the
 * tutorial.
 */
using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviourSingleton<TutorialManager>
{
    /// <summary>
    /// It keeps the last step after a match, so the same input keeps returning true until the next
    /// trigger changes it.
    /// </summary>
    TutorialType _currenTutorialType;
    public bool IsTutorial;

    public void ApplyTutorial(TutorialType type)
    {
        if (type == TutorialType.StartTutorial)
        {
            if (LocalDataBase.GetBool("StartTutorial", true))
            {
                StartTutorial();
            }
        }
        else if (IsTutorial)
        {
            if (type == TutorialType.EndTutorial)
            {
                IsTutorial = false;
                GameController.Instance.EndTutorial();
                // Persisting false makes later StartTutorial triggers do nothing.
                LocalDataBase.SetBool("StartTutorial", false);
                TearchController.Instance.DestroyTearch();
                GameUIController.Instance.CheckUI(true);
                GameUIController.Instance.initToolCd(true);
            }
            else
            {
                StartCoroutine(SlowTime());
                _currenTutorialType = type;
                TearchController.Instance.PlayTearchAnimator(_currenTutorialType);
            }
        }
    }

    void StartTutorial()
    {
        IsTutorial = true;
        GameController.Instance.SetState(GameState.GameTutorial);
        GameUIController.Instance.ShowTearchUI();
        GameUIController.Instance.CheckUI(false);
    }

    IEnumerator SlowTime()
    {
        float time = Time.unscaledTime;
        while (Time.timeScale > Mathf.Epsilon)
        {
            // The Lerp parameter is elapsed unscaled time × 3, so timeScale is 0.4 after 0.2 s and
            // reaches 0 at about 0.33 s, where the loop ends. Unscaled time is used because scaled
            // time would itself slow down along with the ramp.
            Time.timeScale = Mathf.Lerp(1, 0, (Time.unscaledTime - time) * 3);
            yield return null;
        }
    }

    public bool ActionTutorial(InputType inputType)
    {
        bool result = false;
        switch (inputType)
        {
            case InputType.SwipeUp:
                result = _currenTutorialType == TutorialType.SwipUp;
                break;
            case InputType.SwipeDown:
                result = _currenTutorialType == TutorialType.SwipDown;
                break;
            case InputType.SwipeLeft:
                result = _currenTutorialType == TutorialType.SwipLeft;
                break;
            case InputType.SwipeRight:
                result = _currenTutorialType == TutorialType.SwipRight;
                break;
            // A single tap never matches any step.
            case InputType.FingerTap:
                break;
            case InputType.FingerDoubleTap:
                result = _currenTutorialType == TutorialType.DoubleTap;
                break;
            default:
                break;
        }
        if(result)
        {
            // Time is restored before StopAllCoroutines halts the ramp, so the ramp can no longer
            // lower timeScale on the next frame.
            Time.timeScale = 1;
            StopAllCoroutines();
            TearchController.Instance.CheckTearchShow(false);
        }
        return result;
    }
   
}
