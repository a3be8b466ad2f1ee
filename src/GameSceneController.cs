using UnityEngine;

public class GameSceneController : Singleton<GameSceneController>
{
    /// <summary>
    /// Plays the next stage.
    /// </summary>
    public void NextLevel()
    {
        GameManager.Instance.NextStage++;
        Application.LoadLevel("GameScene");
    }
}
