using System;
using System.IO;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through example/'s host, with the game's statics as a new run has them.
/// </summary>
static class World
{
    public static string PrefsFile;

    public static void Start(bool serviceMode = false, string prefsFile = null)
    {
        GameManager.IsGameServiceMode = serviceMode;
        GameManager.IsGamePremium = GameManager.IsNewItem = GameManager.IsExitGame = false;
        GameManager.IsBGMOn = GameManager.IsSoundOn = true;
        GlobalData.gameMode = GlobalData.GameMode.Normal;
        GlobalData.CurLanguage = GlobalData.Language.ENG;
        LevelSelectController.IsBossMode = false;
        LevelSelectController.LastVisit = 1;
        PopupMenuManager.OpenPopupList.Clear();
        AudioHelper.audioVolumes = null;
        OneWaySDK.Reset();
        PlayGamesPlatform.Reset();
        Engine.Log = TextWriter.Null;
        PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Host.Start(PrefsFile);
    }

    /// <summary>
    /// A second run on the same saved data.
    /// </summary>
    public static void Restart()
    {
        Host.Leave();
        Start(GameManager.IsGameServiceMode, PrefsFile);
    }

    public static void Map()
    {
        Host.Click("StartButton", "OnClick_GameStart");
        Host.Frame();
    }

    public static UserData Data { get { return GameManager.Instance.UserData; } }

    public static string Text(string name) { return GameObject.Find(name)?.GetComponent<UILabel>().text; }

    public static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// What the action printed: opened addresses, ads and Play Games screens.
    /// </summary>
    public static string Printed(Action action)
    {
        TextWriter stdout = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try { action(); }
        finally { Console.SetOut(stdout); }
        return text.ToString();
    }

    public static void NoErrors() { Assert.Empty(Engine.Exceptions); }
}
