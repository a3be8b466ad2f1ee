/*
 * Sells shop items for gold and grants in-app and package purchases. Awake builds a 14-entry
 * catalog, indices 0 to 13; index 14 stands for the package. ProcessingPurchase(int) records the
 * choice in _PurchaseIndex, checks it and opens a confirmation popup whose callback is the
 * parameterless ProcessingPurchase. That callback charges gold and calls ResultPruchase, or grants
 * directly. ResultPruchase starts the coroutine named by the entry's PayFuncName. Each coroutine
 * credits the user data, saves, and clears the blocking area one frame later. _PurchaseIndex is
 * the only link between these calls, so the int overload must run first.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour
{
	[SerializeField]
	private GameObject ShopPopupMenu;
	private ShopItemData[] _ShopItemDatas;
	private StarData _StarData;
	private TicketData _TicketData;
	private ShopData _ShopData;
	private static ShopManager _Instance;
	private int _ShopTabIndex = 1;
	/// <summary>
	/// Stays -1 until ProcessingPurchase(int) records a choice.
	/// </summary>
	private int _PurchaseIndex = -1;
	private bool _IsPurchasePackageInShop;
	private int _PurchasePackageCount = 9;

	/// <summary>
	/// 객체의 인스턴스에 접근하기 위한 프로퍼티
	/// </summary>
	public static ShopManager Instance
	{
		// Looks the manager up in the scene on first use and caches it; the result is null if none
		// exists.
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<ShopManager>();
			}
			return _Instance;
		}
	}

	private void Awake()
	{
		// Each entry's first argument equals its array position, which GetShopItemDatas and the
		// coroutines rely on. The third argument must name one of the Pay coroutines below,
		// because StartCoroutine finds it by string.
		_ShopItemDatas = new ShopItemData[] {
			new ShopItemData(0, "item_laser_image", "PayRazer", 1, GameManager.ItemPrice[0], 25),
			new ShopItemData(1, "item_laser_image", "PayRazer", 3, GameManager.ItemPrice[1], 70),
			new ShopItemData(2, "item_fire_image", "PayUnFreeze", 1, GameManager.ItemPrice[2], 15),
			new ShopItemData(3, "item_fire_image", "PayUnFreeze", 3, GameManager.ItemPrice[3], 40),
			new ShopItemData(4, "item_bubble_image", "PayBubbleCount", 1, GameManager.ItemPrice[4], 10),
			new ShopItemData(5, "item_bubble_image", "PayBubbleCount", 3, GameManager.ItemPrice[5], 25),
			new ShopItemData(6, "popup_ticket2", "PayTicket", 1, GameManager.ItemPrice[6], 20),
			new ShopItemData(7, "popup_ticket2", "PayTicket", 3, GameManager.ItemPrice[7], 50),
			new ShopItemData(8, "popup_ticket2", "PayTicket", 10, GameManager.ItemPrice[8], 150),
			new ShopItemData(9, "1Gold", "PayGold", 70, GameManager.ItemPrice[9], 1),
			new ShopItemData(10, "2Gold", "PayGold", 380, GameManager.ItemPrice[10], 2),
			new ShopItemData(11, "3Gold", "PayGold", 780, GameManager.ItemPrice[11], 3),
			new ShopItemData(12, "4Gold", "PayGold", 1620, GameManager.ItemPrice[12], 4),
			new ShopItemData(13, "5Gold", "PayGold", 4130, GameManager.ItemPrice[13], 5)};
		// These references are cached once here and used by the coroutines.
		_StarData = GameManager.Instance.UserData.StarData;
		_TicketData = GameManager.Instance.UserData.TicketData;
		_ShopData = GameManager.Instance.UserData.ShopData;
	}

	/// <summary>
	/// 상점을 오픈한다.
	/// </summary>
	public void OnClick_OpenShop()
	{
		// Opens the tab last set by SetIndex, tab 1 by default.
		ShowShopMenu(_ShopTabIndex);
	}

	/// <summary>
	/// MainMenu 에서 활성화시킬 상점메뉴 화면
	/// </summary>
	/// <param name="shopTabIndex">shopTab index</param>
	public void ShowShopMenu(int shopTabIndex)
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		PopupMenuManager.Instance.ActiveShopPopupMenu(true, shopTabIndex);
	}

	/// <summary>
	/// Pass 에서 비활성화시킬 상점메뉴 화면
	/// </summary>
	public void HideShopMenu()
	{
		PopupMenuManager.Instance.ActiveShopPopupMenu(false, 0);
	}

    /// <summary>
    /// 상품 결재 프로세스
    /// </summary>
    /// <param name="index"></param >
    public void ProcessingPurchase(int index)
    {
		ShopData shopData = GameManager.Instance.UserData.ShopData;
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
				_PurchaseIndex = index;
            // For the package, the purchase stops unless IsCheckShopItemCount passes for ids 1, 2
            // and 6 with 30, the amounts PayPackageItem adds.
            if (index == 14)
            {
                if (!_ShopData.IsCheckShopItemCount(1, 30))
                    return;

                if (!_ShopData.IsCheckShopItemCount(2, 30))
                    return;

                if (!_ShopData.IsCheckShopItemCount(6, 30))
                    return;

                // Passing the method group makes the popup's confirm button run the parameterless
                // overload.
                PopupMenuManager.Instance.ShowQuestionPopup(LangManager.Instance.GetText_tag("SELECTMAP_QUESTION_PURCHASE_ITEM14"), ProcessingPurchase);
            }
            else
            {
                ShopItemData shopItemData = GetShopItemDatas(index);
        if (!shopData.IsCheckShopItemCount(shopItemData.Index, shopItemData.PayCount))
                    return;

                // The popup text comes from the catalog entry itself.
                PopupMenuManager.Instance.ShowQuestionPopup(shopItemData.GetPopupMsg(), ProcessingPurchase);
            }
    }

    /// <summary>
    /// 상품 결재 프로세스
    /// </summary>
    public void ProcessingPurchase()
    {
        if (GameManager.IsGameServiceMode)
        {
            // In service mode, gold is charged only for indices 0 to 8. Indices 9 to 14 do nothing
            // in this switch.
            switch (_PurchaseIndex)
            {
                case 14:
                    break;

                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                    break;

                default:
                    // DecreaseHaveGoldCount returns false when the gold cannot be taken, and then
                    // nothing is granted.
                    if (GameManager.Instance.UserData.GoldData.DecreaseHaveGoldCount(_ShopItemDatas[_PurchaseIndex].PayPrice))
                    {
                        ResultPruchase();
                        PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("BUY_COMPLETE"));
                    }
                    else
                        PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("BUY_GOLD_FAIL"));
                    break;
            }
        }
        else
        {
            // Outside service mode, the package and the gold entries 9 to 13 are granted without a
            // gold charge.
            if (_PurchaseIndex == 14)
                PayPackageItem();
            else if (9 <= _PurchaseIndex && _PurchaseIndex < 14)
                ResultPruchase();
            else
            {
                if (GameManager.Instance.UserData.GoldData.DecreaseHaveGoldCount(_ShopItemDatas[_PurchaseIndex].PayPrice))
                {
                    ResultPruchase();
                    PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("BUY_COMPLETE"));
                }
                else
                    PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("BUY_GOLD_FAIL"));
            }
        }
    }

    public void ResultPruchase()
    {
        if (_PurchaseIndex == 14) {
            PayPackageItem();
        } else {
		// The area is raised before the coroutine starts, and the Pay coroutine lowers it one
		// frame later.
		PopupMenuManager.Instance.ActiveArea(true);
		ShopItemData shopItemData = _ShopItemDatas[_PurchaseIndex];
		GameManager.Instance.IsPurchasePackageItem = true;
		// The string overload of StartCoroutine needs a coroutine method of that exact name on
		// this component, with the entry passed as its argument.
		StartCoroutine(shopItemData.PayFuncName, shopItemData);
        }
	}

    public void InAppResult()
    {
			// Grants whatever _PurchaseIndex last recorded. Unlike ResultPruchase, it does not
			// raise the area first.
			ShopItemData shopItemData = _ShopItemDatas[_PurchaseIndex];
		GameManager.Instance.IsPurchasePackageItem = true;
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound2);
		StartCoroutine(shopItemData.PayFuncName, shopItemData);
    }

    /// <summary>
    /// 별 획득 프로세스
    /// </summary>
    /// <param name="shopItemData">구매정보</param>
    private IEnumerator PayStar(ShopItemData shopItemData)
	{
		_StarData.IncreaseHaveStarCount(shopItemData.PayCount);
		if (GameDataManager.Instance != null)
			GameDataManager.Instance.StartSavingGameData();

		// Waiting one frame before lowering the area keeps input blocked until the next frame.
		yield return null;
		PopupMenuManager.Instance.ActiveArea(false);
	}

	/// <summary>
	/// 티켓 획득 프로세스
	/// </summary>
	/// <param name="shopItemData">구매정보</param>
	private IEnumerator PayTicket(ShopItemData shopItemData)
	{
		_TicketData.IncreaseHaveTicketCount(shopItemData.PayCount);
		if (GameDataManager.Instance != null)
		{
			GameDataManager.Instance.StartSavingGameData();
			// The ticket display is refreshed only when a save was started.
			TicketManager.Instance.UpdateTicket();
		}

		yield return null;
		PopupMenuManager.Instance.ActiveArea(false);
	}

	/// <summary>
	/// 레이저 아이템 획득 프로세스
	/// </summary>
	/// <param name="shopItemData">구매정보</param>
	private IEnumerator PayRazer(ShopItemData shopItemData)
	{
		_ShopData.IncreaseRazerCount(shopItemData.PayCount);
		if (GameDataManager.Instance != null)
			GameDataManager.Instance.StartSavingGameData();

		yield return null;
		PopupMenuManager.Instance.ActiveArea(false);
	}

	/// <summary>
	/// 얼음 아이템 획득 프로세스
	/// </summary>
	/// <param name="shopItemData">구매정보</param>
	private IEnumerator PayUnFreeze(ShopItemData shopItemData)
	{
		_ShopData.IncreaseUnFreezeCount(shopItemData.PayCount);
		if (GameDataManager.Instance != null)
			GameDataManager.Instance.StartSavingGameData();

		yield return null;
		PopupMenuManager.Instance.ActiveArea(false);
	}

	/// <summary>
	/// 버블 아이템 획득 프로세스
	/// </summary>
	/// <param name="shopItemData">구매정보</param>
	private IEnumerator PayBubbleCount(ShopItemData shopItemData)
	{
		_ShopData.IncreaseBubbleCount(shopItemData.PayCount);
		if (GameDataManager.Instance != null)
			GameDataManager.Instance.StartSavingGameData();

		yield return null;
		PopupMenuManager.Instance.ActiveArea(false);
	}

    /// <summary>
    /// 골드 획득 프로세스
    /// </summary>
    /// <param name="shopItemData">구매정보</param>
    private IEnumerator PayGold(ShopItemData shopItemData)
    {
        GameManager.Instance.UserData.GoldData.IncreaseHaveGoldCount(shopItemData.PayCount);
        if (GameDataManager.Instance != null)
            GameDataManager.Instance.StartSavingGameData();

        yield return null;
        PopupMenuManager.Instance.ActiveArea(false);
    }

    /// <summary>
    /// 패키지 구매 프로세스
    /// </summary>
    public void PayPackageItem()
    {
				// Costume slot 0 is skipped. Slots 1 to 4 in the SEE state become PURCHASE, and
				// other states stay as they are.
				int startIndex = 1;

				for (int i = startIndex; i < 5; i++)
				{
						if (_ShopData.HaveCustumesState[i] == CUSTUME_STATE.NAME_C_CUSTUME_SEE)
								_ShopData.HaveCustumesState[i] = CUSTUME_STATE.NAME_C_CUSTUME_PURCHASE;
				}

        // These 30-unit grants are the amounts ProcessingPurchase(int) checked before offering the
        // package.
        _ShopData.IncreaseRazerCount(30);
        _ShopData.IncreaseUnFreezeCount(30);
        GameManager.Instance.UserData.TicketData.IncreaseHaveTicketCount(30);
		GameManager.Instance.IsPurchasePackageItem = true;
		if (GameManager.Instance != null)
            GameDataManager.Instance.StartSavingGameData();

        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound2);
        // When bought from inside the shop, the shop is reopened. Otherwise only the package popup
        // closes.
        if (_IsPurchasePackageInShop)
            StartCoroutine(RestartShopPopup());
        else
            PopupMenuManager.Instance.ActivePackagePopupMenu(false);

        PopupMenuManager.Instance.ActiveArea(false);
    }

    private IEnumerator RestartShopPopup()
    {
        HideShopMenu();
        // The frame between hide and show lets the popup close fully before it reopens on tab 1.
        yield return null;
        ShowShopMenu(1);
    }

    /// <summary>
    /// 상점 종류 index
    /// </summary>
    public void SetIndex(int index)
	{
		_ShopTabIndex = index;
	}

	public int GetItemCount(int index)
	{
		// The index is an array position, so values outside 0 to 13 throw.
		return _ShopItemDatas[index].PayCount;
	}

	public ShopItemData GetShopItemDatas(int index)
	{
		return _ShopItemDatas[index];
	}

	public void SetIsPurchasePackageInShop(bool value)
	{
		_IsPurchasePackageInShop = value;
	}

	public void IncreaseTicket(int _index)
	{
				// The argument is the number of tickets added, and the display refreshes only when
				// a save starts.
				_TicketData.IncreaseHaveTicketCount(_index);
				if (GameDataManager.Instance != null)
				{
						GameDataManager.Instance.StartSavingGameData();
						TicketManager.Instance.UpdateTicket();
				}
	}
}
