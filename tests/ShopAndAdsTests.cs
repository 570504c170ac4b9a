/*
 * Tests that play the example game through the Game base class. They load scenes, click objects by
 * name, and then check three things: PlayerPrefs, on-screen texts, and the console lines kept in
 * Log. Purchases are read back from the "TotalCoins", "TotalDiamonds" and "ProductN" prefs. The
 * rating prompt is driven by launch counts, day stamps and every second coin purchase. Ad choice
 * is made reproducible by seeding UnityEngine.Random before drawing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopAndAdsTests : Game
{
    /// <summary>
    /// Load already runs a quarter second of frames, and the extra 1.5 seconds give the start scene
    /// time to move on. The assert fails the test if the game has not reached MainMenu by then.
    /// </summary>
    void StartGame()
    {
        Load(Scenes.StartScene);
        Run(1.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    /// <summary>
    /// Imitates closing and reopening the game. Prefs are saved first so that the engine reset on
    /// the same persistentDataPath reads them back. Scenes are registered again after the reset,
    /// just as the Game constructor does after its own reset.
    /// </summary>
    void Launch()
    {
        PlayerPrefs.Save();
        EngineHost.Reset(Application.persistentDataPath);
        Scenes.Register();
        Load(Scenes.StartScene);
    }

    /// <summary>
    /// Clicks an object held by reference rather than found by name, as with the buttons inside a
    /// ProductUI cell.
    /// </summary>
    void Press(Component button)
    {
        EngineHost.Click(button.gameObject);
        Run();
    }

    /// <summary>
    /// Polls for at most 500 rounds, and each round sleeps 10 ms of real time and then runs one
    /// 0.05 s frame. If the condition still fails, the whole console log becomes the assert
    /// message.
    /// </summary>
    void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Thread.Sleep(10);
            Run(0.05f);
        }
        Assert.True(condition(), Log.ToString());
    }

    /// <summary>
    /// Counts the log lines that equal the given line exactly once trailing whitespace, including a
    /// '\r', is trimmed. Lines that only contain it are not counted.
    /// </summary>
    int Count(string line)
    {
        return Log.ToString().Split('\n').Count(l => l.TrimEnd() == line);
    }

    /// <summary>
    /// Single throws when no cell has that name, and also when more than one does.
    /// </summary>
    static ProductUI Cell(string product)
    {
        return GameObject.FindObjectsOfType<ProductUI>().Single(p => p.Name.text == product);
    }

    /// <summary>
    /// Two Nitro buys take 300 coins down to 100, so each costs 100. After those two buys the count
    /// shown and Product0 both read 6. The Shield buy spends all 5 diamonds. Back leads to
    /// LevelSelection because the shop was opened from there, not from the main menu.
    /// </summary>
    [Fact]
    public void ProductsAreBoughtWithCoinsOrDiamondsAndBackReturnsToTheCallingScene()
    {
        StartGame();
        PlayerPrefs.SetInt("TotalCoins", 300);
        PlayerPrefs.SetInt("TotalDiamonds", 5);
        Click("Start");
        Click("Products");
        ProductUI nitro = Cell("Nitro Boost");
        Press(nitro.CoinPurchaseButton);
        Press(nitro.CoinPurchaseButton);
        Assert.Equal("6", nitro.ConsumablePurchasedCount.text);
        Assert.Equal("100", Text("Coins"));
        ProductUI shield = Cell("Shield");
        Press(shield.DiamondPurchaseButton);
        Assert.Equal("1", shield.ConsumablePurchasedCount.text);
        Assert.Equal("0", Text("Diamonds"));
        Assert.Equal(6, PlayerPrefs.GetInt("Product0"));
        Click("Back");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    /// <summary>
    /// With 499 coins the Red Car buy is refused. The buy at 1200 leaves 700, so the price is 500.
    /// After that, the second call by product id must charge nothing more for an owned
    /// non-consumable. The shop is reopened so the cell is rebuilt from the saved prefs.
    /// </summary>
    [Fact]
    public void PurchaseIsRefusedWithoutEnoughCoinsAndForAnOwnedNonConsumable()
    {
        StartGame();
        PlayerPrefs.SetInt("TotalCoins", 499);
        Click("Products");
        ProductUI car = Cell("Red Car");
        Press(car.CoinPurchaseButton);
        Assert.Equal(0, PlayerPrefs.GetInt("Product2"));
        Assert.Equal("499", Text("Coins"));
        Assert.True(car.NonConsumableLockedImage.activeSelf);
        PlayerPrefs.SetInt("TotalCoins", 1200);
        Press(car.CoinPurchaseButton);
        GameObject.FindObjectOfType<ProductsPurchaseHandler>().PurchaseProductWithCoinsWithProductId(2);
        Run();
        Assert.Equal(1, PlayerPrefs.GetInt("Product2"));
        Assert.Equal("700", Text("Coins"));
        Click("Back");
        Click("Products");
        car = Cell("Red Car");
        Assert.True(car.NonConsumablePurchasedImage.activeSelf);
        Assert.False(car.NonConsumableLockedImage.activeSelf);
        Assert.False(car.CoinPurchaseButton.gameObject.activeSelf);
        Assert.False(car.DiamondPurchaseButton.gameObject.activeSelf);
    }

    /// <summary>
    /// The stored count of 5 makes this the sixth launch. After Rate, resetting the count to 5 and
    /// launching again shows no prompt, because RatingSystemDisabled is now 1.
    /// </summary>
    [Fact]
    public void RatingPromptOnTheSixthLaunchRateOpensTheStorePage()
    {
        PlayerPrefs.SetInt("LaunchedCount", 5);
        Launch();
        Assert.Equal("Enjoying the game? Please rate us.", Text("RatingText"));
        Click("Rate");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=YOUR_GAME", Log.ToString());
        Assert.False(Shown("RatingDialogue"));
        Assert.Equal(1, PlayerPrefs.GetInt("RatingSystemDisabled"));
        Run(1.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        PlayerPrefs.SetInt("LaunchedCount", 5);
        Launch();
        Assert.False(Shown("RatingDialogue"));
    }

    /// <summary>
    /// Setting 4 gives no prompt and the next launch prompts. After RemindMeLater, setting 10 gives
    /// no prompt and the launch after it prompts. NotNow then clears the reminder flags of both the
    /// launch-based and the day-based prompt.
    /// </summary>
    [Fact]
    public void LaunchPromptWaitsForTheLimitAndAfterRemindMeLaterForTheReminder()
    {
        PlayerPrefs.SetInt("LaunchedCount", 4);
        Launch();
        Assert.False(Shown("RatingDialogue"));
        Launch();
        Click("RemindMeLater");
        Assert.Equal(1, PlayerPrefs.GetInt("LaunchCountRemindMeLatterStarted"));
        PlayerPrefs.SetInt("LaunchedCount", 10);
        Launch();
        Assert.False(Shown("RatingDialogue"));
        Launch();
        Click("NotNow");
        Assert.Equal(0, PlayerPrefs.GetInt("LaunchCountRemindMeLatterStarted"));
        Assert.Equal(0, PlayerPrefs.GetInt("DayBasedRatingRemindMeLatterStarted"));
    }

    [Fact]
    public void DayPromptCountsDaysNotHoursAndAfterRemindMeLaterWaitsForTheReminder()
    {
        // Prompts at 4 days, then after remind me later at 6; 3 days are 72 hours, past 4 if hours were compared.
        foreach (int days in new[] { 3, 4, 5, 6 })
        {
            PlayerPrefs.SetString("LastLaunchTime", DateTime.Now.AddDays(-1).ToString());
            PlayerPrefs.SetString("DayBasedRatingTimeStart", DateTime.Now.AddDays(-days).ToString());
            Launch();
            // Even day counts are expected to prompt. Three days shows nothing, four prompts, five
            // falls short of the reminder after RemindMeLater, and six prompts again.
            Assert.Equal(days % 2 == 0, Shown("RatingDialogue"));
            if (days == 4)
            {
                Click("RemindMeLater");
                Assert.Equal(1, PlayerPrefs.GetInt("DayBasedRatingRemindMeLatterStarted"));
            }
        }
        // This answers the prompt left open by the six-day round.
        Click("NotNow");
        Assert.Equal(0, PlayerPrefs.GetInt("DayBasedRatingRemindMeLatterStarted"));
    }

    /// <summary>
    /// Purchases one and two prompt on the second. RemindMeLater sets both reminder flags, and
    /// purchases three and four prompt again. After Rate, purchases five and six show nothing. Six
    /// buys at 100 coins each leave 400 of the 1000.
    /// </summary>
    [Fact]
    public void EverySecondCoinPurchasePromptsUntilTheGameIsRated()
    {
        StartGame();
        PlayerPrefs.SetInt("TotalCoins", 1000);
        Click("Products");
        ProductUI nitro = Cell("Nitro Boost");
        Press(nitro.CoinPurchaseButton);
        Assert.False(Shown("RatingDialogue"));
        Press(nitro.CoinPurchaseButton);
        Click("RemindMeLater");
        Assert.Equal(1, PlayerPrefs.GetInt("LaunchCountRemindMeLatterStarted"));
        Assert.Equal(1, PlayerPrefs.GetInt("DayBasedRatingRemindMeLatterStarted"));
        Press(nitro.CoinPurchaseButton);
        Press(nitro.CoinPurchaseButton);
        Click("Rate");
        Assert.Equal(1, PlayerPrefs.GetInt("RatingSystemDisabled"));
        Press(nitro.CoinPurchaseButton);
        Press(nitro.CoinPurchaseButton);
        Assert.False(Shown("RatingDialogue"));
        Assert.Equal(400, PlayerPrefs.GetInt("TotalCoins"));
    }

    /// <summary>
    /// The banner is hidden on the main menu, shown on the screen reached by Start, and hidden
    /// again in Gameplay.
    /// </summary>
    [Fact]
    public void GameStartShowsAVideoAdAndTheBannerShowsInMenusButNotInGameplay()
    {
        StartGame();
        Assert.Equal(1, Count("Ads: showing video, Finished"));
        Assert.False(Advertisement.Banner.isShown);
        Click("Start");
        Assert.True(Advertisement.Banner.isShown);
        Click("Play");
        Assert.Equal("Gameplay", Application.loadedLevelName);
        Assert.False(Advertisement.Banner.isShown);
    }

    /// <summary>
    /// With seed 3, about 30% of 1000 GamePaused draws pick a video, and the assert allows 250 to
    /// 350. On BackToMainMenu the result follows a fixed pattern where two NONEs come before each
    /// video.
    /// </summary>
    [Fact]
    public void AdTypeFollowsTheSharesLaidEndToEndAndTheSkipCount()
    {
        UnityEngine.Random.InitState(3);
        AdvertisementHandler ads = AdvertisementHandler.GetInstance();
        int videos = Enumerable.Range(0, 1000).Count(_ => ads.GetAdTypeToShowAtAdEvent(AdvertisementEventType.GamePaused) == AdvertisementType.UnityAd);
        Assert.InRange(videos, 250, 350);
        AdvertisementType none = AdvertisementType.NONE, video = AdvertisementType.UnityAd;
        Assert.Equal(new[] { none, none, video, none, none, video },
            Enumerable.Range(0, 6).Select(_ => ads.GetAdTypeToShowAtAdEvent(AdvertisementEventType.BackToMainMenu)));
    }

    [Fact]
    public void IconAdRollRollsAgainAndIconOnlyOrMissingEventsShowNothing()
    {
        UnityEngine.Random.InitState(5);
        AdvertisementEvent mixed = new AdvertisementEvent
        {
            DefinedName = AdvertisementEventType.GameComplete,
            Advertisements = new[]
            {
                new AdvertisementInfo { Type = AdvertisementType.IconAd, Percentage = 50 },
                new AdvertisementInfo { Type = AdvertisementType.UnityAd, Percentage = 50 },
            },
        };
        // This call is needed before any draw, because the random ranges of the event are built
        // from its percentages here.
        mixed.RefreshAdvertisementRandomRangeLimits();
        AdvertisementHandler ads = new AdvertisementHandler { Events = new[] { mixed } };
        // Every one of the 50 draws must come out as a video. When a draw lands on the icon half,
        // the handler rolls again and logs that it did.
        Assert.All(Enumerable.Range(0, 50).Select(_ => ads.GetAdTypeToShowAtAdEvent(AdvertisementEventType.GameComplete)),
            type => Assert.Equal(AdvertisementType.UnityAd, type));
        Assert.Contains("Was Selection Icon Ad, Looping Again", Log.ToString());
        // GameStarted is not in this handler's event list, so the draw gives NONE.
        Assert.Equal(AdvertisementType.NONE, ads.GetAdTypeToShowAtAdEvent(AdvertisementEventType.GameStarted));
        Assert.Equal(AdvertisementType.NONE, AdvertisementHandler.GetInstance().GetAdTypeToShowAtAdEvent(AdvertisementEventType.SelectionScreenEntred));
    }

    [Fact]
    public void RewardedVideoInTheStoreAddsCoinsWhenWatched()
    {
        StartGame();
        Click("Store");
        Click("WatchVideo");
        Assert.Equal(1, Count("Ads: showing rewardedVideo, Finished"));
        Assert.Equal("50", Text("Coins"));
    }

    [Fact]
    public void RewardedVideoButtonWaitsForTheAdServiceAndASkippedVideoGivesNoCoins()
    {
        // The Store is loaded directly, skipping the start scene, so the ad service is not yet
        // initialized and the reward button stays hidden.
        Load("Store");
        Assert.False(Shown("WatchVideo"));
        Advertisement.Initialize("test");
        Run();
        // The Skipped result makes the next video report as skipped, and the coin total stays at
        // 0.
        Advertisement.result = ShowResult.Skipped;
        Click("WatchVideo");
        Assert.Equal(1, Count("Ads: showing rewardedVideo, Skipped"));
        Assert.Equal("0", Text("Coins"));
    }

    [Fact]
    public void AdsTestSceneGivesTheEventsAdFetchesAFileKeepsOneSingletonAndGoesBack()
    {
        // Read before its own Awake, as another script's Awake may; it stays and is kept on load.
        UnitySingleton early = null;
        // Builds a scene whose only script creates the singleton and reads Instance at once.
        EngineHost.RegisterScene("Early", () => { early = new GameObject("UnitySingleton").AddComponent<UnitySingleton>(); Assert.Same(early, UnitySingleton.Instance); });
        Load("Early");
        StartGame();
        Click("AdsTest");
        AdvertisementSettingsReadTest test = GameObject.FindObjectOfType<AdvertisementSettingsReadTest>();
        // Before AtEvent is set, the test scene's event shows no ad. Setting it to GameStarted
        // makes the next click pick a video.
        Click("TestAd");
        Assert.Equal(AdvertisementType.NONE, test.AdShowingThisTime);
        test.AtEvent = AdvertisementEventType.GameStarted;
        Click("TestAd");
        Assert.Equal(AdvertisementType.UnityAd, test.AdShowingThisTime);
        Click("GetFile");
        // The file is fetched outside the frame loop, so WaitFor sleeps between frames until its
        // log line appears once.
        WaitFor(() => Count("File Data 2") == 1);
        Click("GetSingleton");
        Click("GetSingleton");
        // Two GetSingleton clicks still leave one object, and it is the one made in the Early
        // scene.
        Assert.Single(GameObject.FindObjectsOfType<UnitySingleton>());
        Assert.True(early == UnitySingleton.Instance);
        Click("MainMenu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Shown("UnitySingleton"));
    }

    [Fact]
    public void IconAdsShowTheDownloadedIconsInTurnAndOpenTheirStorePages()
    {
        // The icon rotation delay is taken from the handler's settings.
        AdInitializer.DelayPerIconAd = AdvertisementHandler.GetInstance().DelayPerIconAd;
        Load("MainMenu");
        UnityEngine.UI.Image icon = GameObject.Find("IconAd").GetComponent<UnityEngine.UI.Image>();
        Sprite before = null;
        for (int i = 0; i < 3; i++)
        {
            // The icons alternate as first, second, first. With i/2, the expected download count
            // runs 1, 1, 2 and so does the store-page count. The widths 16 and 32 are the ones
            // written into the PNG headers by Game.Icon.
            WaitFor(() => Count("Done Icon From URL " + Icons[i % 2].IconURL) == 1 + i / 2);
            // The icon shown before is freed with its texture.
            Assert.True(before == null && (i == 0 || before.texture == null));
            before = icon.sprite;
            Assert.Equal(new[] { 16f, 32f }[i % 2], ((RectTransform)icon.transform).sizeDelta.x);
            Assert.Equal(1f, icon.color.a);
            Click("IconAd");
            Assert.Equal(1 + i / 2, Count("OpenURL " + Icons[i % 2].PlayStoreURL));
        }
    }

    [Fact]
    public void InformationPrivacyAndUpdateDialogsShowOnceWithTheirTextsAndButtons()
    {
        // This is set before the start scene runs, so the main menu picks it up when it first
        // appears.
        AdvertisementHandler.GetInstance().ShowUpdateDialogueOnMainMenu = true;
        StartGame();
        // Exactly one handler exists for each dialogue.
        Assert.Single(GameObject.FindObjectsOfType<InformationDialogueHandler>());
        Assert.Single(GameObject.FindObjectsOfType<PrivacyPolicyHandler>());
        Assert.Single(GameObject.FindObjectsOfType<UpdateDialogueHandler>());
        Assert.Equal("What's New", Text("InfoHeading"));
        Assert.Equal("Five new levels and a daily reward every day.", Text("InfoText"));
        Assert.StartsWith("We show ads and keep your progress", Text("PrivacyText"));
        Assert.StartsWith("A new version is out.", Text("UpdateText"));
        Click("InfoDone");
        Click("ReadPrivacyPolicy");
        Click("UpdateNow");
        Assert.Equal(1, Count("OpenURL https://YOUR_SITE/privacy"));
        Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id=YOUR_GAME"));
        // Going to the Store and coming back to MainMenu must not open any of the three dialogues
        // again.
        Click("Store");
        Back();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(Shown("InformationDialogue") || Shown("PrivacyDialogue") || Shown("UpdateDialogue"));
    }
}
