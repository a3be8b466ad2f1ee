using UnityEngine;

/// <summary>
/// A stage button on the map: locked, open, or cleared.
/// </summary>
public class SelectLevel : MonoBehaviour
{
    public int Level;
    public bool IsOpen;
    public bool IsClear;

    public void Open()
    {
        IsOpen = true;
    }

    /// <summary>
    /// The last stage has no next one to open, so it is marked cleared here.
    /// </summary>
    public void ClearLastStage()
    {
        IsOpen = true;
        IsClear = true;
    }

    /// <summary>
    /// A tap on an open stage makes it the stage to play and opens the ready menu.
    /// </summary>
    public void OnClick_SelectLevel()
    {
        if (IsOpen == false)
            return;

        GameManager.Instance.NextStage = Level;
        LevelSelectController.LastVisit = Level;
        LevelSelectUIManager.Instance.ActiveStageInfo(true);
    }
}
