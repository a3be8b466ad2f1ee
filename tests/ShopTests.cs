/*
 * Checks the shop, item caps, the star counter, ticket regeneration and rewarded ads through the
 * World and Host helpers. Items and tickets are compared as one array from Have, and a new player
 * starts at 1,1,1,9. Below nine tickets, one arrives every 420 seconds. TimerBySecond holds the
 * seconds left, and the time elapsed since PrevTime decides how many whole cycles are added when
 * the map loads. Ad cooldowns are read from times stored as text in PlayerPrefs, so tests that
 * fake a past time use EarlyInASecond to keep the whole-second arithmetic exact.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static ShopData Shop => World.Data.ShopData;
    static TicketData Tickets => World.Data.TicketData;
    static GoldData Gold => World.Data.GoldData;
    /// <summary>
    /// The order fixes the indexes: 0 laser, 1 unfreeze, 2 bubble, 3 tickets; kind[] and
    /// GivesOneRandomItem index into it.
    /// </summary>
    static int[] Have() => new[] { Shop.HaveRazerCount, Shop.HaveUnFreezeCount, Shop.HaveBubbleCount, Tickets.HaveCurTicketCount };
    static string Tag(string tag) => LangManager.Instance.GetText_tag(tag);
    /// <summary>
    /// Items 0 to 8 are bought from the items tab; items 9 to 14 are bought from the gold tab, and
    /// 14 is the package.
    /// </summary>
    static void Buy(int index) => Host.Click("ShopItem" + index, "ProcessingPurchase", index.ToString());
    static void Yes() => Host.Click("QuestionYesButton", "OnClick_Yes");
    static bool ShopAdEnabled() => GameObject.Find("ShopADButton").GetComponent<UIButton>().enabled;

    // A time saved as text, early in a second, keeps its whole seconds.
    static DateTime EarlyInASecond()
    {
        while (DateTime.Now.Millisecond > 500) Thread.Sleep(10);
        // Polling every 10 ms returns only a time whose millisecond is at most 500.
        return DateTime.Now;
    }

    static void GivesOneRandomItem(string button, string method)
    {
        int[] before = Have();
        Host.Click(button, method);
        // Single requires exactly one of the three items to have risen by one and throws if none
        // or several did.
        int item = Enumerable.Range(0, 3).Single(i => Have()[i] == before[i] + 1);
        // The total rising by only one also proves the ticket count did not change.
        Assert.Equal(before.Sum() + 1, Have().Sum());
        // The notice tag ends in the item's index, for example SELECTMAP_GET_FREE_ITEM2 for a
        // bubble.
        Assert.Equal(Tag("SELECTMAP_GET_FREE_ITEM" + item), World.Text("NoticeMsg"));
    }

    [Fact]
    public void ShopButtonsOpenTheShopOnTheirTab()
    {
        World.Start();
        World.Map();
        foreach (string button in new[] { "ShopButton", "StarShopButton", "TicketShopButton" })
        {
            Host.Click(button, "OnClick_OpenShop");
            // The gold-shop button opens GoldTab; the star and ticket buttons open ItemsTab.
            Assert.True(World.Shown(button == "ShopButton" ? "GoldTab" : "ItemsTab"));
        }
    }

    [Fact]
    public void EachItemAsksItsQuestionTakesItsPriceInGoldGivesItsCountAndSaves()
    {
        World.Start();
        World.Map();
        Host.Click("StarShopButton", "OnClick_OpenShop");
        // Item i gives count[i] of Have index kind[i] for price[i] gold; for example, item 8 gives
        // 10 tickets for 150.
        int[] kind = { 0, 0, 1, 1, 2, 2, 3, 3, 3 }, count = { 1, 3, 1, 3, 1, 3, 1, 3, 10 }, price = { 25, 70, 15, 40, 10, 25, 20, 50, 150 };
        for (int i = 0; i < 9; i++)
        {
            int[] before = Have();
            // One gold short, the purchase is refused after Yes, and items and gold stay
            // unchanged.
            Gold.Init(price[i] - 1);
            Buy(i);
            Assert.Equal(Tag("SELECTMAP_QUESTION_PURCHASE_ITEM" + i), World.Text("QuestionMsg"));
            Yes();
            Assert.Equal("Not enough gold.", World.Text("NoticeMsg"));
            Assert.Equal(before, Have());
            Assert.Equal(price[i] - 1, Gold.HaveGoldCount);

            // At the exact price the purchase succeeds and empties the gold.
            Gold.Init(price[i]);
            Buy(i);
            Yes();
            Assert.Equal("Purchase complete!", World.Text("NoticeMsg"));
            before[kind[i]] += count[i];
            Assert.Equal(before, Have());
            Assert.Equal(0, Gold.HaveGoldCount);
        }
        // Tickets end at 9 + 1 + 3 + 10 = 23 and each item at 1 + 1 + 3 = 5; InitClientData
        // reloads from the save, proving every purchase was saved.
        Assert.Equal("X 23", World.Text("TicketCount"));
        GameDataManager.Instance.InitClientData();
        Assert.Equal(new[] { 5, 5, 5, 23 }, Have());
        World.NoErrors();
    }

    [Fact]
    public void AnItemOrTicketCountPastItsCapShowsTheNoticeAndAsksNothing()
    {
        World.Start();
        World.Map();
        // The laser goes to 69 and unfreeze to 70, so the package's 30 would take unfreeze past
        // 99.
        Shop.IncreaseRazerCount(68);
        Shop.IncreaseUnFreezeCount(69);
        Host.Click("ShopButton", "OnClick_OpenShop");
        Buy(14);
        Assert.Equal(Tag("SELECTMAP_OVERITEM_ITEM2"), World.Text("NoticeMsg"));
        // A laser count of 97 plus the three from item 1 would make 100, over the cap.
        Shop.IncreaseRazerCount(28);
        Host.Click("StarShopButton", "OnClick_OpenShop");
        Buy(1);
        Assert.Equal("You can't hold more than 99 of the laser.", World.Text("NoticeMsg"));
        Assert.False(World.Shown("QuestionPopup"));

        // Tickets at 99 plus one from item 6 would make 100.
        Tickets.IncreaseHaveTicketCount(90);
        Buy(6);
        Assert.Equal(Tag("SELECTMAP_OVERITEM_ITEM6"), World.Text("NoticeMsg"));
    }

    [Fact]
    public void PackageInLocalModeGivesTheSeenCostumesAndThirtyOfEach()
    {
        World.Start();
        World.Map();
        // With costume 2 current, the states before buying are 1,0,2,0,0.
        Shop.SetCustume(2);
        Host.Click("ShopButton", "OnClick_OpenShop");
        Buy(14);
        Assert.StartsWith("Buy the package", World.Text("QuestionMsg"));
        Yes();

        Assert.Equal("X 39", World.Text("TicketCount"));
        GameDataManager.Instance.InitClientData();
        // Laser and unfreeze gain 30, tickets reach 9 + 30 = 39 and the bubble stays at 1; every
        // other costume becomes 1, while costume 2 keeps its 2.
        Assert.Equal(new[] { 31, 31, 1, 39 }, Have());
        Assert.Equal(new[] { 1, 1, 2, 1, 1 }, Shop.HaveCustumesState.Select(state => (int)state));
        Assert.True(GameManager.Instance.IsPurchasePackageItem);
    }

    [Fact]
    public void GoldPacksAreGivenInLocalModeAndNothingIsPaidInServiceMode()
    {
        foreach (bool service in new[] { false, true })
        {
            World.Start(service);
            World.Map();
            Host.Click("ShopButton", "OnClick_OpenShop");
            for (int i = 9; i < 15; i++)
            {
                Buy(i);
                Yes();
            }
            // Locally the six purchases add 6980 gold and the package's 30 lasers; in service mode
            // nothing is given.
            Assert.Equal(service ? 0 : 6980, Gold.HaveGoldCount);
            Assert.Equal(service ? 1 : 31, Shop.HaveRazerCount);
            World.NoErrors();
        }
    }

    [Fact]
    public void StarLabelFollowsEveryChangeDropsAGainPast999AndRefusesAnOverspend()
    {
        World.Start();
        World.Map();
        StarData stars = World.Data.StarData;
        stars.IncreaseHaveStarCount(990);
        Assert.Equal("X 990", World.Text("StarCount"));
        // Adding 10 to 990 would make 1000, past 999, so the gain is dropped and the label stays;
        // adding 9 reaches 999.
        stars.IncreaseHaveStarCount(10);
        Assert.Equal("X 990", World.Text("StarCount"));
        stars.IncreaseHaveStarCount(9);
        Assert.Equal("X 999", World.Text("StarCount"));

        // The boss costs 1000 stars, more than the 999 held, so starting it is refused.
        Host.Click("Boss", "StartBeforeAnimation", "1000");
        Yes();
        Assert.Equal("Not enough stars.", World.Text("NoticeMsg"));
        Assert.True(stars.DecreaseHaveStarCount(999));
        Assert.Equal("X 0", World.Text("StarCount"));
    }

    [Fact]
    public void BelowNineATicketComesEvery420SecondsOnTheMap()
    {
        World.Start();
        Tickets.Init(8, 0, false);
        World.Map();
        Assert.Equal("X 8", World.Text("TicketCount"));
        // 420 seconds show as 7:00; after 419 seconds one is left, and at 420 the ninth ticket
        // arrives and the timer hides.
        Assert.Equal("7:00", World.Text("TicketTimer"));
        Host.Wait(419);
        Assert.Equal("0:01", World.Text("TicketTimer"));
        Host.Wait(1);
        Assert.Equal("X 9", World.Text("TicketCount"));
        Assert.False(World.Shown("TicketTimer"));
    }

    [Fact]
    public void TimeAwayAddsWholeCyclesAndTakesTheRestOffTheTimerUpToNine()
    {
        // Each case is (timer, cycle, away, count, left). In the first, the 100 seconds left
        // finish one ticket (6), the other 900 make two 420-second cycles (8), and the 60 over
        // leave 420 - 60 = 360. With cycle false the stored timer is ignored and a fresh 420
        // starts, so 1000 gives two tickets and 260 left. In the last, 2000 seconds would pass
        // nine, so the count stops at 9 with a timer of 0.
        foreach (var (timer, cycle, away, count, left) in new[] { (100, true, 1000, 8, 360), (300, true, 1000, 7, 140), (0, false, 1000, 7, 260), (100, true, 2000, 9, 0) })
        {
            World.Start();
            Tickets.Init(5, timer, cycle);
            // The extra half second keeps the whole seconds elapsed at away despite the time
            // start-up takes.
            Tickets.PrevTime = DateTime.Now.AddSeconds(-away - 0.5);
            World.Map();
            Assert.Equal("X " + count, World.Text("TicketCount"));
            Assert.Equal(left, Tickets.TimerBySecond);
            Assert.Equal(count < 9, World.Shown("TicketTimer"));
        }
    }

    [Fact]
    public void ASpentFullTicketStartsAFreshCycleAndSecondsOnTheMapCountOnce()
    {
        World.Start();
        // With nine tickets the hour away adds nothing; spending one in endless mode starts a
        // fresh 7:00 cycle.
        Tickets.PrevTime = DateTime.Now.AddHours(-1);
        World.Map();
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Host.Click("StartEndlessButton", "StartEndlessMode");
        Host.Click("PauseButton", "ShowPausePopup");
        Host.Click("PausePopupGoMapButton", "OnClick_GoMapButton");
        // One frame lets the map finish loading before its labels are read.
        Host.Frame();
        Assert.Equal("X 8", World.Text("TicketCount"));
        Assert.Equal("7:00", World.Text("TicketTimer"));

        World.Start();
        Tickets.Init(5, 300, true);
        World.Map();
        // PrevTime moves back the same 20 seconds the map then waits, and after a ticket is
        // bought, 300 - 20 = 280 shows as 4:40, so those seconds counted only once.
        Tickets.PrevTime = DateTime.Now.AddSeconds(-20);
        Host.Wait(20);
        Gold.Init(20);
        Host.Click("TicketShopButton", "OnClick_OpenShop");
        Buy(6);
        Yes();
        Assert.Equal("X 6", World.Text("TicketCount"));
        Assert.Equal("4:40", World.Text("TicketTimer"));
    }

    [Fact]
    public void PauseSavesPrevTimeAndTheNextStartGoesOnFromIt()
    {
        World.Start();
        Tickets.Init(8, 0, false);
        World.Map();
        Host.Wait(100);
        // 420 - 100 = 320 seconds show as 5:20.
        Assert.Equal("5:20", World.Text("TicketTimer"));
        // An hour-old PrevTime would add tickets if it were read; the count stays 8 and the timer
        // 5:20, so the restart's pause saved a new PrevTime over it.
        Tickets.PrevTime = EarlyInASecond().AddHours(-1);
        World.Restart();
        World.Map();
        Assert.Equal("X 8", World.Text("TicketCount"));
        Assert.Equal("5:20", World.Text("TicketTimer"));
    }

    [Fact]
    public void FlyAdGivesOneOfEachLocallyAndOneRandomItemInServiceModeThenHides()
    {
        foreach (bool service in new[] { false, true })
        {
            World.Start(service);
            World.Map();
            Host.Click("LevelSelectUI", "OpenFlyingAD");
            if (service)
                GivesOneRandomItem("FlyADButton", "OnClick_OpenAD");
            else
            {
                Host.Click("FlyADButton", "OnClick_OpenAD");
                // Locally each item goes from 1 to 2 and tickets stay at 9.
                Assert.Equal(new[] { 2, 2, 2, 9 }, Have());
                Assert.Equal("You got one of each item!", World.Text("NoticeMsg"));
            }
            Assert.False(World.Shown("FlyAD"));
            World.NoErrors();
        }
    }

    [Fact]
    public void StageAdGivesARandomItemThenCountsDownItsCooldownAcrossCloseAndRestart()
    {
        World.Start();
        World.Map();
        Host.Click("LevelSelectUI", "ActiveStageInfo", "true");
        GivesOneRandomItem("StageADButton", "OnClick_OpenAD");
        Assert.Equal(Shop.HaveBubbleCount.ToString(), World.Text("BubbleCount"));
        Host.Wait(1);
        // The stage ad cooldown is 600 seconds, so one second later it shows 9 : 59.
        Assert.Equal("9 : 59", World.Text("StageADTime"));

        Host.Click("LevelSelectUI", "ActiveStageInfo", "false");
        World.Restart();
        // A stored time 300 seconds back leaves 300, shown as 4 : 59 once part of a second has
        // passed; 300 more seconds end the cooldown.
        PlayerPrefs.SetString("NAME_G_CUR_NORMAL_AD_TIME0", EarlyInASecond().AddSeconds(-300).ToString());
        World.Map();
        Host.Click("LevelSelectUI", "ActiveStageInfo", "true");
        Assert.Equal("4 : 59", World.Text("StageADTime"));
        Host.Wait(300);
        Assert.True(World.Shown("StageADOn"));
    }

    [Fact]
    public void ShopAdGivesARandomItemAndDisablesItsButtonUntilTheCooldownEnds()
    {
        World.Start();
        World.Map();
        Host.Click("StarShopButton", "OnClick_OpenShop");
        GivesOneRandomItem("ShopADButton", "ShowRewardedAd");
        Host.Wait(1);
        Assert.False(ShopAdEnabled());
        Assert.Equal("9 : 59", World.Text("ShopADTime"));

        World.Restart();
        // A stored time 600 seconds back means the cooldown is over, so the button is enabled
        // again and its timer hidden.
        PlayerPrefs.SetString("NAME_G_CUR_AD_TIME", EarlyInASecond().AddSeconds(-600).ToString());
        World.Map();
        Host.Click("StarShopButton", "OnClick_OpenShop");
        Assert.True(ShopAdEnabled());
        Assert.False(World.Shown("ShopADTime"));
    }

    [Fact]
    public void TicketAdGivesThreeTicketsThenHidesAndShowsItsResult()
    {
        World.Start();
        World.Map();
        Host.Click("TicketShopButton", "OnClick_OpenShop");
        Host.Click("TicketADButton", "OnClick_OpenTicketAD");
        // Three tickets are added to nine, and InitClientData shows the 12 were saved.
        Assert.Equal("X 12", World.Text("TicketCount"));
        Assert.False(World.Shown("TicketAD"));
        Assert.True(World.Shown("TicketADResult"));
        Assert.Equal(KEY_ShopTicket.RewardMsg, World.Text("NoticeMsg"));
        GameDataManager.Instance.InitClientData();
        Assert.Equal(12, Tickets.HaveCurTicketCount);
    }

    [Fact]
    public void InterstitialShowsOnlyOnceReady()
    {
        World.Start();
        World.Map();
        Host.Click("StarShopButton", "OnClick_OpenShop");
        Assert.Contains("[ad] interstitial Inter", World.Printed(() => Host.Click("ShopADButton", "TestInter")));
        // After OneWaySDK.Reset the same click prints no interstitial.
        OneWaySDK.Reset();
        Assert.Empty(World.Printed(() => Host.Click("ShopADButton", "TestInter")));
    }
}
