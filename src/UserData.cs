using System;

/// <summary>
/// The player's data, one part a kind. GameDataManager loads and saves it.
/// </summary>
[Serializable]
public class UserData
{
    public StarData StarData = new StarData();
    public ShopData ShopData = new ShopData();
    public TicketData TicketData = new TicketData();
    public GoldData GoldData = new GoldData();
    public StageData StageData = new StageData();
    public SoundData SoundData = new SoundData();
    public RankingData RankingData = new RankingData();

    /// <summary>
    /// The furthest stage reached. StageData saves only the stars, so GameDataManager saves this
    /// under its own key.
    /// </summary>
    public int CurStage
    {
        get { return StageData.CurStage; }
        set { StageData.CurStage = value; }
    }

    /// <summary>
    /// Whether the story has reached that point; -1 is the ending.
    /// </summary>
    public bool GetStoryEndState(int index)
    {
        return GameDataManager.Instance.GetJsonData(KeyName.NAME_S_STORY_END_STATE.ToString() + index, 0) == 1;
    }
}
