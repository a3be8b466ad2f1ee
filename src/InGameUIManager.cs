using UnityEngine;

/// <summary>
/// The game scene's buttons and notices.
/// </summary>
public class InGameUIManager : Singleton<InGameUIManager>
{
    public UIButton[] Buttons;
    public GameObject ReadyGoRazer;
    public GameObject RemainPopupMenu;

    /// <summary>
    /// The ready-go notice of the laser.
    /// </summary>
    public void ActiveReadyGoRazer(bool isShow)
    {
        ReadyGoRazer.SetActive(isShow);
    }

    public void SetEnableButtons(bool isEnable)
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].enabled = isEnable;
        }
    }
}
