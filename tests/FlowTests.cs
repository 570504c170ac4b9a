/*
 * End-to-end tests that walk the game's scenes through the Game base class by loading scenes,
 * clicking named objects, pressing Back and advancing time. The state they check lives in
 * PlayerPrefs keys, the loaded level name, Time.timeScale and the shared Log text, where ads and
 * opened URLs are recorded. Helpers set up the common starting points: StartGame reaches MainMenu
 * through the splash, Play unlocks levels and starts one, and Finish wins the level and takes a
 * card. LogSince and SetLastClaim narrow the log or backdate the daily-reward clock, so timing
 * rules can be checked without waiting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests : Game
{
    void StartGame()
    {
        Load(Scenes.StartScene);
        // 1.5 s is enough for the splash to hand over to MainMenu, as the first test shows.
        Run(1.5f);
    }

    /// <summary>
    /// level is zero-based while the button names are one-based, so level 0 clicks "Level1".
    /// </summary>
    void Play(int level, int unlocked)
    {
        PlayerPrefs.SetInt("UnlockedLevelsCount", unlocked);
        Load("LevelSelection");
        Click("Level" + (level + 1));
        Click("Play");
    }

    void Finish()
    {
        Click("Win");
        Click("Card1");
        Click("CardDone");
    }

    string LogSince(Action action)
    {
        // The log length is recorded first, so the returned text holds only what the action added,
        // for example just the ad shown by one click.
        int mark = Log.ToString().Length;
        action();
        return Log.ToString().Substring(mark);
    }

    static void SetLastClaim(TimeSpan ago, int nextReward)
    {
        // The time is stored with DateTime.ToString in the current culture, the form the
        // daily-reward code is expected to parse.
        PlayerPrefs.SetString("LastSavedTime", (DateTime.Now - ago).ToString());
        PlayerPrefs.SetInt("NextDailyRewardToShowIndex", nextReward);
    }

    [Fact]
    public void StartSceneShowsSplashThenMainMenu_AndScenesChangeThroughLoadingScene()
    {
        Load(Scenes.StartScene);
        Assert.True(Shown("Splash"));
        Run(1.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        EngineHost.Click(GameObject.Find("Start"));
        // Each 0.05 s frame advances one step: the first shows the loading scene with its text,
        // and the next lands on LevelSelection.
        EngineHost.Frame(0.05f);
        Assert.Equal("MASHInGameLoadingAnimated", Application.loadedLevelName);
        Assert.Equal("Loading...", Text("Loading"));
        EngineHost.Frame(0.05f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuShowsStartAd_OpensLinks_AndOpensItsScenes()
    {
        StartGame();
        // Splitting on the ad message and skipping the first piece leaves one piece per
        // occurrence, so Single asserts the start ad was shown exactly once.
        Assert.Single(Log.ToString().Split("Ads: showing video, Finished").Skip(1));
        Assert.False(Shown("RateUsDialogue"));

        foreach (string link in new[] { "Facebook", "Twitter", "GPlus", "MoreApps", "RateUs", "PrivacyPolicy", "MoreAppsCB" })
        {
            // Each link button is expected to log an OpenURL with its configured address, and
            // MoreAppsCB to show the moreApps ad.
            Click(link);
        }
        string log = Log.ToString();
        Assert.Contains("OpenURL https://www.facebook.com/YOUR_PAGE", log);
        Assert.Contains("OpenURL https://twitter.com/YOUR_ACCOUNT", log);
        Assert.Contains("OpenURL https://plus.google.com/YOUR_PAGE", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_NAME", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=YOUR_GAME", log);
        Assert.Contains("OpenURL https://YOUR_SITE/privacy", log);
        Assert.Contains("Ads: showing moreApps, Finished", log);

        foreach ((string button, string scene) in new[] { ("Start", "LevelSelection"), ("Store", "Store"), ("Products", "ProductPurchase"), ("AdsTest", "AdsTestScene") })
        {
            Load("MainMenu");
            Click(button);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        // Opening Store and Products from MainMenu saves MainMenu as the scene their Back buttons
        // return to.
        Assert.Equal("MainMenu", PlayerPrefs.GetString("StoreBackScene"));
        Assert.Equal("MainMenu", PlayerPrefs.GetString("ProductBackScene"));
    }

    [Fact]
    public void MainMenuGameStartAd_WaitsUntilAdsAreInitialized()
    {
        Load("MainMenu");
        // With no AdInitializer in the scene, two seconds pass without a video ad. One appears
        // about a second after the initializer is added.
        Run(2);
        Assert.DoesNotContain("Ads: showing video", Log.ToString());
        new GameObject("AdInitializer").AddComponent<AdInitializer>();
        Run(1.1f);
        Assert.Contains("Ads: showing video, Finished", Log.ToString());
    }

    [Fact]
    public void RateUsPanel_ShowsOnVisits2_4_7_10()
    {
        var shownOn = new System.Collections.Generic.List<int>();
        for (int visit = 1; visit <= 10; visit++)
        {
            Load("MainMenu");
            if (Shown("RateUsDialogue"))
            {
                shownOn.Add(visit);
            }
        }
        // Only the 2nd, 4th, 7th and 10th MainMenu loads of the ten show the rate-us dialogue.
        Assert.Equal(new[] { 2, 4, 7, 10 }, shownOn);
        Click("CloseRateUs");
        Assert.False(Shown("RateUsDialogue"));
    }

    [Fact]
    public void BackKey_TogglesExitDialogs_AndLeavesTheOtherScreens()
    {
        StartGame();
        Back();
        Assert.True(Shown("ExitDialogue"));
        // The exit dialogue slows time to 0.01 instead of 0, and closing it restores 1.
        Assert.Equal(0.01f, Time.timeScale);
        Back();
        Assert.False(Shown("ExitDialogue"));
        Assert.Equal(1f, Time.timeScale);
        Click("Exit");
        Click("ExitNo");
        Assert.False(Shown("ExitDialogue"));
        Back();
        Click("ExitYes");
        Assert.True(EngineHost.QuitRequested);

        Load("Gameplay");
        Back();
        Assert.True(Shown("GameplayExitDialogue"));
        Back();
        Assert.False(Shown("GameplayExitDialogue"));
        Back();
        // With the skip count set to 2, confirming the gameplay exit is expected to show a video
        // ad before MainMenu loads.
        PlayerPrefs.SetInt("BackToMainMenuSkipCount", 2);
        string log = LogSince(() => EngineHost.Click(GameObject.Find("ExitYes")));
        Assert.Contains("Ads: showing video, Finished", log);
        Run();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        foreach (string scene in new[] { "LevelSelection", "Store", "ProductPurchase", "AdsTestScene" })
        {
            Load(scene);
            Back();
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(3, 3)]
    public void LevelSelection_LocksLevelsBeyondTheSavedCount(int saved, int unlocked)
    {
        PlayerPrefs.SetInt("UnlockedLevelsCount", saved);
        Load("LevelSelection");
        for (int i = 1; i <= 5; i++)
        {
            // Lock i is shown exactly when level i is above the unlocked count. For example, a
            // saved count of 0 is raised to 1 and written back, so only Lock2 to Lock5 show.
            Assert.Equal(i > unlocked, Shown("Lock" + i));
        }
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevelsCount"));
    }

    [Fact]
    public void LevelSelection_PlaysPickedUnlockedLevel_AndReturnsFromStoreAndProducts()
    {
        PlayerPrefs.SetInt("UnlockedLevelsCount", 3);
        Load("LevelSelection");
        Click("Level3");
        // Level5 is locked when the count is 3, so this click must not change the pick.
        // SelectedLevel stays 2, the zero-based index of Level3.
        Click("Level5");
        Click("Play");
        Assert.Equal("Gameplay", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));

        foreach (string button in new[] { "Store", "Products" })
        {
            Load("LevelSelection");
            Click(button);
            Click("Back");
            Assert.Equal("LevelSelection", Application.loadedLevelName);
        }
        Click("Back");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Gameplay_PausesFailsRestartsCompletesGoesToNextLevelAndHome()
    {
        Play(0, 1);
        Assert.Equal("Level 1", Text("LevelNo"));
        Click("Pause");
        Assert.True(Shown("PauseScreen"));
        Assert.Equal(0.01f, Time.timeScale);
        Click("Resume");
        Assert.False(Shown("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);

        Click("Lose");
        Assert.True(Shown("GameFailScreen"));
        Click("Restart");
        Assert.False(Shown("GameFailScreen"));
        // Restart hides the fail screen and puts time back at normal speed.
        Assert.Equal(1f, Time.timeScale);

        Finish();
        Assert.True(Shown("GameCompleteScreen"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        Click("NextLevel");
        Assert.Equal("Level 2", Text("LevelNo"));
        Click("Pause");
        Click("Home");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0, 2, "Level 2")]
    [InlineData(4, 5, "Level 5")]
    public void LevelComplete_UnlocksNothingBelowTheHighestOrAtTheLast_AndNextStaysOnTheLast(int level, int unlocked, string next)
    {
        // Finishing level 0 with 2 already unlocked leaves the count at 2. Finishing level 4, the
        // last, leaves 5, and NextLevel stays on Level 5.
        Play(level, unlocked);
        Finish();
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        Click("NextLevel");
        Assert.Equal(next, Text("LevelNo"));
    }

    [Fact]
    public void CardGift_GivesTheCardThenTheCompleteScreen()
    {
        Play(0, 1);
        Click("Win");
        Assert.True(Shown("RandomCardScreen"));
        Assert.False(Shown("CardDone") || Shown("GameCompleteScreen"));
        // Seeding Random fixes which gift the card gives, here 3 Nitro Boosts stored under
        // Product0.
        UnityEngine.Random.InitState(1);
        Click("Card2");
        Assert.Equal("Congratulations You Have Recieved Nitro Boost", Text("RandomCardResult"));
        Assert.Equal(3, PlayerPrefs.GetInt("Product0"));
        // Once one card is picked, all three are hidden so no second gift can be taken.
        Assert.False(Shown("Card1") || Shown("Card2") || Shown("Card3"));
        Click("CardDone");
        Assert.False(Shown("RandomCardScreen"));
        Assert.True(Shown("GameCompleteScreen"));
    }

    [Theory]
    [InlineData(1, 2, 1, "Diamonds")]
    [InlineData(3, 4, 3, "Diamonds")]
    [InlineData(4, 5, 300, "Coins")]
    public void CardGift_TierComesFromTheSelectedLevel(int level, int seed, int amount, string kind)
    {
        // The gift comes from the tier of the selected level. With these seeds, levels 1 and 3
        // give 1 and 3 Diamonds and level 4 gives 300 Coins, each added to Total plus the kind.
        Play(level, level + 1);
        Click("Win");
        UnityEngine.Random.InitState(seed);
        Click("Card1");
        Assert.Equal("Congratulations You Have Recieved " + amount + " " + kind, Text("RandomCardResult"));
        Assert.Equal(amount, PlayerPrefs.GetInt("Total" + kind));
    }

    [Fact]
    public void ProductsOnlyTier_GivesTheFreeProductThenNoGiftLeft()
    {
        PlayerPrefs.SetInt("Product2", 1);
        UnityEngine.Random.InitState(1);
        // Coins and diamonds are off and Product2 is already owned. The first gift is expected to
        // be Gold Car, and the second call finds nothing left.
        RandomCardTier tier = new RandomCardTier { GiveCoins = false, GiveDiamonds = false, ProductIds = new[] { 2, 3 } };
        Assert.Equal("Congratulations You Have Recieved Gold Car", tier.GiveRandomGift());
        Assert.Equal("No Gift Left", tier.GiveRandomGift());
    }

    [Fact]
    public void DailyRewards_FirstLaunchShowsTheCells_AndClaimGivesTheFirstReward()
    {
        Load("MainMenu");
        DailyRewardUI[] cells = UnityEngine.Object.FindObjectsOfType<DailyRewardUI>();
        // The six cells show the sequence of rewards. Today's cell is day 1, and the amounts match
        // the rewards claimed in the later tests, such as cell 2's 2 Diamonds.
        Assert.Equal(new[] { "Today", "Day 2", "Day 3", "Day 4", "Day 5", "Day 6" }, cells.Select(c => c.Heading.text));
        Assert.Equal(new[] { "Coins", "Diamonds", "Nitro Boost", "Coins", "Shield", "Diamonds" }, cells.Select(c => c.Name.text));
        Assert.Equal(new[] { "100", "2", "3", "300", "1", "10" }, cells.Select(c => c.Ammount.text));
        Assert.True(Shown("Claim"));
        Assert.False(Shown("NextReward"));

        Click("Claim");
        Assert.False(Shown("DailyRewardDialogue"));
        Assert.Equal("100", Text("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("NextDailyRewardToShowIndex"));
        // Claiming saves the current time as LastSavedTime and moves the next index on by one,
        // starting the next 24-hour wait.
        Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("LastSavedTime"))).TotalMinutes < 1);

        Click("DailyReward");
        Assert.False(Shown("Claim"));
        // Reopened right after claiming, the countdown shows just under 24 hours and the Claim
        // button stays hidden.
        Assert.Matches("^23:59:5[0-9]$", Text("NextRewardIn"));
    }

    [Theory]
    [InlineData(24.1, 2)]
    [InlineData(23.9, -1)]
    public void DailyReward_IsDueOnlyAfterMoreThanTheConfiguredHours(double hours, int rewardNow)
    {
        SetLastClaim(TimeSpan.FromHours(hours), 2);
        Load("MainMenu");
        // The reward is due only once more than 24 hours have passed. At 24.1 hours the stored
        // index 2 becomes DailyRewardToShowNow, and at 23.9 hours that key stays -1 and no
        // dialogue shows.
        Assert.Equal(rewardNow != -1, Shown("DailyRewardDialogue"));
        Assert.Equal(rewardNow, PlayerPrefs.GetInt("DailyRewardToShowNow"));
    }

    [Fact]
    public void DailyRewardCountdown_EndsWithTheNextRewardToClaim()
    {
        // The claim is backdated to 5 s short of 24 hours, so the countdown reads 3 or 4 s after
        // one frame and reaches zero within 5.5 s.
        SetLastClaim(TimeSpan.FromHours(24) - TimeSpan.FromSeconds(5), 1);
        Load("MainMenu");
        GameObject.Find("DailyRewards").GetComponent<DailyRewardsHandler>().ShowDailyRewardScreen();
        Run(0.05f);
        Assert.Matches("^00:00:0[34]$", Text("NextRewardIn"));
        Assert.False(Shown("Claim"));
        Run(5.5f);
        Assert.True(Shown("Claim"));
        Assert.False(Shown("NextReward"));
        Click("Claim");
        // Index 1 is the second reward, 2 Diamonds, so the total becomes 2.
        Assert.Equal(2, PlayerPrefs.GetInt("TotalDiamonds"));
    }

    [Fact]
    public void DailyRewards_WrapToTheFirstAfterTheLastIsClaimed()
    {
        // Index 5 is the last of the six rewards, 10 Diamonds. Claiming it wraps the next index
        // back to 0.
        SetLastClaim(TimeSpan.FromHours(25), 5);
        Load("MainMenu");
        Click("Claim");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.Equal(0, PlayerPrefs.GetInt("NextDailyRewardToShowIndex"));
    }
}
