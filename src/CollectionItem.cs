using UnityEngine;

/// <summary>
/// One character's slot in the collection: its icon and name once rescued, else locked.
/// </summary>
public class CollectionItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel NameLabel;

    public void Init(int index, bool isOpen)
    {
        Icon.spriteName = isOpen ? "tako_icon_" + index : "tako_icon_lock";
        NameLabel.text = isOpen ? GameManager.Instance.GetTakoName(index) : "?";
    }
}
