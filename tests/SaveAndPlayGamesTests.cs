/*
 * Drives the game through the World and Host helpers to check three things: that local saves
 * survive a restart, that a first start picks defaults and the phone's language, and how Play
 * Games sign-in, achievements, leaderboards and cloud save behave when signed in, signed out or
 * freshly signed in. Most tests start in service mode and call Host.Wait(1) so the start-up
 * sign-in finishes before they act. Text the game prints is captured with World.Printed and
 * checked by substring. PlayGamesPlatform.DeclineSignIn is static shared state, so every path that
 * sets it sets it back to false.
 */
using System;
using System.IO;
using com.sellebex;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using Xunit;

public class SaveAndPlayGamesTests
{
    static GPGSManager Gpgs => Singleton<GPGSManager>.Instance;
    static PlayGamesPlatform Games => PlayGamesPlatform.Instance;

    /// <summary>
    /// Starts GPGSManager.LoadUserData as a coroutine with the three flags passed straight through,
    /// waits one second so it completes, and returns everything printed meanwhile.
    /// </summary>
    static string LoadUserData(bool achievement = false, bool save = false, bool load = false)
    {
        return World.Printed(() => { Gpgs.StartCoroutine(Gpgs.LoadUserData(achievement, save, load)); Host.Wait(1); });
    }

    // On the map, the sign-in at the start cancelled.
    static void SignedOutOnMap()
    {
        PlayGamesPlatform.DeclineSignIn = true;
        // The one-second wait lets the start-up sign-in attempt run while it is being declined.
        Host.Wait(1);
        World.Map();
        // Clearing the flag lets later sign-ins, from the login button or from LoadUserData,
        // succeed.
        PlayGamesPlatform.DeclineSignIn = false;
    }

    [Fact]
    public void EveryPartOfTheSaveComesBackAfterARestart()
    {
        World.Start();
        World.Map();
        Host.Click("OptionButton", "OnClick_OptionMenu");
        Host.Click("BGMButton", "OnClick_ActivityBGM");
        Host.Click("SoundButton", "OnClick_ActivitySound");
        Host.Click("Lang0", "OnClick_ChangeLanguageButton", "0");
        // Every part of UserData is moved off its default, so each assert after the restart can
        // only pass if that part was saved and reloaded.
        UserData data = World.Data;
        data.GoldData.IncreaseHaveGoldCount(40);
        data.ShopData.IncreaseUnFreezeCount(2);
        data.ShopData.IncreaseBubbleCount(3);
        data.ShopData.IsPurchasePackageItem = true;
        data.ShopData.SetCustume(3);
        data.StageData.ClearStage(4, 2);
        data.CurStage = 6;
        data.TicketData.Init(5, 300, true);
        data.RankingData.Init(5000, 1);
        // PrevTime is compared through ToString because the saved text keeps only whole seconds.
        DateTime ticketTime = data.TicketData.PrevTime;
        GameDataManager.Instance.StartSavingGameData();

        World.Restart();

        data = World.Data;
        Assert.Equal(40, data.GoldData.HaveGoldCount);
        // A save starts with one of each item, so adding 2 and 3 gives unfreeze 3 and bubble 4,
        // while the laser stays at 1.
        Assert.Equal(new[] { 1, 3, 4 }, new[] { data.ShopData.HaveRazerCount, data.ShopData.HaveUnFreezeCount, data.ShopData.HaveBubbleCount });
        Assert.True(data.ShopData.IsPurchasePackageItem);
        // SetCustume(3) moves the 2 from costume 0 to costume 3 and leaves costume 0 at 1, giving
        // 1,0,0,2,0.
        Assert.Equal(new[] { 1, 0, 0, 2, 0 }, Array.ConvertAll(data.ShopData.HaveCustumesState, s => (int)s));
        Assert.Equal(3, data.ShopData.CurCustume);
        Assert.Equal(2, data.StageData.GetStarCount(4));
        Assert.Equal(6, data.CurStage);
        Assert.Equal((5, 300, true), (data.TicketData.HaveCurTicketCount, data.TicketData.TimerBySecond, data.TicketData.IsCycle));
        Assert.Equal(ticketTime.ToString(), data.TicketData.PrevTime.ToString());
        Assert.Equal((5000, 1), (data.RankingData.TimerBySecond, data.RankingData.IsRankingCycle));
        Assert.False(GameManager.IsBGMOn);
        Assert.False(GameManager.IsSoundOn);
        // The Lang0 button passed "0", which selects KOR.
        Assert.Equal(GlobalData.Language.KOR, GlobalData.CurLanguage);
        World.NoErrors();
    }

    /// <summary>
    /// Korean and Japanese map to their own languages, and any other phone language, French here,
    /// falls back to ENG.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.Korean, GlobalData.Language.KOR)]
    [InlineData(SystemLanguage.Japanese, GlobalData.Language.JPN)]
    [InlineData(SystemLanguage.French, GlobalData.Language.ENG)]
    public void NewPlayerGetsEachPartsDefaultsAndThePhonesLanguage(SystemLanguage phone, GlobalData.Language expected)
    {
        // Engine.SystemLanguage is static, so it is restored in finally even if start-up throws.
        Engine.SystemLanguage = phone;
        try { World.Start(); }
        finally { Engine.SystemLanguage = SystemLanguage.English; }

        UserData data = World.Data;
        Assert.True(GameManager.IsFirstUser);
        Assert.Equal(expected, GlobalData.CurLanguage);
        Assert.True(GameManager.IsBGMOn && GameManager.IsSoundOn);
        Assert.Equal((0, 0), (data.StarData.HaveStarCount, data.GoldData.HaveGoldCount));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { data.ShopData.HaveRazerCount, data.ShopData.HaveUnFreezeCount, data.ShopData.HaveBubbleCount });
        Assert.False(data.ShopData.IsPurchasePackageItem);
        Assert.Equal(new[] { 2, 0, 0, 0, 0 }, Array.ConvertAll(data.ShopData.HaveCustumesState, s => (int)s));
        Assert.Equal((1, 0), (data.CurStage, data.StageData.GetStarCount(0)));
        // A new player has nine tickets, a zero timer and no cycle running.
        Assert.Equal((9, 0, false), (data.TicketData.HaveCurTicketCount, data.TicketData.TimerBySecond, data.TicketData.IsCycle));
        Assert.Equal((0, 0), (data.RankingData.TimerBySecond, data.RankingData.IsRankingCycle));
    }

    [Fact]
    public void ServiceStartSignsInAndShowsAFirstPlayerAnInterstitial()
    {
        World.Start(serviceMode: true);
        // Before the wait the sign-in is still pending, so the Area overlay shows its processing
        // text.
        Assert.True(World.Shown("Area"));
        Assert.Equal("Processing data...", World.Text("DataComment"));

        // One second completes the sign-in; a first player is then shown an interstitial and stops
        // being a first user.
        Assert.Contains("[ad] interstitial Inter", World.Printed(() => Host.Wait(1)));
        Assert.True(Gpgs.CheckUsingGPGS());
        Assert.Equal("Stand-in Player", Gpgs.GetNameGPGS());
        Assert.False(GameManager.IsFirstUser);
        Assert.False(World.Shown("Area"));
        World.NoErrors();
    }

    [Fact]
    public void CancelledSignInTurnsTheAreaOffLeavesPlayGamesUnusedAndTheLoginButtonSignsIn()
    {
        World.Start(serviceMode: true);
        // Engine.Log is redirected so the failure messages written by the signed-out leaderboard
        // calls can be read.
        StringWriter log = new StringWriter();
        Engine.Log = log;
        SignedOutOnMap();

        Assert.False(World.Shown("Area"));
        Assert.False(Gpgs.CheckUsingGPGS());
        // The item use, both leaderboard calls and the four option buttons all run signed out;
        // none may print anything or record anything on PlayGamesPlatform.
        GameManager.Instance.UseItemList(24);
        Gpgs.SetScoreToLeaderBoardStage(5);
        Gpgs.SetScoreToLeaderBoardEndlessRanking(900);
        Host.Click("OptionButton", "OnClick_OptionMenu");
        Assert.Empty(World.Printed(() =>
        {
            Host.Click("AchievementButton", "OnClick_Achievement");
            Host.Click("StageRankingButton", "OnClick_LeaderBoardStageRanking");
            Host.Click("EndlessRankingButton", "OnClick_LeaderBoardEndLessRanking");
            Host.Click("CloudSaveButton", "OnClick_CloudSaveButton");
        }));
        Assert.Equal(0, Games.Achievements.Count + Games.AchievementSteps.Count + Games.Scores.Count + Games.SavedGames.Count);
        // Each score call logs its own failure message instead of reporting the score.
        Assert.Contains("레벨을 갱신하는 데 실패했습니다.", log.ToString());
        Assert.Contains("점수를 갱신하는 데 실패했습니다.", log.ToString());

        // A second start declines the sign-in again, and the login button alone then signs in.
        World.Start(serviceMode: true);
        PlayGamesPlatform.DeclineSignIn = true;
        Host.Wait(1);
        PlayGamesPlatform.DeclineSignIn = false;
        Host.Click("GoogleLoginButton", "OnClick_GoogleLogin");
        Host.Wait(1);
        Assert.True(Gpgs.CheckUsingGPGS());
    }

    [Fact]
    public void SignedInMapButtonsShowAchievementsLeaderboardsAndTheCommunityThenLogoutSignsOut()
    {
        World.Start(serviceMode: true);
        Host.Wait(1);
        World.Map();
        Gpgs.SetScoreToLeaderBoardStage(37);
        Gpgs.SetScoreToLeaderBoardEndlessRanking(1200);

        Assert.Contains("[Play Games] achievements: none yet", World.Printed(() => Host.Click("AchievementButton", "OnClick_Achievement")));
        // The stage leaderboard prints its id from takoyaki._LeaderBoardStageCount followed by the
        // score just set.
        Assert.Contains("leaderboard " + takoyaki._LeaderBoardStageCount + ": 37", World.Printed(() => Host.Click("StageRankingButton", "OnClick_LeaderBoardStageRanking")));
        Assert.Contains(takoyaki._Leaderboard_EndlessRanking + " 1200", World.Printed(() => Host.Click("EndlessRankingButton", "OnClick_LeaderBoardEndLessRanking")));
        Assert.Contains("http://cafe.example/gamecommunity", World.Printed(() => Host.Click("NaverButton", "OnClick_NaverBtn")));

        // After logout, CheckUsingGPGS is false and the achievement button prints nothing.
        Host.Click("LogoutButton", "OnClick_LogOutTest");
        Assert.False(Gpgs.CheckUsingGPGS());
        Assert.Empty(World.Printed(() => Host.Click("AchievementButton", "OnClick_Achievement")));
        World.NoErrors();
    }

    [Fact]
    public void UsingAnItemReportsTheFirstItemAndThreeItemsAchievements()
    {
        World.Start(serviceMode: true);
        Host.Wait(1);
        World.Map();
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Host.Click("StartEndlessButton", "StartEndlessMode");
        // In endless mode, one use of the laser fully unlocks _UseFristItem (100) and adds one
        // step to _UseItemCount_3.
        Host.Click("RazerButton", "OnClick_UseSpecialAbilityBtn");

        Assert.Equal(100, Games.Achievements[takoyaki._UseFristItem]);
        Assert.Equal(1, Games.AchievementSteps[takoyaki._UseItemCount_3]);
        World.NoErrors();
    }

    [Fact]
    public void CloudButtonsSaveAndLoadBackTheSavedValues()
    {
        World.Start(serviceMode: true);
        Host.Wait(1);
        World.Map();
        // The laser goes from 1 to 0 before the cloud save; tickets go from 9 to 8 only in the
        // local save made afterwards.
        World.Data.ShopData.DecreaseRazerCount(1);
        Host.Click("OptionButton", "OnClick_OptionMenu");
        Host.Click("CloudSaveButton", "OnClick_CloudSaveButton");
        World.Data.TicketData.DecreaseHaveTicketCount(1);
        GameDataManager.Instance.StartSavingGameData();

        // The cloud load brings back laser 0 and tickets 9, and the ticket label follows to "X 9".
        Host.Click("CloudLoadButton", "OnClick_CloudLoadButton");

        Assert.Equal(0, World.Data.ShopData.HaveRazerCount);
        Assert.Equal("X 9", World.Text("TicketCount"));
        World.NoErrors();
    }

    [Fact]
    public void SignedInLoadUserDataRunsEveryFlagSet()
    {
        World.Start(serviceMode: true);
        Host.Wait(1);
        World.Map();
        World.Data.StarData.IncreaseHaveStarCount(8);
        GameDataManager.Instance.StartSavingGameData();

        // Signed in, the achievement and save flags both run, printing achievements and an
        // interstitial; the 8 stars are in that save.
        string printed = LoadUserData(achievement: true, save: true);
        Assert.Contains("[Play Games] achievements", printed);
        Assert.Contains("[ad] interstitial Inter", printed);
        World.Data.StarData.DecreaseHaveStarCount(8);
        // With the stars cut to 0 locally, the load flag restores 8 from the cloud save.
        LoadUserData(load: true);

        Assert.Equal(8, World.Data.StarData.HaveStarCount);
        World.NoErrors();
    }

    [Fact]
    public void FreshSignInRunsOnlyTheFirstFlagForAReturningPlayerAndNoneForANewOne()
    {
        World.Start(serviceMode: true);
        SignedOutOnMap();
        // For a first user the achievement flag is skipped; only the first-player interstitial
        // shows, and IsFirstUser turns false.
        string printed = LoadUserData(achievement: true);
        Assert.Contains("[ad] interstitial Inter", printed);
        Assert.DoesNotContain("achievements", printed);
        Assert.False(GameManager.IsFirstUser);

        GameDataManager.Instance.StartSavingGameData();
        // After the save and restart the player is returning, so the achievement flag runs, the
        // save flag records no saved game and no interstitial shows.
        World.Restart();
        SignedOutOnMap();
        printed = LoadUserData(achievement: true, save: true);
        Assert.Contains("[Play Games] achievements", printed);
        Assert.DoesNotContain("interstitial", printed);
        Assert.Empty(Games.SavedGames);
        World.NoErrors();
    }
}
