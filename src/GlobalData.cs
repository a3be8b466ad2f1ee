public class GlobalData
{
    /// <summary>
    /// In the order of OptionMenu's language buttons; the saved language is the member's number.
    /// </summary>
    public enum Language
    {
        KOR,
        ENG,
        JPN,
        RUS,
        ESP,
        CHI,
        FRA,
        PRT,
        THA,
    }

    public enum GameMode
    {
        Normal,
        ENDLESS_MODE,
    }

    public static Language CurLanguage = Language.ENG;
    public static GameMode gameMode = GameMode.Normal;

    /// <summary>
    /// The stage being played.
    /// </summary>
    public static int GetCurrentLevel()
    {
        return GameManager.Instance.NextStage;
    }
}
