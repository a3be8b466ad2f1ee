/*
 * Checks the title scene: data and music loading on start, the switch to map music, the back-key
 * exit popup and the popup stack, the recommended-game link, and the pooled tap sparkles.
 * Host.Frame and Host.Wait advance time so start-up and scene changes settle before anything is
 * checked.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Returns null when the object does not exist, which is how the tests see music that was never
    /// created or was removed.
    /// </summary>
    static AudioSource Music(string name) { return GameObject.Find(name)?.GetComponent<AudioSource>(); }

    [Fact]
    public void TitleStartLoadsTheDataAndPlaysTheTitleMusic()
    {
        World.Start();
        Host.Frame();

        Assert.True(HomeScene.LoadDataFinished);
        Assert.True(GameManager.IsFirstUser);
        Assert.Equal(9, World.Data.TicketData.HaveCurTicketCount);
        Assert.True(Music("Audio-TitleMusic").isPlaying);
        Assert.False(World.Shown("DataComment"));
        Assert.Equal("ver." + Application.version, World.Text("Version"));
        World.NoErrors();
    }

    [Fact]
    public void TitleStartWithMusicSavedOffIsSilent()
    {
        World.Start();
        GameManager.IsBGMOn = false;
        // SaveBgm stores the off setting, so the restarted title never creates its music object.
        GameDataManager.Instance.SaveBgm();
        World.Restart();
        Host.Frame();

        Assert.Null(Music("Audio-TitleMusic"));
    }

    [Fact]
    public void GameStartSwapsTheTitleMusicForTheMapMusic()
    {
        World.Start();
        World.Map();

        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.True(Music("Audio-TitleMusic").isPlaying);
        // Right after the scene change both tracks play, and a second later the title music object
        // is gone.
        Assert.True(Music("Audio-MenuMusic").isPlaying);
        Host.Wait(1f);
        Assert.Null(Music("Audio-TitleMusic"));
        World.NoErrors();
    }

    [Fact]
    public void BackKeyAsksToQuitAndYesSavesThenQuits()
    {
        World.Start();
        Host.Back();
        Assert.Equal("Do you want to quit the game?", World.Text("ExitComment"));
        Assert.Contains(World.Text("ExitTip"), new[] { "Tip: the laser pops every bubble in its line.", "Tip: a new ticket comes every 7 minutes." });
        Assert.Equal("Yes", World.Text("ExitYesLabel"));

        Host.Click("ExitNoButton", "OnClick_CancelButton");
        Assert.False(World.Shown("ExitPopup"));
        // No closes the popup without requesting a quit.
        Assert.False(Engine.QuitRequested);

        Host.Back();
        // Stars gained just before Yes survive the restart, so Yes saves before quitting; the quit
        // takes effect after one frame.
        World.Data.StarData.IncreaseHaveStarCount(3);
        Host.Click("ExitYesButton", "OnClick_OKButton");
        Host.Frame();
        Assert.True(Engine.QuitRequested);

        World.Restart();
        Assert.Equal(3, World.Data.StarData.HaveStarCount);
    }

    [Fact]
    public void RecommendedGameOpensTheAddressOfItsPlace()
    {
        World.Start();
        Host.Back();
        string printed = World.Printed(() => Host.Click("RecommendGame1", "OnClick_RecommandGame"));
        Assert.Contains("id=com.example.gametwo", printed);
    }

    [Fact]
    public void BackKeyWithAPopupOpenHidesTheTopOne()
    {
        World.Start();
        PopupMenuManager.Instance.ShowNoticePopup("first");
        PopupMenuManager.Instance.ShowQuestionPopup("second", null);

        // The question popup was shown last, so the first back hides it and leaves the notice; the
        // second back empties the list without opening the exit popup.
        Host.Back();
        Assert.False(World.Shown("QuestionPopup"));
        Assert.True(World.Shown("NoticePopup"));
        Host.Back();
        Assert.True(PopupMenuManager.Instance.IsZeroInPopupList());
        Assert.False(World.Shown("ExitPopup"));
    }

    [Fact]
    public void TapSparkleIsAddedWhileOneStillPlaysAndReusedOnceDone()
    {
        World.Start();
        Transform effects = GameObject.Find("TouchEffects").transform;

        Host.Touch(100, 200);
        TouchEffect first = effects.GetChild(0).GetComponent<TouchEffect>();
        Assert.True(first.IsPlaying());
        // The sparkle is placed at the touch's world position.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(100, 200, 0)), first.transform.position);

        Host.Touch(300, 300);
        // A second touch while the first sparkle still plays adds another.
        Assert.Equal(2, effects.childCount);

        Host.Wait(1f);
        Assert.False(first.IsPlaying());
        // Once the first sparkle has finished, the next touch reuses it, so the count stays at 2.
        Host.Touch(50, 60);
        Assert.Equal(2, effects.childCount);
        Assert.True(first.IsPlaying());
    }

    [Fact]
    public void TapSparkleAlsoPlaysOnTheMap()
    {
        World.Start();
        World.Map();
        Host.Touch(100, 200);
        Assert.True(GameObject.Find("TouchEffects").transform.GetChild(0).GetComponent<TouchEffect>().IsPlaying());
    }
}
