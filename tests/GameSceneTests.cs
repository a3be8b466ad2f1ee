using com.sellebex;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
    static GameplayController Game { get { return GameplayController.Instance; } }

    /// <summary>
    /// On reads a button's collider and Enabled reads its UIButton. The tests expect an empty slot
    /// to turn the collider off, and the pause and failure menus to turn the UIButton off.
    /// </summary>
    static bool On(string button) { return GameObject.Find(button).GetComponent<BoxCollider>().enabled; }

    static bool Enabled(string button) { return GameObject.Find(button).GetComponent<UIButton>().enabled; }

    static void Stage()
    {
        World.Start();
        World.Map();
        Play();
    }

    // The first stage, through its map button and the ready menu.
    static void Play()
    {
        Host.Click("Stage1", "OnClick_SelectLevel");
        Host.Click("StageStartButton", "OnClick_GameStart");
        Host.Frame();
    }

    static void Win(int star)
    {
        // Host.Set writes the values as strings on the Game object before the click, so the win
        // menu opens with 12345, combo 7 and the given stars.
        Host.Set("Game", "CurrentScore", "12345");
        Host.Set("Game", "ComboMax", "7");
        Host.Set("Game", "star", star.ToString());
        Host.Click("PopupMenuManager", "ShowWinMenu");
    }

    [Fact]
    public void ItemButtonsSpendOneStartTheirAbilityAndRecordTheUse()
    {
        World.Start(true);
        Host.Wait(1f);
        World.Map();
        World.Data.ShopData.IncreaseUnFreezeCount(1);
        Play();
        // One unfreeze bomb was added to the starting one, so the slot shows 2.
        Assert.Equal("2", World.Text("UnFreezeCount"));

        // The laser uses the only one in stock, so its count drops to 0 and its button turns off.
        Host.Click("RazerButton", "OnClick_UseSpecialAbilityBtn");
        Assert.True(Game.IsUsingSpecialAbility && Game.IsRezerReady);
        Assert.True(World.Shown("ReadyGoRazer"));
        Assert.Equal("0", World.Text("RazerCount"));
        Assert.False(On("RazerButton"));

        // While another ability is in use, the unfreeze click does nothing. Once the flag is
        // cleared by hand, the click readies the bomb and uses one of two, leaving the button on.
        Host.Click("UnFreezeButton", "OnClick_UnFreezeBtn");
        Assert.False(Game.IsBombReady);
        Game.IsUsingSpecialAbility = false;
        Host.Click("UnFreezeButton", "OnClick_UnFreezeBtn");
        Assert.True(Game.IsBombReady);
        Assert.Equal("1", World.Text("UnFreezeCount"));
        Assert.True(On("UnFreezeButton"));

        Game.IsUsingSpecialAbility = false;
        Host.Click("AppendBubbleButton", "OnClick_AppendBubbleCount");
        Assert.True(World.Shown("AppendBubblePlus"));
        Assert.False(World.Shown("RemainPopup"));
        Assert.Equal("0", World.Text("AppendBubbleCount"));
        // Three item uses (laser, unfreeze and extra bubbles) are expected to add three steps to
        // the use-item achievement.
        Assert.Equal(3, PlayGamesPlatform.Instance.AchievementSteps[takoyaki._UseItemCount_3]);
        World.NoErrors();
    }

    [Fact]
    public void SlotWithoutStockIsOffAtStartAndAnOpenSlotEmptiedMeanwhileDropsWithANotice()
    {
        World.Start();
        World.Map();
        // With the laser stock at 0, its button starts off; Stage2 is clicked first and is
        // expected not to open the ready menu.
        World.Data.ShopData.DecreaseRazerCount(1);
        Host.Click("Stage2", "OnClick_SelectLevel");
        Assert.False(World.Shown("ReadyMenu"));
        Play();
        Assert.False(On("RazerButton"));
        Assert.True(On("UnFreezeButton"));

        // The last bomb is removed after the stage has started, so the button is still on.
        // Clicking it then plays sfxDrop, shows the notice and readies nothing.
        World.Data.ShopData.DecreaseUnFreezeCount(1);
        Host.Click("UnFreezeButton", "OnClick_UnFreezeBtn");
        Assert.Contains("sfxDrop", Host.Screen());
        Assert.Equal("No unfreeze bombs left. Get more in the shop.", World.Text("NoticeMsg"));
        Assert.False(Game.IsUsingSpecialAbility || Game.IsBombReady);
    }

    [Fact]
    public void WinScreenScramblesThenShowsTheResultTheStarsOneByOneAndTheGold()
    {
        Stage();
        Win(2);
        // The score stays scrambled until somewhere between 1.4 and 1.6 s. The first star appears
        // by 1.9 s and the second by 2.3 s, and with two stars the third stays hidden.
        Host.Wait(1.4f);
        Assert.NotEqual("12345", World.Text("TxtScore"));
        Host.Wait(0.2f);
        Assert.Equal("12345", World.Text("TxtScore"));
        Assert.Equal("7", World.Text("TextCombo"));
        Assert.False(World.Shown("Star0"));

        Host.Wait(0.3f);
        Assert.True(World.Shown("Star0"));
        Assert.False(World.Shown("Star1") || World.Shown("GetGold"));
        Host.Wait(0.4f);
        Assert.True(World.Shown("Star1"));
        Assert.False(World.Shown("Star2"));
        Assert.Equal("14", World.Text("GetGoldCount"));
        // The 14 gold shown is also the saved total after the win.
        Assert.Equal(14, World.Data.GoldData.HaveGoldCount);
        Assert.False(World.Shown("WinAD"));
        World.NoErrors();
    }

    [Fact]
    public void WinVideoBelowTwoStarsGivesOneStarMoreAndPlaysTheStarsAgain()
    {
        Stage();
        Win(1);
        // At 2.5 s a one-star win offers the video. Watching it raises the stars to 2 and hides
        // them to play them again, with Star1 back 2.1 s later, and the new count is saved for
        // stage index 0.
        Host.Wait(2.5f);
        Assert.True(World.Shown("WinAD"));

        Host.Click("WinADButton", "OnClick_OpenWinAD");
        Assert.Equal(2, Game.star);
        Assert.False(World.Shown("Star0"));
        Host.Wait(2.1f);
        Assert.True(World.Shown("Star1"));

        World.Restart();
        World.Data.StageData.CheckNullData();
        Assert.Equal(2, World.Data.StageData.GetStarCount(0));
    }

    [Fact]
    public void PremiumPlayerIsNotOfferedTheWinVideo()
    {
        Stage();
        // With premium set, even a no-star win never shows the video offer.
        GameManager.IsGamePremium = true;
        Win(0);
        Host.Wait(2.5f);
        Assert.False(World.Shown("WinAD"));
    }

    [Fact]
    public void ReplayAsksAndYesPlaysTheStageAgainAndGoMapLoadsTheMap()
    {
        Stage();
        Win(3);
        // No leaves the win popup open. Yes reloads GameScene right away with the score back at 0,
        // and GoMap loads LevelSelect after one frame.
        Host.Click("ReplayButton", "OnClick_RestartButton");
        Assert.Equal("Play this stage again?", World.Text("QuestionMsg"));
        Host.Click("QuestionNoButton", "OnClick_No");
        Assert.True(World.Shown("WinPopup"));

        Host.Click("ReplayButton", "OnClick_RestartButton");
        Host.Click("QuestionYesButton", "OnClick_Yes");
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.False(World.Shown("WinPopup"));
        Assert.Equal(0u, Game.CurrentScore);

        Win(3);
        Host.Click("GoMapButton", "OnClick_GoMapButton");
        Host.Frame();
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        World.NoErrors();
    }

    [Fact]
    public void BackKeyOnTheWinScreenPlaysTheNextLevel()
    {
        Stage();
        Win(3);
        // The back key on the win screen starts the next level, which shows as TxtLevel reading 2
        // on the following win.
        Host.Back();
        Host.Frame();
        Assert.False(World.Shown("WinPopup"));
        Win(3);
        Assert.Equal("2", World.Text("TxtLevel"));
    }

    [Fact]
    public void EndlessWinShowsTheScoreAtOnceWithAnInterstitialInServiceMode()
    {
        World.Start(true);
        World.Map();
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Host.Click("StartEndlessButton", "StartEndlessMode");
        // In service mode the endless win prints an interstitial request, shows the final score at
        // once with no scramble, and gives one star, no gold and no video offer. A normal stage
        // played afterwards brings the video offer back.
        Assert.Contains("interstitial Inter", World.Printed(() => Win(1)));
        Assert.Equal("12345", World.Text("TxtScore"));
        Host.Wait(3f);
        Assert.Equal("12345", World.Text("TxtScore"));
        Assert.True(World.Shown("Star0"));
        Assert.False(World.Shown("Star1") || World.Shown("GetGold") || World.Shown("WinAD"));
        Assert.Equal(0, World.Data.GoldData.HaveGoldCount);

        Host.Click("GoMapButton", "OnClick_GoMapButton");
        Host.Frame();
        Play();
        Win(1);
        Host.Wait(2.5f);
        Assert.True(World.Shown("Star0") && World.Shown("WinAD"));
    }

    [Fact]
    public void PauseAndFailurePauseTheGameAndClosingResumesWithEmptySlotsStillOff()
    {
        Stage();
        // The laser is used first, so its slot is empty when the pause menu closes; it must stay
        // off while the other buttons are enabled again.
        Host.Click("RazerButton", "OnClick_UseSpecialAbilityBtn");
        Host.Click("PauseButton", "ShowPausePopup");
        Assert.True(World.Shown("PausePopup") && Game.gamePaused);
        Assert.False(Enabled("UnFreezeButton") || Enabled("PauseButton"));

        Host.Back();
        Assert.False(World.Shown("PausePopup") || Game.gamePaused);
        Assert.True(Enabled("UnFreezeButton") && Enabled("PauseButton"));
        Assert.False(On("RazerButton"));

        // The failed menu is expected to pause and resume the game in the same way as the pause
        // menu.
        PopupMenuManager.Instance.ActiveFailedMenu(true);
        Assert.True(World.Shown("FailedPopup") && Game.gamePaused);
        Assert.False(Enabled("AppendBubbleButton"));
        PopupMenuManager.Instance.ActiveFailedMenu(false);
        Assert.False(World.Shown("FailedPopup") || Game.gamePaused);
        Assert.True(Enabled("AppendBubbleButton"));
        World.NoErrors();
    }
}
