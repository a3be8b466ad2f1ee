using UnityEngine;

/// <summary>
/// The shop: one page a tab. Its item buttons call ShopManager.ProcessingPurchase with the item's
/// index.
/// </summary>
public class ShopPopupMenu : PopupMenu
{
    public GameObject[] TabPages;

    public void Init(int tabIndex)
    {
        for (int i = 0; i < TabPages.Length; i++)
        {
            TabPages[i].SetActive(i == tabIndex);
        }
    }
}
