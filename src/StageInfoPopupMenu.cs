using UnityEngine;

/// <summary>
/// The map's ready menu for a stage, with the player's three item counts.
/// </summary>
public class StageInfoPopupMenu : PopupMenu
{
    /// <summary>
    /// Laser, unfreeze and extra bubbles.
    /// </summary>
    public UILabel[] ItemCountLabels;

    /// <summary>
    /// The open ready menu; null while it is closed.
    /// </summary>
    public static StageInfoPopupMenu Instance
    {
        get { return FindObjectOfType<StageInfoPopupMenu>(); }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateItemCount();
    }

    public void UpdateItemCount()
    {
        ShopData shopData = GameManager.Instance.UserData.ShopData;
        ItemCountLabels[0].text = shopData.HaveRazerCount.ToString();
        ItemCountLabels[1].text = shopData.HaveUnFreezeCount.ToString();
        ItemCountLabels[2].text = shopData.HaveBubbleCount.ToString();
    }

    /// <summary>
    /// Plays the chosen stage in normal mode.
    /// </summary>
    public void OnClick_GameStart()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        GlobalData.gameMode = GlobalData.GameMode.Normal;
        Application.LoadLevel("GameScene");
    }
}
