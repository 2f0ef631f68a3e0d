/// <summary>
/// Popup ids: two test popups at -1 and -2, and real popups numbered from 0.
/// </summary>
public enum UIPopupID
{
    TestPopup1 = -1,
    TestPopup2 = -2,

    SettingsPopup = 0,
    PausePopup,
    RevivePopup,
}
