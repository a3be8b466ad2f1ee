using UnityEngine;

/// <summary>
/// The game's start, on the Title scene: loads the player's data and starts the title music.
/// </summary>
public class HomeScene : MonoBehaviour
{
    /// <summary>
    /// Set once GPGSManager.LoadUserData has begun.
    /// </summary>
    public static bool LoadDataFinished = false;

    void Start()
    {
        GPGSManager gpgs = Singleton<GPGSManager>.Instance;
        gpgs.StartCoroutine(gpgs.LoadUserData());

        // Unity sends no OnLevelWasLoaded for the first scene, so the title music starts here.
        if (GameManager.IsBGMOn)
            BaseManager.GetInstance().Play((int)LoadLevelScene.InitTitle);
    }
}
