namespace Utilities
{
    /// <summary>
    /// IUtilities.GetPlayerPref hands out this type; nothing calls a member.
    /// </summary>
    public class PlayerPrefs
    {
    }
}
