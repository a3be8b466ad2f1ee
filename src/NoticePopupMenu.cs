/*
 * A one-button notice popup: Init sets the message, the localised OK label and an optional action
 * run once the popup closes.
 */
using UnityEngine;

public class NoticePopupMenu : PopupMenu
{
    public UILabel MsgLabel;
    public UILabel OkLabel;

    private System.Action _Action;

    public void Init(string msg, System.Action action)
    {
        MsgLabel.text = msg;
        OkLabel.text = LangManager.Instance.GetText_tag("OK");
        _Action = action;
    }

    /// <summary>
    /// Closes, then calls the action.
    /// </summary>
    public void OnClick_OK()
    {
        if (BaseManager.GetInstance() != null)
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        // Deactivating runs PopupMenu's OnDisable, which drops the popup from PopupMenuManager's
        // open list.
        gameObject.SetActive(false);
        if (_Action != null) _Action();
    }
}
