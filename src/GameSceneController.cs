using UnityEngine;

public class GameSceneController : MonoBehaviour
{
    private static GameSceneController _Instance;

    public static GameSceneController Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<GameSceneController>();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Plays the next stage.
    /// </summary>
    public void NextLevel()
    {
        GameManager.Instance.NextStage++;
        Application.LoadLevel("GameScene");
    }
}
