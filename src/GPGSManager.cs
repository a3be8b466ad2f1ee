/*
 * Wraps Google Play Games sign-in and the Social API for achievements and leaderboards.
 * LoadUserData is the entry coroutine: it stores which action was asked for, then either runs it
 * at once when already signed in, or blocks input, configures and activates the Play Games
 * platform and starts authentication, leaving LoginCallBackGPGS to run the action. _IsLogin, set
 * by that callback and cleared by LogoutGPGS, gates the UI calls through CheckUsingGPGS. Unlocking
 * and incrementing check authentication directly, while score reports check service mode. Outside
 * service mode the platform is not touched and client data is set up locally.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using System;
using System.Collections;
using GooglePlayGames;
using LitJson;
using com.sellebex;

public class GPGSManager : Singleton<GPGSManager>
{
    /// <summary>
    /// Saved as 1 under the PlayerPrefs key GoogleLogin once sign-in has been started, and read
    /// back in Start.
    /// </summary>
    public static bool _IsPrevLogin = false;

    /// <summary>
    /// Holds the last authentication result and is cleared on sign-out; CheckUsingGPGS looks at
    /// nothing else.
    /// </summary>
    private bool _IsLogin = false;
    /// <summary>
    /// These three request flags are overwritten on every LoadUserData call and read later by the
    /// callback, so a newer call replaces a pending request.
    /// </summary>
    private bool _IsAchievement = false;
    private bool _IsSavaData = false;
    private bool _IsLoadData = false;

    private void Start()
    {
        _IsPrevLogin = PlayerPrefs.GetInt("GoogleLogin",0) == 1;
    }

    private void OnLevelWasLoaded(int LoadLevel)
    {
        if (GameManager.IsGameServiceMode)
        {
            // The loaded scene index is cast straight to LoadLevelScene, so the enum values must
            // follow the build scene order.
            GameManager.CurLevelScene = (LoadLevelScene)LoadLevel;
            if (GameManager.CurLevelScene == LoadLevelScene.InitTitle)
            {
                
            }
        }
    }

    public IEnumerator LoadUserData(bool isAchievement = false, bool isSaveData = false, bool isLoadData = false)
    {
        _IsAchievement = isAchievement;
        _IsSavaData = isSaveData;
        _IsLoadData = isLoadData;

        // Set to finished before any loading begins, even when sign-in is still pending.
        HomeScene.LoadDataFinished = true;

        if (GameManager.IsGameServiceMode)
        {
            // When already signed in, every requested action runs, not just one, followed by an
            // interstitial ad.
            if (Social.localUser.authenticated)
            {
                PopupMenuManager.Instance.ActiveArea(false);
                if (_IsAchievement)
                {
                    ShowAchievements();
                    PopupMenuManager.Instance.ActiveArea(false);
                }
                if(_IsSavaData)
                {
                    GameDataManager.Instance.SaveCloudData();
                }
                if (_IsLoadData)
                {
                    GameDataManager.Instance.LoadCloudData(true);
                }
                MeltetiaAdManager.Instance.ShowInter("Inter");
            }
            else
            {
                PopupMenuManager.Instance.ActiveArea(true);

                // Input stays blocked during the half-second wait before the platform is
                // configured.
                yield return new WaitForSeconds(0.5f);

                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
                PlayGamesPlatform.InitializeInstance(config);
                if (!_IsPrevLogin)
                {
                    PlayerPrefs.SetInt("GoogleLogin",1);
                    _IsPrevLogin = true;
                }
                PlayGamesPlatform.Activate();
                Social.localUser.Authenticate(LoginCallBackGPGS);
            }
        }
        else
        {
            GameDataManager.Instance.InitClientData();
        }
    }

    /// <summary>
    /// Only the first matching branch runs. A first-time user gets the ad and has the flag cleared
    /// even if an action was requested; otherwise achievements take priority over saving, and
    /// saving over loading. On failure only the input block is lifted.
    /// </summary>
    private void LoginCallBackGPGS(bool result)
    {
        _IsLogin = result;
        if (_IsLogin)
        {
            if (GameManager.IsFirstUser)
            {
                PopupMenuManager.Instance.ActiveArea(false);
                MeltetiaAdManager.Instance.ShowInter("Inter");
                GameManager.IsFirstUser = false;
            }
            else if(_IsAchievement )
            {
                ShowAchievements();
                PopupMenuManager.Instance.ActiveArea(false);
            }
            else if(_IsSavaData)
            {
                GameDataManager.Instance.SaveCloudData();
            }
            else if (_IsLoadData)
            {
                GameDataManager.Instance.LoadCloudData(true);
            }
            else
            {
                PopupMenuManager.Instance.ActiveArea(false);
                MeltetiaAdManager.Instance.ShowInter("Inter");
            }
        }
        else
        {
            Debug.Log("GPGS Init Failed!");
            
            PopupMenuManager.Instance.ActiveArea(false);
        }
    }

    void RestartLogin()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(LoginCallBackGPGS);
    }

    void ExitGame()
    {
        Application.Quit();
    }

    public void LogoutGPGS()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            _IsLogin = false;
        }
    }

    public void ShowAchievements()
    {
        if (CheckUsingGPGS())
        {
            Social.ShowAchievementsUI();
            PopupMenuManager.Instance.ActiveArea(false);
            LevelSelectController.Instance.IsForbidWorldHitting = false;
        }
    }

    public void ShowLeaderBoardEndLess()
    {
        if (CheckUsingGPGS())
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
        }
    }

    public void ShowLeaderBoardStageRanking()
    {
        if (CheckUsingGPGS())
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(takoyaki._LeaderBoardStageCount);
        }
    }

    public bool CheckUsingGPGS()
    {
        
        if (!_IsLogin)
            return false;
        
        return true;
    }

    /// <summary>
    /// Returns null when not signed in, as does GetNameGPGS, so callers must handle a missing
    /// avatar and name.
    /// </summary>
    public Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated)
            return Social.localUser.image;
        return null;
    }

    public string GetNameGPGS()
    {
        if (Social.localUser.authenticated)
            return Social.localUser.userName;
        return null;
    }


    /// <summary>
    /// Reporting 100 percent progress unlocks the achievement in one step.
    /// </summary>
    public void UnlockAchievement(string achievementID)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievementID, 100.0f, Callback_UnlockAchievement);
        }
    }

    private void Callback_UnlockAchievement(bool result)
    {
        if (!result)
        {
            Debug.Log("Callback_UnlockAchievement - 실패.");
        }
    }

    public void IncreaseAchievement(string achievementID,int count)
    {
        if (Social.localUser.authenticated)
        {
            // Adds count to the stored progress of an incremental achievement.
            PlayGamesPlatform.Instance.IncrementAchievement(achievementID, count, Callback_IncreaseAchievement);
        }
    }

    private void Callback_IncreaseAchievement(bool result)
    {
        if (!result)
        {
            Debug.Log("Callback_IncreaseAchievement - 실패");
        }
    }

    /// <summary>
    /// Gated only on service mode, not on sign-in state.
    /// </summary>
    public void SetScoreToLeaderBoardEndlessRanking(int value)
    {
        if (GameManager.IsGameServiceMode)
        {
            Social.ReportScore(value, takoyaki._Leaderboard_EndlessRanking, CallBack_SetScoreToLeaderBoardRanking);
        }
    }

    private void CallBack_SetScoreToLeaderBoardLevel(bool result)
    {
        if (!result)
        {
            Debug.Log("레벨을 갱신하는 데 실패했습니다.");
        }
    }

    public void SetScoreToLeaderBoardStage(int value) 
    {
        if (GameManager.IsGameServiceMode)
        {
            Social.ReportScore(value, takoyaki._LeaderBoardStageCount, CallBack_SetScoreToLeaderBoardLevel);
        }
    }

    private void CallBack_SetScoreToLeaderBoardRanking(bool result)
    {
        if (!result)
        {
            Debug.Log("점수를 갱신하는 데 실패했습니다.");
        }
    }

}
