using UnityEngine;

/// <summary>
/// A popup on the game scene: while it is open the game is paused, its items and buttons off.
/// </summary>
public class GameScenePopupMenu : PopupMenu
{
    protected override void OnEnable()
    {
        base.OnEnable();
        if (ItemList.Instance != null)
            ItemList.Instance.AllItemEnable(false);
        InGameUIManager.Instance.SetEnableButtons(false);
        GameplayController.Instance.gamePaused = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (PopupMenuManager.Instance != null)
            PopupMenuManager.Instance.ResumeGame();
    }

    /// <summary>
    /// The answer to the restart question: the stage again.
    /// </summary>
    protected void ResultRestart()
    {
        Application.LoadLevel("GameScene");
    }

    public void OnClick_GoMapButton()
    {
        if (BaseManager.GetInstance() != null)
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        Application.LoadLevel("LevelSelect");
    }
}
