public class KEY_ShopTicket
{
    /// <summary>
    /// The notice shown when the ticket ad's reward is given.
    /// </summary>
    public static string RewardMsg
    {
        get { return LangManager.Instance.GetText_tag("SHOP_TICKET_REWARD"); }
    }
}
