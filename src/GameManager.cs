using UnityEngine;
using System.Collections.Generic;
using com.sellebex;

/// <summary>
/// The game's state, kept across scenes. The first instance is the one kept, as BaseManager does.
/// It also answers the phone's back key.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public static bool IsBGMOn = true;
    public static bool IsSoundOn = true;
    /// <summary>
    /// Play Games and its cloud save. Off, the game runs on its local data only.
    /// </summary>
    public static bool IsGameServiceMode = false;
    public static bool IsGamePremium = false;
    public static bool IsFirstUser = false;
    public static bool IsNewItem = false;
    public static bool IsExitGame = false;
    public static LoadLevelScene CurLevelScene = LoadLevelScene.InitTitle;

    /// <summary>
    /// The shop's prices, in the order of ShopManager's items: 0 to 8 in gold, 9 to 13 in won.
    /// </summary>
    public static int[] ItemPrice = new int[] { 25, 70, 15, 40, 10, 25, 20, 50, 150, 1100, 5500, 11000, 22000, 55000 };

    public UserData UserData = new UserData();
    /// <summary>
    /// The stage to play next, which GameScene plays.
    /// </summary>
    public int NextStage = 1;

    private List<int> _UsedItemList = new List<int>();

    void Awake()
    {
        if (Instance == this)
            DontDestroyOnLoad(this);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && PopupMenuManager.Instance != null)
        {
            if (PopupMenuManager.Instance.IsZeroInPopupList())
                PopupMenuManager.Instance.ShowExitPopup();
            else
                PopupMenuManager.Instance.HidePopupMenu();
        }
    }

    /// <summary>
    /// The flag that ShopData saves.
    /// </summary>
    public bool IsPurchasePackageItem
    {
        get { return UserData.ShopData.IsPurchasePackageItem; }
        set { UserData.ShopData.IsPurchasePackageItem = value; }
    }

    /// <summary>
    /// Records an item used in play and reports it to the item achievements.
    /// </summary>
    public void UseItemList(int itemType)
    {
        _UsedItemList.Add(itemType);
        Singleton<GPGSManager>.Instance.UnlockAchievement(takoyaki._UseFristItem);
        Singleton<GPGSManager>.Instance.IncreaseAchievement(takoyaki._UseItemCount_3, 1);
    }

    /// <summary>
    /// Spends one ticket; false when there is none.
    /// </summary>
    public bool DecreaseHaveTicketCount()
    {
        return UserData.TicketData.DecreaseHaveTicketCount(1);
    }

    /// <summary>
    /// The name of the character at a zero-based index.
    /// </summary>
    public string GetTakoName(int index)
    {
        return LangManager.Instance.GetText_tag("TAKO_NAME" + index);
    }
}
