using UnityEngine;

/// <summary>
/// A popup of pages, one shown at a time, switched by its tab toggles.
/// </summary>
public class ToogleTapPopupMenu : PopupMenu
{
    public GameObject[] itemList;
    protected int _TapIndex;

    public virtual void Init(int index)
    {
        _TapIndex = index;
    }

    /// <summary>
    /// A toggle turned on opens its page.
    /// </summary>
    public void SetToggle(bool on, int index)
    {
        if (on)
            Init(index);
    }
}
