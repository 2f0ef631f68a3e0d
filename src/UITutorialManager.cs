/*
 * Shows one tutorial overlay at a time. Each overlay is a prefab loaded by ID from Resources and
 * placed under a shared root that is created on first use. Clicking the overlay's Button destroys
 * the overlay and runs the callback stored for it. Clear removes both the overlay and the root.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UITutorialManager : MonoBehaviourSingleton<UITutorialManager>
{
    Transform _baseRoot;
    public Transform _tutorialTransform;

    string _rootPath = "UI/Tutorial/TutorialRoot";
    string _tutorialPath = "UI/Tutorial/";

    private void Start()
    {
    }

    /// <summary>
    /// 退回OnCLick，这个函数只是为了兼容现有教程代码
    /// </summary>
    public void LoadTutorial(string tutorialID,Button.ButtonClickedEvent OnClick)
    {
        // Wraps the button event in an Action so both overloads share one loading path.
        LoadTutorial(tutorialID, () => 
        {
            OnClick.Invoke();
        });

    }

    event Action TutorialEvent;
    public void LoadTutorial(string tutorialID,Action OnClick)
    {
        // An overlay still shown is replaced by the new one.
        if(_tutorialTransform != null)
            DestroyTutorial();
        LoadBaseRoot();
        // This replaces any earlier callback, so only the newest overlay's action runs.
        TutorialEvent = OnClick;
        Transform prefab = Resources.Load<Transform>(_tutorialPath + tutorialID);
        _tutorialTransform = prefab != null ? UnityEngine.Object.Instantiate<Transform>(prefab) : null;

        if (_tutorialTransform != null)
        {
            _tutorialTransform.SetParent(_baseRoot, false);
            // Only the first Button found in the overlay's hierarchy is wired to ActionTutorial.
            _tutorialTransform.GetComponentInChildren<Button>().onClick.AddListener(ActionTutorial);
        }
        else
        {
            Debug.LogError(tutorialID + " is not a valid id!");
        }
    }

    void LoadBaseRoot()
    {
        if (_baseRoot == null)
        {
            _baseRoot = UnityEngine.Object.Instantiate<Transform>(Resources.Load<Transform>(_rootPath));
        }
    }

    public void ActionTutorial()
    {
        DestroyTutorial();
        if(TutorialEvent != null)
        {
            TutorialEvent();
        }
    }

    public void DestroyTutorial()
    {
        UnityEngine.Object.Destroy(_tutorialTransform.gameObject);
    }

    public void Clear()
    {
        if(_tutorialTransform != null)
            DestroyTutorial();
        if (_baseRoot)
        {
            UnityEngine.Object.Destroy(_baseRoot.gameObject);
            // Resetting the root lets LoadBaseRoot create a fresh one on the next load.
            _baseRoot = null;
        }
    }
}
