using UnityEngine;

/// <summary>
/// The game scene's buttons and notices.
/// </summary>
public class InGameUIManager : MonoBehaviour
{
    public UIButton[] Buttons;
    public GameObject ReadyGoRazer;
    public GameObject RemainPopupMenu;

    private static InGameUIManager _Instance;

    public static InGameUIManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<InGameUIManager>();
            }
            return _Instance;
        }
    }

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
