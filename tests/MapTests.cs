using System;
using StandIn;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// The map's scroll position is read as the local y of MovingView.
    /// </summary>
    static float ViewY { get { return GameObject.Find("MovingView").transform.localPosition.y; } }
    static bool Blocked { get { return LevelSelectController.Instance.IsForbidWorldHitting; } }

    [Fact]
    public void DragScrollsTheMapByOneAndAHalfAndAQuickReleaseGlidesOn()
    {
        World.Start();
        World.Map();
        // The shop image is expected to render with queue 4000 on the map.
        Assert.Equal(4000, GameObject.Find("ShopImage").GetComponent<Renderer>().material.renderQueue);
        Assert.False(World.Shown("DataComment"));
        PopupMenuManager.Instance.ActiveArea(true);
        Assert.Equal("Processing data...", World.Text("DataComment"));
        PopupMenuManager.Instance.ActiveArea(false);

        // A 200-pixel drag moves the view 300, that is 1.5 times, and the release adds a first
        // glide step of 27. Each later step is 0.9 of the one before (27, then 24.3), so over the
        // five-second wait the glide sums to 27 / (1 - 0.9) = 270.
        Host.Drag(360, 400, 360, 600);
        float released = ViewY;
        Assert.Equal(300f + 27f, released, 1);
        Host.Frame();
        Assert.Equal(released + 24.3f, ViewY, 1);
        Host.Wait(5);
        Assert.Equal(300f + 270f, ViewY, 0);
    }

    [Fact]
    public void ScrollStaysWithinTheCameraBoundsAndStopsWhileAMenuIsOpen()
    {
        World.Start();
        World.Map();
        // Dragging up 500 pixels would move the view 750 down, past the lowest camera bound, so it
        // stops at minCam; with the options menu open, a drag back moves nothing.
        Host.Drag(360, 600, 360, 100);
        Assert.Equal(LevelSelectController.minCam, ViewY);

        Host.Click("OptionButton", "OnClick_OptionMenu");
        Host.Drag(360, 100, 360, 600);
        Assert.Equal(LevelSelectController.minCam, ViewY);
    }

    [Fact]
    public void OptionsTurnMusicSoundAndLanguageAndKeepThemAfterARestart()
    {
        World.Start();
        World.Map();
        Host.Click("OptionButton", "OnClick_OptionMenu");
        Assert.True(Blocked);

        // Music off removes the menu music object at once, but turning it back on needs a frame
        // before the new music plays.
        Host.Click("BGMButton", "OnClick_ActivityBGM");
        Assert.False(GameManager.IsBGMOn);
        Assert.Null(GameObject.Find("Audio-MenuMusic"));
        Assert.Equal("Music Off", World.Text("BGMLabel"));
        Host.Click("BGMButton", "OnClick_ActivityBGM");
        Host.Frame();
        Assert.True(GameObject.Find("Audio-MenuMusic").GetComponent<AudioSource>().isPlaying);

        // The one-second wait lets any earlier click sound end, so the lookup after the language
        // click sees only that click, made with sound off.
        Host.Click("SoundButton", "OnClick_ActivitySound");
        Host.Wait(1);
        // Language 0 is Korean; its button is shown at full size and the other at 0.7.
        Host.Click("Lang0", "OnClick_ChangeLanguageButton", "0");
        Assert.Null(GameObject.Find("AudioPlayObject"));
        Assert.Equal(GlobalData.Language.KOR, GlobalData.CurLanguage);
        Assert.Equal(Vector3.one, GameObject.Find("Lang0").transform.localScale);
        Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), GameObject.Find("Lang1").transform.localScale);
        Assert.Equal("업적", World.Text("AchiveLabel"));
        Assert.Equal("효과음 꺼짐", World.Text("SoundLabel"));

        Host.Click("OptionCloseButton", "OnClick_CloseButton");
        Assert.False(Blocked);

        // After a restart music is still on, sound effects still off and Korean still chosen, and
        // the data-processing note is in Korean.
        World.Restart();
        Assert.True(GameManager.IsBGMOn);
        Assert.False(GameManager.IsSoundOn);
        Assert.Equal(GlobalData.Language.KOR, GlobalData.CurLanguage);
        PopupMenuManager.Instance.ActiveArea(true);
        Assert.Equal("데이터 처리 중...", World.Text("DataComment"));
    }

    [Fact]
    public void HelpShowsTheItemRowsThenTheBubbleRowsInTheCurrentLanguage()
    {
        World.Start();
        World.Map();
        Host.Click("OptionButton", "OnClick_OptionMenu");
        Host.Click("HelpButton", "OnClick_HelperButton");
        // Each row holds a UILabel for its text and a UIItem whose textures are checked by name.
        Transform items = GameObject.Find("ItemPage").transform;
        Assert.Equal(3, items.childCount);
        Assert.Equal("Laser: the next shot pops every bubble in its line.", items.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("help_item2", items.GetChild(2).GetComponent<UIItem>().Tex.mainTexture.name);

        // The tab click passes "true" and "1", which switches to the bubble page and hides the
        // item page. Row 5 shows an append sign and row 6 does not.
        Host.Click("BubbleTab", "OnClick_TapToggle", "true", "1");
        Assert.False(World.Shown("ItemPage"));
        UIItem swap = GameObject.Find("BubblePage").transform.GetChild(5).GetComponent<UIItem>();
        Assert.Equal("help_append1", swap.Tex2.mainTexture.name);
        Assert.True(swap.AppendSign.activeSelf);
        Assert.False(GameObject.Find("BubblePage").transform.GetChild(6).GetComponent<UIItem>().AppendSign.activeSelf);

        Host.Click("HelperCloseButton", "OnClick_CloseButton");
        // After closing help and switching to Korean, reopening help refills the same rows in
        // Korean.
        Host.Click("Lang0", "OnClick_ChangeLanguageButton", "0");
        Host.Click("HelpButton", "OnClick_HelperButton");
        Assert.Equal("일반 버블: 같은 색 세 개를 맞추면 터집니다.", swap.transform.parent.GetChild(0).GetComponent<UILabel>().text);

        // The back key closes only the top popup: first help, leaving the options menu open and
        // world input still blocked, and then the options menu.
        Host.Back();
        Assert.True(World.Shown("OptionMenu") && Blocked);
        Assert.False(World.Shown("HelperPopup"));
        Host.Back();
        Assert.False(World.Shown("OptionMenu"));
    }

    [Fact]
    public void CollectionOpensOneCharacterPerTenStagesAndClearsTheNewBadge()
    {
        World.Start();
        World.Map();
        // The expectations fit index n opening at stage 10·(n+1): at 35, index 2 (needing 30)
        // shows its name and index 3 (needing 40) shows the lock icon.
        World.Data.CurStage = 35;
        GameManager.IsNewItem = true;
        Host.Frame();
        Assert.True(World.Shown("NewIcon"));
        bool closed = false;

        // closed becomes true only if world input is no longer blocked by the time the close
        // action runs.
        RescueTakoyakiManager.Instance.OpenCollection(() => closed = !Blocked);
        Assert.Equal("Katsuo", World.Text("TakoName2"));
        Assert.Equal("tako_icon_lock", GameObject.Find("Tako3").GetComponent<UISprite>().spriteName);
        // Opening the collection clears the new badge by the next frame.
        Host.Frame();
        Assert.False(World.Shown("NewIcon"));
        Host.Click("CollectionCloseButton", "OnClick_Close");
        Assert.True(closed);
        Assert.False(World.Shown("RescuePopup"));

        // With world input blocked, the collection button opens nothing.
        LevelSelectController.Instance.IsForbidWorldHitting = true;
        Host.Click("CollectionButton", "OnClick_Open");
        Assert.False(World.Shown("RescuePopup"));
    }

    [Fact]
    public void TheTwelfthCharacterOpensAtStage120OnlyWithTheStoryEnded()
    {
        World.Start();
        World.Map();
        // By the stage rule index 11 would open at 120, but it stays ? until the story-end flag is
        // saved with the value 1.
        World.Data.CurStage = 120;
        Host.Click("CollectionButton", "OnClick_Open");
        Assert.Equal("?", World.Text("TakoName11"));
        Host.Click("CollectionCloseButton", "OnClick_Close");

        GameDataManager.Instance.SetJsonData(KeyName.NAME_S_STORY_END_STATE + "-1", 1);
        Host.Click("CollectionButton", "OnClick_Open");
        Assert.Equal("Aonori", World.Text("TakoName11"));
    }

    [Fact]
    public void NewCharacterShowsWhoCurStageBroughtAndCloseCallsTheAction()
    {
        World.Start();
        World.Map();
        // CurStage 21 is expected to bring index 1, shown by tako_icon_1 and its name.
        World.Data.CurStage = 21;
        bool called = false;
        PopupMenuManager.Instance.ActiveNewTakoMenu(true, () => called = true);
        Assert.True(Blocked);
        Assert.Equal("tako_icon_1", GameObject.Find("NewTakoIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Mayo", World.Text("NewTakoName"));

        Host.Click("NewTakoCloseButton", "OnClick_Close");
        Assert.True(called);
        Assert.False(Blocked);
        Assert.False(World.Shown("NewTakoPopup"));
    }

    [Fact]
    public void BossSpendsStarsPlaysItsAnimationsAndOpensTheNextStage()
    {
        World.Start();
        World.Map();
        // 50 stars minus the boss cost of 30 leaves 20. Yes then enters boss mode with input
        // blocked and the boss in its normal state.
        World.Data.CurStage = 40;
        World.Data.StarData.Init(50);
        LevelSelectController.LastVisit = 40;
        BossAnimationManager.Instance.StartBeforeAnimation(30);
        Assert.Equal("Spend 30 stars to drive the boss away?", World.Text("QuestionMsg"));

        Host.Click("QuestionYesButton", "OnClick_Yes");
        Assert.Equal(20, World.Data.StarData.HaveStarCount);
        Assert.True(LevelSelectController.IsBossMode);
        Assert.True(Blocked);
        Animator boss = GameObject.Find("BossSprite").GetComponent<Animator>();
        Assert.Equal("BossStage1Normal", boss.playingState);
        Assert.True(World.Shown("Car"));

        // Ending the car animation switches the boss to its die state and starts its scale tween.
        // Ending the boss animation opens the button at LastVisit (40), unblocks input and hides
        // the animation.
        BossAnimationManager.Instance.EndCarAnimation(GameObject.Find("Car"));
        Assert.Equal("BossStage1Die", boss.playingState);
        Assert.True(boss.GetComponent<TweenScale>().enabled);
        BossAnimationManager.Instance.EndBossAnimation();
        Assert.True(BranchPairSetup.Instance.ButtonList[40].GetComponent<SelectLevel>().IsOpen);
        Assert.False(Blocked);
        Assert.False(World.Shown("BossAnimation"));
    }

    [Fact]
    public void BossWithTooFewStarsSpendsNothingAndTheLastBossEndsTheStory()
    {
        World.Start();
        World.Map();
        // With 10 stars the cost of 30 cannot be paid, so a notice appears, no stars are spent and
        // boss mode is not entered.
        World.Data.StarData.Init(10);
        BossAnimationManager.Instance.StartBeforeAnimation(30);
        Host.Click("QuestionYesButton", "OnClick_Yes");
        Assert.Equal("Not enough stars.", World.Text("NoticeMsg"));
        Assert.Equal(10, World.Data.StarData.HaveStarCount);
        Assert.False(LevelSelectController.IsBossMode);

        // Ending the boss at LastVisit 119 marks that button clear and loads the Ending scene
        // after a frame.
        LevelSelectController.LastVisit = 119;
        BossAnimationManager.Instance.EndBossAnimation();
        Assert.True(BranchPairSetup.Instance.ButtonList[119].GetComponent<SelectLevel>().IsClear);
        Host.Frame();
        Assert.Equal("Ending", Application.loadedLevelName);
    }

    [Fact]
    public void RankingShowsItsCostAndEndlessModeSpendsATicket()
    {
        World.Start();
        World.Map();
        Assert.False(World.Shown("RankingLock"));
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        // Outside a ranking cycle the cost is one ticket, the timer reads zero, and the stored
        // timer is a full day of 86400 seconds.
        Assert.Equal("티켓 소비 개수 : 1개", World.Text("RankingCost"));
        Assert.Equal("남은 시간 : 0 : 0 : 0", World.Text("RankingTime"));
        Assert.Equal(24 * 3600, World.Data.RankingData.TimerBySecond);

        // Endless mode spends one ticket, leaving 8, sets the game mode and loads GameScene; the
        // spent ticket stays spent after a restart.
        Host.Click("StartEndlessButton", "StartEndlessMode");
        Host.Frame();
        Assert.Equal(8, World.Data.TicketData.HaveCurTicketCount);
        Assert.Equal(GlobalData.GameMode.ENDLESS_MODE, GlobalData.gameMode);
        Assert.Equal("GameScene", Application.loadedLevelName);
        World.Restart();
        Assert.Equal(8, World.Data.TicketData.HaveCurTicketCount);
    }

    [Fact]
    public void RankingDuringACycleCostsTwoAndWithoutTicketsGivesTheNotice()
    {
        World.Start();
        World.Map();
        RankingData ranking = World.Data.RankingData;
        // Inside a cycle the cost is 2. With 3785 seconds stored and 59.5 s passed since PrevTime,
        // about 3725 s remain, shown as 1 : 2 : 5 (3600 + 120 + 5).
        ranking.IsRankingCycle = 1;
        ranking.TimerBySecond = 3725 + 60;
        ranking.PrevTime = DateTime.Now.AddSeconds(-59.5);
        // With no tickets the start fails with a notice, and closing the ranking popup moves
        // PrevTime to the present.
        World.Data.TicketData.Init(0, 0, false);
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Assert.Equal("티켓 소비 개수 : 2개", World.Text("RankingCost"));
        Assert.Equal("남은 시간 : 1 : 2 : 5", World.Text("RankingTime"));
        Assert.True(World.Shown("CostTicket1"));

        Host.Click("StartEndlessButton", "StartEndlessMode");
        Assert.Equal("Not enough tickets.", World.Text("NoticeMsg"));
        Host.Click("NoticeOkButton", "OnClick_OK");
        Host.Click("RankingCloseButton", "CloseButton");
        Assert.False(Blocked);
        Assert.True((DateTime.Now - ranking.PrevTime).TotalSeconds < 5);

        LevelSelectController.Instance.IsForbidWorldHitting = true;
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Assert.False(World.Shown("RankingPopup"));
    }

    [Fact]
    public void RankingIsLockedInGameServiceModeBelowStage100()
    {
        // In service mode ranking stays locked below stage 100; reloading LevelSelect with
        // CurStage at 100 removes the lock.
        World.Start(serviceMode: true);
        World.Map();
        Assert.True(World.Shown("RankingLock"));
        World.Data.CurStage = 100;
        Application.LoadLevel("LevelSelect");
        Host.Frame();
        Assert.False(World.Shown("RankingLock"));
    }

    [Fact]
    public void MapMenusShowAndHideAndTheirLabelsAreSet()
    {
        World.Start();
        World.Map();
        Assert.Equal("Options", World.Text("OptionLabel_back"));
        Assert.Equal("Ranking", World.Text("RankingLabel_back"));
        LevelSelectUIManager map = LevelSelectUIManager.Instance;
        // The ready menu's laser count shows the starting stock of 1.
        map.ActiveStageInfo(true);
        Assert.Equal("1", World.Text("RazerCount"));
        map.ActiveStageInfo(false);
        Assert.False(World.Shown("ReadyMenu"));
        // Each menu call is checked through the object it shows or hides.
        map.HideOperation();
        Assert.False(World.Shown("TutorialHide"));
        map.OpenFlyingAD();
        Assert.True(World.Shown("FlyAD"));
        World.NoErrors();
    }
}
