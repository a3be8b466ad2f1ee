using UnityEngine;

/// <summary>
/// The map's ticket counter: how many are held and the time to the next one.
/// </summary>
public class Ticket : MonoBehaviour
{
    public UILabel CountLabel;
    public UILabel TimerLabel;

    private TicketData _TicketData;

    public void Init(TicketData ticketData)
    {
        _TicketData = ticketData;
        UpdateTicketCount();
    }

    /// <summary>
    /// The time to the next ticket, as m:ss; hidden while no cycle runs.
    /// </summary>
    public void UpdateTimer()
    {
        TimerLabel.gameObject.SetActive(_TicketData.IsCycle);
        int second = _TicketData.TimerBySecond;
        TimerLabel.text = (second / 60) + ":" + (second % 60).ToString("00");
    }

    public void UpdateTicketCount()
    {
        CountLabel.text = "X " + _TicketData.HaveCurTicketCount;
    }
}
