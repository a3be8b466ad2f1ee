using System;

/// <summary>
/// The player's gold, which the shop takes for items.
/// </summary>
[Serializable]
public class GoldData
{
    private int _HaveGoldCount;

    public int HaveGoldCount
    {
        get { return _HaveGoldCount; }
    }

    public void Init(int goldCount = 0)
    {
        _HaveGoldCount = goldCount;
    }

    public void OutputData()
    {
        GameDataManager.Instance.SetJsonData(KeyName.NAME_G_CUR_GOLD_COUNT.ToString(), _HaveGoldCount);
    }

    public void IncreaseHaveGoldCount(int count)
    {
        _HaveGoldCount += count;
    }

    /// <summary>
    /// False, and nothing spent, when too little is held.
    /// </summary>
    public bool DecreaseHaveGoldCount(int count)
    {
        if (_HaveGoldCount - count < 0)
            return false;

        _HaveGoldCount -= count;
        return true;
    }
}
