/// <summary>
/// One of the shop's items: what it gives (PayFuncName, the ShopManager coroutine that gives it,
/// with PayCount) and what it costs (Price to show, PayPrice in gold).
/// </summary>
public class ShopItemData
{
    private int _Index;
    private string _ImageName;
    private string _PayFuncName;
    private int _PayCount;
    private int _Price;
    private int _PayPrice;

    public ShopItemData(int index, string imageName, string payFuncName, int payCount, int price, int payPrice)
    {
        _Index = index;
        _ImageName = imageName;
        _PayFuncName = payFuncName;
        _PayCount = payCount;
        _Price = price;
        _PayPrice = payPrice;
    }

    public int Index
    {
        get { return _Index; }
    }

    public string PayFuncName
    {
        get { return _PayFuncName; }
    }

    public int PayCount
    {
        get { return _PayCount; }
    }

    public int PayPrice
    {
        get { return _PayPrice; }
    }

    /// <summary>
    /// The question asked before the purchase.
    /// </summary>
    public string GetPopupMsg()
    {
        return LangManager.Instance.GetText_tag("SELECTMAP_QUESTION_PURCHASE_ITEM" + _Index);
    }
}
