using UnityEngine;

/// <summary>
/// Base of the popups: an open popup stands in PopupMenuManager's open list, which the back key
/// reads.
/// </summary>
public class PopupMenu : MonoBehaviour
{
    [SerializeField]
    private Pop_Attr Attribute = Pop_Attr.NONE;

    protected virtual void OnEnable()
    {
        PopupMenuManager.Instance.AddPopup(gameObject);
    }

    protected virtual void OnDisable()
    {
        if (PopupMenuManager.Instance != null)
            PopupMenuManager.Instance.RemovePopup(gameObject);
    }

    public Pop_Attr GetAttribute()
    {
        return Attribute;
    }

    /// <summary>
    /// The back key's answer for a NONE_HIDE popup.
    /// </summary>
    public virtual void ProcessingNoneHideECS()
    {
    }
}
