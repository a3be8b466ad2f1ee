/*
 * Shows the player's star count on a label, refreshing each time the object is enabled and
 * whenever UpdateStarCount is called. It also opens the shop when its button is pressed. The
 * instance is found lazily in the scene.
 */
using UnityEngine;

public class StarManager : MonoBehaviour
{
    #region memeber
    public UILabel CountLabel;

    /// <summary>
    /// Found with FindObjectOfType on first access; stays null if no StarManager exists in the
    /// scene.
    /// </summary>
    private static StarManager _Instance;
    #endregion member

    #region property
    public static StarManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<StarManager>();
            }
            return _Instance;
        }
    }
    #endregion property

    #region method
    void OnEnable()
    {
        UpdateStarCount();
    }

    public void UpdateStarCount()
    {
        // Read fresh from GameManager's user data on every call.
        int count = GameManager.Instance.UserData.StarData.HaveStarCount;

        // Above 999 the label is capped, e.g. 1200 shows "X 999+".
        if (count > 999)
            CountLabel.text = "X 999+";
        else
            CountLabel.text = "X " + count;
    }
    #endregion method

    #region ButtonEvent
    public void OnClick_OpenShop()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        // Plays the click sound, then opens the shop menu with argument 0.
        ShopManager.Instance.ShowShopMenu(0);
    }
    #endregion ButtonEvent
}
