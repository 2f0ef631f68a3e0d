using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Abstract class that other popup classes inherit from.
/// It serves two major functions:
/// 1. Expose a few common properties so the PopupManager can do its job.
/// 2. Provide a way to assign an identifier to allow the PopupManager
///    to open popups by ID from anywhere.
/// 
/// There is also one function of the base class: Initialize.
/// It's up to the inheriting classes to call it.
/// </summary>
public abstract class UIPopup : MonoBehaviour
{
    /// <summary>
    /// Used when opening the popup from elsewhere in the code. This is the ID the popup manager looks for when opening a popup.
    /// </summary>
    public UIPopupID PopupId;

    /// <summary>
    /// Optional close button.
    /// If assigned, calls OnCloseButtonClick() when it is clicked.
    /// Can be left null if you don't want a close button.
    /// </summary>
    [SerializeField]
    protected Button CloseButton;

    /// <summary>
    /// The manager matches popups by this value, not by reference or PopupId, so distinct popups
    /// need distinct values.
    /// </summary>
    public int Identifier { get { return _identifier; } set { _identifier = value; } }

    public bool IsInitialized { get; private set; }

    int _identifier;

    /// <summary>
    /// Initialize the button listener.
    /// Should be called in the deriving classes when all components are alive.
    /// Will only work if called after the components in the inheriting class are awake.
    /// </summary>
    public virtual void Initialize()
    {
        // OnShow checks this flag, so a popup its subclass already initialized is not initialized
        // again when shown.
        IsInitialized = true;

        if (CloseButton != null)
            CloseButton.onClick.AddListener(OnCloseButtonClick);
    }

    /// <summary>
    /// Called when the popup is to be shown.
    /// May initialize the popup if it has not been initialized.
    /// </summary>
    public virtual void OnShow()
    {
        // Lazy initialization happens here, after the manager has activated the popup's
        // GameObject.
        if (!IsInitialized)
            Initialize();
    }

    /// <summary>
    /// Called when the popup is to be hidden (not closed).
    /// </summary>
    public virtual void OnHide()
    {
    }

    /// <summary>
    /// Called just before the popup is to be closed.
    /// Derived classes can override this to provide custom behavior when
    /// the popup is closed.
    /// </summary>
    public virtual void OnClose()
    {
    }

    /// <summary>
    /// Convenience function for enabling/disabling the close button.
    /// </summary>
    /// <param name="state">Set to true to enable, false to disable.</param>
    public void SetCloseButtonActiveState(bool state)
    {
        if (CloseButton != null)
            CloseButton.gameObject.SetActive(state);
    }

    #region Button Event Handlers

    protected virtual void OnCloseButtonClick()
    {
        // Closing goes through the manager so the popup queued beneath this one is shown again.
        MonoBehaviourSingleton<UIPopupManager>.Instance.ClosePopup(this);
    }

    #endregion
}
