/*
 * Holds the player's counts of three consumable items, the state of five costume slots, a purchase
 * flag and a timestamp for a 24-hour package cooldown. InitItems, InitCustume and InitPackageMenu
 * load these values. OutputData writes counts, flag and costume states back to GameDataManager's
 * JSON store. The cooldown time goes only to PlayerPrefs, through OutputHidePackageTime.
 * IsCheckShopItemCount checks a purchase against per-item caps before it happens and shows a
 * notice popup when the cap would be passed. InitCustume must run before SetCustume or OutputData,
 * since both index the costume array it creates.
 */
using System;
using UnityEngine;

/// <summary>
/// 상점 데이터
/// </summary>
[Serializable]
public class ShopData
{
    /// <summary>
    /// Default count for each item when InitItems is called without arguments.
    /// </summary>
    public const int _FirstItemAmount = 1;

    #region member
    /// <summary>
    /// These caps are compared only in IsCheckShopItemCount; the Increase methods add without
    /// looking at them.
    /// </summary>
    private const int _MaxRazerCount = 99;
    private const int _MaxUnFreezeCount = 99;
    private const int _MaxBubbleCount = 99;

    /// <summary>
    /// Number of costume slots; slot 0 is the base character.
    /// </summary>
    private const int _CustumeCount = 5;
    /// <summary>
    /// Slot i is stored under the ToString of (CUSTUME_STATE)(1000 + i), so slot 3 uses the name
    /// for value 1003.
    /// </summary>
    private const int _CustumeKeyBase = 1000;

    private int _HaveRazerCount;
    private int _HaveUnFreezeCount;
    private int _HaveBubbleCount;

    /// <summary>
    /// Index of the worn slot; stays 0 unless a loaded slot is worn or SetCustume changes it.
    /// </summary>
    private int _CurCustume;
    /// <summary>
    /// Null until InitCustume runs.
    /// </summary>
    private CUSTUME_STATE[] _HaveCustumesState;

    /// <summary>
    /// Null means no stored time, which makes CheckPackageTimer return false.
    /// </summary>
    private DateTime? _PackageCoolPrevTime;//아이템할인패키지의 쿨타임 체크를 위해. 24시간. (PrevTime 은 초기화하는 순간 저장, 이용하는 순간.)

    private bool _IsPurchasePackageItem;
    #endregion member

    #region property
    public int HaveRazerCount
    {
        get { return _HaveRazerCount; }
    }

    public int HaveUnFreezeCount
    {
        get { return _HaveUnFreezeCount; }
    }

    public int HaveBubbleCount
    {
        get { return _HaveBubbleCount; }
    }

    public int CurCustume
    {
        get { return _CurCustume; }
    }

    public CUSTUME_STATE[] HaveCustumesState
    {
        get { return _HaveCustumesState; }
    }

    public bool IsPurchasePackageItem
    {
        get { return _IsPurchasePackageItem; }
        set { _IsPurchasePackageItem = value; }
    }
    #endregion property

    #region method
    /// <summary>
    /// The package flag arrives as an int: only 1 makes it true, and any other value makes it
    /// false.
    /// </summary>
    public void InitItems(int haveRazerCount = _FirstItemAmount, int haveUnFreezeCount = _FirstItemAmount, int haveBubbleCount = _FirstItemAmount, int purchasePackageItem = 0)
    {
        _HaveRazerCount = haveRazerCount;
        _HaveUnFreezeCount = haveUnFreezeCount;
        _HaveBubbleCount = haveBubbleCount;

        _IsPurchasePackageItem = purchasePackageItem == 1;
    }

    /// <summary>
    /// 코스튬 초기화.
    /// </summary>
    public void InitCustume()
    {
        // A new array is built on every call, so any earlier in-memory states are discarded.
        _HaveCustumesState = new CUSTUME_STATE[_CustumeCount];

        _HaveCustumesState[0] = CUSTUME_STATE.NAME_C_CUSTUME_WEAR; //0번은 기본캐릭터, 값세팅이 뻑날수있으니까 세팅.

        // Starts at 1 because slot 0 is set above; if several loaded slots are worn, _CurCustume
        // ends at the highest of them.
        for (int i = 1; i < _CustumeCount; i++)
        {
            // A missing key yields 0, which is cast straight to CUSTUME_STATE.
            CUSTUME_STATE ret = (CUSTUME_STATE)GameDataManager.Instance.GetJsonData(((CUSTUME_STATE)(_CustumeKeyBase + i)).ToString(), 0);

            _HaveCustumesState[i] = ret;

            if (ret == CUSTUME_STATE.NAME_C_CUSTUME_WEAR)
            {
                _CurCustume = i;
                _HaveCustumesState[0] = CUSTUME_STATE.NAME_C_CUSTUME_PURCHASE;//이전에착용한코스튬인데 기본에가있으면 변경.
            }
        }
    }

    public void InitPackageMenu()
    {
        // Parses the string that OutputHidePackageTime wrote with DateTime.Now.ToString();
        // DateTime.Parse throws FormatException if the text cannot be read as a date.
        if (PlayerPrefs.HasKey(KeyName.NAME_S_P_NEXT_TIME.ToString()))
            _PackageCoolPrevTime = DateTime.Parse(PlayerPrefs.GetString(KeyName.NAME_S_P_NEXT_TIME.ToString()));
        else
            _PackageCoolPrevTime = null;
    }

    /// <summary>
    /// 개수 체크
    /// index구분은 역할과 반대. 체크해서 팝업띄우는거라 반대.
    /// </summary>
    public bool IsCheckShopItemCount(int index, int itemCount)
    {
        bool ret = false;

        // Index bands are 0–1 for the Razer item, 2–3 for UnFreeze, 4–5 for Bubble and 6–8 for
        // tickets; any other index passes. For example, holding 98 Razer with index 1 and
        // itemCount 2 gives 100 > 99, so the result is false.
        if (0 <= index && index < 2)
        {
            if (_HaveRazerCount + itemCount <= _MaxRazerCount)
                ret = true;
            else
                ret = false;
        }
        else if (2 <= index && index < 4)
        {
            if (_HaveUnFreezeCount + itemCount <= _MaxUnFreezeCount)
                ret = true;
            else
                ret = false;
        }
        else if (4 <= index && index < 6)
        {
            if (_HaveBubbleCount + itemCount <= _MaxBubbleCount)
                ret = true;
            else
                ret = false;
        }
        else if (6 <= index && index < 9)
        {
            // Tickets are checked against TicketData's own maximum rather than a cap in this
            // class.
            int curHaveTicket = TicketManager.Instance.TicketData.HaveCurTicketCount;
            int maxHaveTicket = TicketManager.Instance.TicketData.MaxTicketCount;

            if (curHaveTicket + itemCount <= maxHaveTicket)
                ret = true;
            else
                ret = false;
        }
        else
        {
            ret = true;
        }

        // The popup text tag is the index appended to a fixed prefix, e.g.
        // "SELECTMAP_OVERITEM_ITEM1" for index 1.
        if (!ret)
            PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_OVERITEM_ITEM" + index), null);

        return ret;
    }

    public void IncreaseRazerCount(int count)
    {
        _HaveRazerCount += count;
    }

    public void IncreaseUnFreezeCount(int count)
    {
        _HaveUnFreezeCount += count;
    }

    public void IncreaseBubbleCount(int count)
    {
        _HaveBubbleCount += count;
    }

    public bool DecreaseRazerCount(int count = 1)
    {
        // On failure the count is left unchanged; holding 0 and asking for 1 returns false.
        if (_HaveRazerCount - count < 0)
        {
            return false;
        }
        _HaveRazerCount -= count;
        return true;
    }

    public bool DecreaseUnFreezeCount(int count = 1)
    {
        if (_HaveUnFreezeCount - count < 0)
        {
            return false;
        }
        _HaveUnFreezeCount -= count;
        return true;
    }

    public bool DecreaseBubbleCount(int count = 1)
    {
        if (_HaveBubbleCount - count < 0)
        {
            return false;
        }
        _HaveBubbleCount -= count;
        return true;
    }

    /// <summary>
    /// 코스튬 세팅.
    /// </summary>
    public void SetCustume(int index)
    {
        // The old slot is demoted before the new one is marked worn, so passing the current index
        // leaves it worn. The index must be within 0–4.
        _HaveCustumesState[_CurCustume] = CUSTUME_STATE.NAME_C_CUSTUME_PURCHASE;
        _HaveCustumesState[index] = CUSTUME_STATE.NAME_C_CUSTUME_WEAR;

        _CurCustume = index;
    }

    public bool CheckPackageTimer()
    {
        if (_PackageCoolPrevTime == null)
            return false;

        if (_PackageCoolPrevTime != null)
        {
            DateTime Now = DateTime.Now;
            // Returns true for one day after the stored time. Stored at 10:00, a check at 09:00
            // the next day leaves 1h, so true; at 10:00:01 the difference is negative, so false.
            DateTime NextTime = _PackageCoolPrevTime.Value.AddDays(1);

            var diff = NextTime - Now;

            if (diff.TotalSeconds >= 0)
                return true;
            else
                return false;
        }
        else
            return false;
    }

    public void OutputData()
    {
        // Uses the same keys the Init methods read; InitCustume must have run so the costume loop
        // has an array.
        GameDataManager.Instance.SetJsonData(KeyName.NAME_I_CUR_RAZER_COUNT.ToString(), _HaveRazerCount);
        GameDataManager.Instance.SetJsonData(KeyName.NAME_I_CUR_UNFREEZE_COUNT.ToString(), _HaveUnFreezeCount);
        GameDataManager.Instance.SetJsonData(KeyName.NAME_I_CUR_BUBBLE_COUNT.ToString(), _HaveBubbleCount);

        GameDataManager.Instance.SetJsonData(KeyName.NAME_I_CUR_PURCHASE_PACKAGE_ITEM.ToString(), _IsPurchasePackageItem ? 1 : 0);

        for (int i = 0; i < _CustumeCount; i++)
            GameDataManager.Instance.SetJsonData(((CUSTUME_STATE)(_CustumeKeyBase + i)).ToString(), (int)_HaveCustumesState[i]);
    }

    /// <summary>
    /// 특정 수치만 저장.
    /// </summary>
    public void OutputHidePackageTime()
    {
        // Stamps the current time both on disk and in memory, which starts a new 24-hour window.
        PlayerPrefs.SetString(KeyName.NAME_S_P_NEXT_TIME.ToString(), System.DateTime.Now.ToString());
        _PackageCoolPrevTime = System.DateTime.Now;
    }
    #endregion method
}
