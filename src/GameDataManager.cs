using System;
using System.Collections;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads and saves the player's data, kept across scenes. The save is one LitJson object, kept in
/// PlayerPrefs and, in game-service mode, in the Play Games saved game.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{
    private const string _CloudFileName = "GameData";

    private JsonData _JsonData = NewJsonData();

    void Awake()
    {
        // The data exists from the start, whichever way LoadUserData goes later.
        if (Instance == this)
            InitClientData();
    }

    static JsonData NewJsonData()
    {
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Object);
        return data;
    }

    public void SetJsonData(string key, int value)
    {
        _JsonData[key] = value;
    }

    public int GetJsonData(string key, int defaultValue)
    {
        return _JsonData.ContainsKey(key) ? (int)_JsonData[key] : defaultValue;
    }

    public UserData GetUserData()
    {
        return GameManager.Instance.UserData;
    }

    /// <summary>
    /// Reads the save from PlayerPrefs into every part of UserData. With none saved yet, each part
    /// takes its defaults and the player is a first user.
    /// </summary>
    public void InitClientData()
    {
        string saveKey = KeyName.NAME_GAME_DATA.ToString();
        GameManager.IsFirstUser = !PlayerPrefs.HasKey(saveKey);
        _JsonData = GameManager.IsFirstUser ? NewJsonData() : JsonMapper.ToObject(PlayerPrefs.GetString(saveKey));

        UserData userData = GetUserData();
        userData.StarData.Init(GetJsonData(KeyName.NAME_S_CUR_STAR_COUNT.ToString(), 0));
        userData.ShopData.InitItems(
            GetJsonData(KeyName.NAME_I_CUR_RAZER_COUNT.ToString(), ShopData._FirstItemAmount),
            GetJsonData(KeyName.NAME_I_CUR_UNFREEZE_COUNT.ToString(), ShopData._FirstItemAmount),
            GetJsonData(KeyName.NAME_I_CUR_BUBBLE_COUNT.ToString(), ShopData._FirstItemAmount),
            GetJsonData(KeyName.NAME_I_CUR_PURCHASE_PACKAGE_ITEM.ToString(), 0));
        userData.ShopData.InitCustume();
        userData.ShopData.InitPackageMenu();
        userData.TicketData.Init(
            GetJsonData(KeyName.NAME_T_CUR_TICKET_COUNT.ToString(), TicketData._FirstTicketCount),
            GetJsonData(KeyName.NAME_T_CUR_TICKET_TIMER.ToString(), 0),
            GetJsonData(KeyName.NAME_T_CUR_TICKET_CYCLE.ToString(), 0) == 1);
        string prevTimeKey = KeyName.NAME_T_PREV_TIME.ToString();
        userData.TicketData.PrevTime = PlayerPrefs.HasKey(prevTimeKey) ? DateTime.Parse(PlayerPrefs.GetString(prevTimeKey)) : DateTime.Now;
        userData.GoldData.Init(GetJsonData(KeyName.NAME_G_CUR_GOLD_COUNT.ToString(), 0));
        userData.StageData.Init();
        userData.CurStage = GetJsonData(KeyName.NAME_S_CUR_STAGE.ToString(), 1);
        userData.SoundData.Init();
        userData.RankingData.Init(
            GetJsonData(KeyName.NAME_R_CUR_RANKING_REMAIN_TIME.ToString(), 0),
            GetJsonData(KeyName.NAME_R_CUR_RANKING_CYCLE.ToString(), 0));
    }

    /// <summary>
    /// Every part writes its data, and the save goes into PlayerPrefs; with isCloudSave in
    /// game-service mode, to the cloud too. Once done, the game quits if GameManager.IsExitGame is set.
    /// </summary>
    public void StartSavingGameData(bool isCloudSave = false)
    {
        StartCoroutine(SavingGameData(isCloudSave));
    }

    /// <summary>
    /// A pause saves: TicketManager's pause only writes the tickets into the save data.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
            StartSavingGameData();
    }

    IEnumerator SavingGameData(bool isCloudSave)
    {
        OutputUserData();
        PlayerPrefs.SetString(KeyName.NAME_GAME_DATA.ToString(), _JsonData.ToJson());
        PlayerPrefs.Save();

        if (isCloudSave && GameManager.IsGameServiceMode)
            UploadCloudData();

        // ExitPopupMenu sets the flag just after it starts the save.
        yield return null;
        if (GameManager.IsExitGame)
            Application.Quit();
    }

    public void SaveBgm()
    {
        SaveSoundData();
    }

    public void SaveSound()
    {
        SaveSoundData();
    }

    public void SaveLanguage()
    {
        SaveSoundData();
    }

    void SaveSoundData()
    {
        GetUserData().SoundData.OutputData();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Every part of UserData writes its data into the save.
    /// </summary>
    void OutputUserData()
    {
        UserData userData = GetUserData();
        userData.StarData.OutputData();
        userData.ShopData.OutputData();
        userData.TicketData.OutputData();
        userData.GoldData.OutputData();
        userData.StageData.OutputData();
        SetJsonData(KeyName.NAME_S_CUR_STAGE.ToString(), userData.CurStage);
        userData.SoundData.OutputData();
        userData.RankingData.OutputData();
    }

    /// <summary>
    /// Writes the player's current data to the Play Games saved game, once signed in.
    /// </summary>
    public void SaveCloudData()
    {
        OutputUserData();
        UploadCloudData();
    }

    void UploadCloudData()
    {
        if (!Social.localUser.authenticated)
            return;

        byte[] data = Encoding.UTF8.GetBytes(_JsonData.ToJson());
        ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
        savedGame.OpenWithAutomaticConflictResolution(_CloudFileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status == SavedGameRequestStatus.Success)
                savedGame.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().Build(), data, (commitStatus, savedMeta) => PopupMenuManager.Instance.ActiveArea(false));
            else
                PopupMenuManager.Instance.ActiveArea(false);
        });
    }

    /// <summary>
    /// Reads the Play Games saved game into PlayerPrefs; with isReload, UserData is initialised
    /// from it again and the scene is loaded again to show it.
    /// </summary>
    public void LoadCloudData(bool isReload)
    {
        if (!Social.localUser.authenticated)
            return;

        ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
        savedGame.OpenWithAutomaticConflictResolution(_CloudFileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                PopupMenuManager.Instance.ActiveArea(false);
                return;
            }
            savedGame.ReadBinaryData(game, (readStatus, data) =>
            {
                if (readStatus == SavedGameRequestStatus.Success && data.Length > 0)
                {
                    PlayerPrefs.SetString(KeyName.NAME_GAME_DATA.ToString(), Encoding.UTF8.GetString(data));
                    if (isReload)
                    {
                        InitClientData();
                        Application.LoadLevel(Application.loadedLevelName);
                    }
                }
                PopupMenuManager.Instance.ActiveArea(false);
            });
        });
    }

    /// <summary>
    /// One character is rescued every ten stages: the number rescued at CurStage.
    /// </summary>
    public int GetTakoIndexByCurStage()
    {
        return (GetUserData().CurStage - 1) / 10;
    }

    /// <summary>
    /// One boss every twenty stages: the boss of CurStage.
    /// </summary>
    public int GetBossIndexByCurStage()
    {
        return (GetUserData().CurStage - 1) / 20;
    }

    /// <summary>
    /// The icon of the character rescued last when isNewTako, else of the one to rescue next.
    /// </summary>
    public string GetIconImageName(bool isNewTako)
    {
        int index = isNewTako ? GetTakoIndexByCurStage() - 1 : GetTakoIndexByCurStage();
        return "tako_icon_" + index;
    }
}
