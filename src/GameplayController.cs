using UnityEngine;

/// <summary>
/// The stage in play: its score, combo and stars, and the items used on it. The play itself
/// (shooting and popping bubbles) is not in these scripts.
/// </summary>
public class GameplayController : Singleton<GameplayController>
{
    public bool IsUsingSpecialAbility;
    public bool gamePaused;
    public uint CurrentScore;
    public int ComboMax;
    /// <summary>
    /// The score for each star.
    /// </summary>
    public int[] StarTargets = new int[] { 1000, 3000, 5000 };
    public int star;
    /// <summary>
    /// The next shot is the laser.
    /// </summary>
    public bool IsRezerReady;
    /// <summary>
    /// The next bubble is the unfreeze bomb.
    /// </summary>
    public bool IsBombReady;

    public void PrepareRezer()
    {
        IsRezerReady = true;
    }

    public void SetBombItem()
    {
        IsBombReady = true;
    }

    /// <summary>
    /// The Win ad's reward: one star more, up to three, kept for the stage, and the win popup's
    /// stars shown again.
    /// </summary>
    public void UpdateStar()
    {
        if (star < 3)
            star++;

        StageData stageData = GameManager.Instance.UserData.StageData;
        stageData.CheckNullData();
        stageData.ClearStage(GlobalData.GetCurrentLevel() - 1, star);
        GameDataManager.Instance.StartSavingGameData();

        PopupMenuManager.Instance.RestartWinMenu(star);
    }
}
