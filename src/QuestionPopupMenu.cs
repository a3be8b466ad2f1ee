/*
 * A yes/no question popup: Init sets the message, the localised Yes and No labels and one action
 * per answer, and both buttons go through Answer.
 */
using UnityEngine;

public class QuestionPopupMenu : PopupMenu
{
    public UILabel MsgLabel;
    public UILabel YesLabel;
    public UILabel NoLabel;

    private System.Action _ActionOK;
    private System.Action _ActionCancel;

    public void Init(string msg, System.Action eventDelegateOK, System.Action eventDelegateCancel)
    {
        MsgLabel.text = msg;
        YesLabel.text = LangManager.Instance.GetText_tag("YES");
        NoLabel.text = LangManager.Instance.GetText_tag("NO");
        _ActionOK = eventDelegateOK;
        _ActionCancel = eventDelegateCancel;
    }

    /// <summary>
    /// Closes, then calls the answer's action.
    /// </summary>
    public void OnClick_Yes()
    {
        Answer(_ActionOK);
    }

    public void OnClick_No()
    {
        Answer(_ActionCancel);
    }

    void Answer(System.Action action)
    {
        // The click sound plays only while a BaseManager exists.
        if (BaseManager.GetInstance() != null)
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        gameObject.SetActive(false);
        // A null action, such as an unset cancel, only closes the popup.
        if (action != null) action();
    }
}
