using System;
using UnityEngine;

/// <summary>
/// The player's tickets and the cycle that brings a new one.
/// </summary>
[Serializable]
public class TicketData
{
    /// <summary>
    /// A new player's tickets.
    /// </summary>
    public const int _FirstTicketCount = 9;
    /// <summary>
    /// The cycle brings tickets up to TicketManager's 9, one every 420 seconds.
    /// </summary>
    private const int _CycleMaxTicket = 9;
    private const int _CycleTime = 420;

    private int _HaveCurTicketCount;
    /// <summary>
    /// The holding cap that the shop checks.
    /// </summary>
    private int _MaxTicketCount = 99;
    private int _TimerBySecond;
    private bool _IsCycle;
    private DateTime _PrevTime = DateTime.Now;

    public int HaveCurTicketCount
    {
        get { return _HaveCurTicketCount; }
    }

    public int MaxTicketCount
    {
        get { return _MaxTicketCount; }
    }

    public int TimerBySecond
    {
        get { return _TimerBySecond; }
    }

    public bool IsCycle
    {
        get { return _IsCycle; }
    }

    public DateTime PrevTime
    {
        get { return _PrevTime; }
        set { _PrevTime = value; }
    }

    public void Init(int count, int timer, bool isCycle)
    {
        _HaveCurTicketCount = count;
        _TimerBySecond = timer;
        _IsCycle = isCycle;
    }

    /// <summary>
    /// One second of the cycle. At zero one ticket more, and a new cycle while under the cycle's cap.
    /// PrevTime moves with it, so TicketManager's catch-up doesn't count the same seconds again.
    /// </summary>
    public void UpdateTimer()
    {
        _TimerBySecond--;
        _PrevTime = DateTime.Now;
        if (_TimerBySecond > 0)
            return;

        IncreaseHaveTicketCount(1);
        if (_HaveCurTicketCount < _CycleMaxTicket)
        {
            _TimerBySecond = _CycleTime;
        }
        else
        {
            _TimerBySecond = 0;
            _IsCycle = false;
        }
    }

    public void IncreaseHaveTicketCount(int count)
    {
        _HaveCurTicketCount += count;
        // Only while the map shows its ticket counter.
        if (TicketManager.Instance != null)
            TicketManager.Instance.UpdateTicketCount();
    }

    /// <summary>
    /// False, and nothing spent, when too few are held. With no cycle running, its countdown starts
    /// now.
    /// </summary>
    public bool DecreaseHaveTicketCount(int count)
    {
        if (_HaveCurTicketCount - count < 0)
            return false;

        if (_IsCycle == false)
            _PrevTime = DateTime.Now;
        _HaveCurTicketCount -= count;
        if (TicketManager.Instance != null)
            TicketManager.Instance.UpdateTicketCount();
        return true;
    }

    /// <summary>
    /// The counts go to the game data; PrevTime to PlayerPrefs, as text.
    /// </summary>
    public void OutputData()
    {
        GameDataManager.Instance.SetJsonData(KeyName.NAME_T_CUR_TICKET_COUNT.ToString(), _HaveCurTicketCount);
        GameDataManager.Instance.SetJsonData(KeyName.NAME_T_CUR_TICKET_TIMER.ToString(), _TimerBySecond);
        GameDataManager.Instance.SetJsonData(KeyName.NAME_T_CUR_TICKET_CYCLE.ToString(), _IsCycle ? 1 : 0);
        PlayerPrefs.SetString(KeyName.NAME_T_PREV_TIME.ToString(), _PrevTime.ToString());
    }
}
