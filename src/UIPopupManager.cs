using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Manages popups. One popup can be open at a time, and new ones are added
/// on top of them so they can be hidden and shown again. This manager is global
/// and can be accessed via a singleton.
/// </summary>
public class UIPopupManager : MonoBehaviourSingleton<UIPopupManager>
{
    /// <summary>
    /// Saved state of a queued popup, restored when it returns to the top.
    /// </summary>
    public struct PopupInfo
    {
        public UIPopup Popup;
        public bool ShowBackground;
    }

    public event Action<UIPopupID> OnPopupOpening;

    /// <summary>
    /// The currently shown popup. Null if no popup is shown.
    /// </summary>
    public UIPopup CurrentPopup { get; private set; }

    public bool AnyPopupOpen
    {
        get
        {
            return CurrentPopup != null;
        }
    }

    /// <summary>
    /// The depth step of each popup created.
    /// </summary>
    [SerializeField]
    private int panelDepth = 50;


    [SerializeField]
    private GameObject _popupBg;
    [SerializeField]
    private GameObject _clickCatcher;

    /// <summary>
    /// The stack of queued popups.
    /// CurrentPopup is added to the stack once a new popup is opened.
    /// </summary>
    private List<PopupInfo> _popupStack = new List<PopupInfo>();

    //PopupIdentifierID
    private int _popupIdentifier = 0;

    #region Public methods

    /// <summary>
    /// The cast throws if the popup opened for this ID is not a T.
    /// </summary>
    public void OpenPopup<T>(UIPopupID popupId, Action<T> onSuccess, bool closeCurrent = true, bool showBackground = true) where T : UIPopup
    {
        OpenPopup(popupId, delegate(UIPopup popup)
            {
                if (onSuccess != null)
                    onSuccess((T)popup);
            }, closeCurrent, showBackground);
    }

    /// <summary>
    /// Opens a popup.
    /// </summary>
    /// <param name="popupId">The ID of the popup to open.</param>
    /// <param name="onSuccess">Action to do when popup has opened. Can be null.</param>
    /// <param name="closeCurrent">Not used; the current popup is always queued.</param>
    /// <param name="showBackground">Show background when the popup is open.</param>
    public void OpenPopup(UIPopupID popupId, Action<UIPopup> onSuccess, bool closeCurrent = true, bool showBackground = true)
    {
        // Listeners are notified before the duplicate check, so they fire even when the request is
        // ignored.
        if (OnPopupOpening != null)
            OnPopupOpening(popupId);

        // Requesting the ID already on top does nothing, and onSuccess is not called.
        if (CurrentPopup != null && popupId == CurrentPopup.PopupId)
        {
            Debug.Log("打开重复的UIpopupID---》" + popupId);
		    return;	
        }

        GetPopup(popupId, delegate(UIPopup popup)
            {
                // The current popup is queued with its background state so closing the new one can
                // restore both.
                if (AnyPopupOpen)
                {
                    // Add popup to queue.
                    _popupStack.Add(new PopupInfo() { Popup = CurrentPopup, ShowBackground = _popupBg.activeSelf });
                }

                DisplayPopup(popup, showBackground);

                // This can be useful if you need to position the popup right away.
                if (onSuccess != null)
                    onSuccess(popup);
            }
        );
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    private void DisplayPopup(UIPopup popup, bool showBackground)
    {
        // The GameObject is activated before OnShow so the components are awake when Initialize
        // runs; CurrentPopup is set last.
        popup.gameObject.SetActive(true);
        _popupBg.SetActive(showBackground);
        _clickCatcher.SetActive(true);

        SetDepth(popup);

        popup.OnShow();
        CurrentPopup = popup;
    }

    /// <summary>
    /// Closes the specified popup.
    /// </summary>
    /// <param name="popup">The popup to close.</param>
    public void ClosePopup(UIPopup popup)
    {
        if (popup == null)
            return;

        if (CurrentPopup != null && popup.Identifier == CurrentPopup.Identifier)
        {
            var currentPopup = CurrentPopup;
            // Cleared first so AnyPopupOpen is false while the popup is torn down.
            CurrentPopup = null;

            DoClosePopup(currentPopup);

            // Reopen previous popup
            if (_popupStack.Count > 0)
            {
                // The most recently queued popup comes from the end of the list and is shown with
                // its saved background setting.
                var lastPopup = _popupStack[_popupStack.Count - 1];
                _popupStack.RemoveAt(_popupStack.Count - 1);

                DisplayPopup(lastPopup.Popup, lastPopup.ShowBackground);
            }
        }
        else if (_popupStack.Exists(info => info.Popup.Identifier == popup.Identifier))
        {
            // Not currently being shown
            // Remove it from the stack
            _popupStack.RemoveAll(info => info.Popup.Identifier == popup.Identifier);
            // A popup closed from the queue gets OnClose but not OnHide.
            popup.OnClose();
            popup.gameObject.SetActive(false);

            
            GameObject.Destroy(popup.gameObject);
        }
        else
        {
            // Trying to close a popup that isn't opened.
            Debug.Log("Trying to close popup that isn't shown or queued. That shouldn't happen.\nPopup ID: " + popup.Identifier);
        }
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    private void DoClosePopup(UIPopup popup)
    {
        // DisplayPopup turns these back on if a queued popup is reopened.
        _popupBg.SetActive(false);
        _clickCatcher.SetActive(false);

        if (popup != null)
        {
            popup.OnHide();
            popup.OnClose();
            popup.gameObject.SetActive(false);
            GameObject.Destroy(popup.gameObject);
        }
    }

    public bool IsPopupOpen(UIPopupID popupId)
    {
        // True only for the popup on top; queued popups with this ID do not count.
        return AnyPopupOpen && CurrentPopup.PopupId == popupId;
    }

    #endregion


    void GetPopup(UIPopupID popupId, Action<UIPopup> onSuccess)
    {
    }

    private void SetDepth(UIPopup popup)
    {
        var _panelManagerDepth = _popupStack.Count * panelDepth + 6;
    }
}
