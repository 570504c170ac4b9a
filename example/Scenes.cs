/*
 * Builds every scene of the game in code and registers each builder with the engine host under its
 * scene name. Program calls Register once after EngineHost.Reset, which empties the scene table.
 * The host then runs a builder each time its scene loads, so every visit makes fresh objects.
 * Dialogs and list cells made with EngineHost.Prefab are assets that are copied with Instantiate,
 * and their buttons call the handler on the prefab; when the host copies one, it re-points those
 * listeners to the copied handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from the project's own components with only the objects they
/// reference or look up by name. Buttons call the components' public methods, as onClick does in a
/// scene. Icons and sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    public const string StartScene = "Start";

    public static void Register()
    {
        // RegisterScene stores builders by name, so registering a name again replaces its builder.
        // A load request for a name with no builder logs an error and leaves the current scene in
        // place.
        EngineHost.RegisterScene(StartScene, BuildStart);
        EngineHost.RegisterScene("MainMenu", BuildMainMenu);
        EngineHost.RegisterScene("LevelSelection", BuildLevelSelection);
        EngineHost.RegisterScene("Gameplay", BuildGameplay);
        EngineHost.RegisterScene("ProductPurchase", BuildProductPurchase);
        EngineHost.RegisterScene("Store", BuildStore);
        EngineHost.RegisterScene("MASHInGameLoadingAnimated", () => Add<MASHInGameLoading>(Label("Loading", null, "Loading...").gameObject));
        EngineHost.RegisterScene("AdsTestScene", BuildAdsTestScene);
    }

    /// <summary>
    /// Because worldPositionStays is false, a child keeps the local position, rotation and scale it
    /// is given instead of being adjusted to hold its world placement. An object made inactive gets
    /// no Awake at load, since the host wakes only objects that are active in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Builders run inside EngineHost.Load, which holds back Awake and OnEnable until the builder
    /// returns. Fields set on a component after Add are therefore in place by the time it wakes.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(Make(name, parent));
        t.text = text;
        return t;
    }

    /// <summary>
    /// The listener is added to onClick at runtime, and EngineHost.Click reaches it through the
    /// Button's pointer click handler. A button that is not interactable, or not active and
    /// enabled, is left out of Program's clickable list.
    /// </summary>
    static Button ButtonOn(string name, GameObject parent, UnityAction onClick)
    {
        Button b = Add<Button>(Make(name, parent));
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Each call makes its own root object named CoinsDiamonds, so a scene gets one display per
    /// call, and the next load destroys it with the rest of the scene.
    /// </summary>
    static void CoinsAndDiamonds()
    {
        CoinsDiamondsDisplayCount count = Add<CoinsDiamondsDisplayCount>(Make("CoinsDiamonds"));
        count.CoinsCountDisplay = Label("Coins", count.gameObject);
        count.DiamondsCountDisplay = Label("Diamonds", count.gameObject);
    }

    static void BuildStart()
    {
        // AdInitializer keeps its object across loads in Awake, and this is the only builder that
        // adds one. The statics it fills in Start therefore outlive this scene.
        Add<AdInitializer>(Make("AdInitializer"));

        // The rating dialog is a prefab asset whose three buttons are wired to the handler on the
        // prefab. A copy made with Instantiate gets listeners that call the copy's handler
        // instead.
        GameObject dialogue = EngineHost.Prefab("RatingDialogue");
        RatingDialogueHandler rating = Add<RatingDialogueHandler>(dialogue);
        Label("RatingText", dialogue, "Enjoying the game? Please rate us.");
        ButtonOn("Rate", dialogue, rating.RateButtonPressed);
        ButtonOn("NotNow", dialogue, rating.NotNowButtonPressed);
        ButtonOn("RemindMeLater", dialogue, rating.RemindMeLatterButtonPressed);
        RatingSystem ratingSystem = Add<RatingSystem>(Make("RatingSystem"));
        ratingSystem.RatingDialoguePrefab = dialogue;
        ratingSystem.RatingEvents = new[] { new RateEvent { RateEventName = "AnyCoinPurchase", RateEventLimit = 2 } };

        Add<MASHStartLoading>(Label("Splash", null, "Welcome").gameObject);
    }

    static void BuildMainMenu()
    {
        GameObject menu = Make("MainMenu");
        MainMenuButtons buttons = Add<MainMenuButtons>(menu);
        ButtonOn("Start", menu, buttons.StartButtonPressed);
        ButtonOn("Store", menu, buttons.StoreButtonPressed);
        ButtonOn("Products", menu, buttons.ProductsPurchaseButtonPressed);
        ButtonOn("MoreApps", menu, buttons.MoreAppsButtonClick);
        ButtonOn("MoreAppsCB", menu, buttons.MoreAppsCBButtonClick);
        ButtonOn("RateUs", menu, buttons.RateUsButtonClick);
        ButtonOn("PrivacyPolicy", menu, buttons.PrivacyPolicyButtonPress);
        ButtonOn("Facebook", menu, buttons.FBButtonClick);
        ButtonOn("Twitter", menu, buttons.TwitterButtonClick);
        ButtonOn("GPlus", menu, buttons.GPlusButtonClick);
        // The rate-us dialog is an ordinary active object, not a prefab, so it is part of the menu
        // from the start. Both of its buttons call methods of the menu's MainMenuButtons.
        GameObject rateUs = Make("RateUsDialogue");
        Label("RateUsText", rateUs, "Like the game? Rate us!");
        ButtonOn("RateUsNow", rateUs, buttons.RateUsButtonClick);
        ButtonOn("CloseRateUs", rateUs, buttons.CloseRateUs);

        MainMenuHandler handler = Add<MainMenuHandler>(menu);
        ButtonOn("AdsTest", menu, handler.LoadAdsTestSceneWithLoadingScreen);

        GameObject exit = EngineHost.Prefab("ExitDialogue");
        ExitButtonMainMenuHandler exitHandler = Add<ExitButtonMainMenuHandler>(exit);
        Label("ExitText", exit, "Do you want to quit?");
        ButtonOn("ExitYes", exit, exitHandler.ExitGameplayYesPressed);
        ButtonOn("ExitNo", exit, exitHandler.ExitGameplayNoPressed);
        MainMenuBackHandler back = Add<MainMenuBackHandler>(menu);
        back.ExitDialogue = exit;
        ButtonOn("Exit", menu, back.GameExitButtonPressed);

        DailyRewardsHandler dailyRewards = Add<DailyRewardsHandler>(Make("DailyRewards"));
        dailyRewards.DailyRewardDialoguePrefab = DailyRewardDialogue();
        ButtonOn("DailyReward", menu, dailyRewards.ShowDailyRewardScreen);

        GameObject info = EngineHost.Prefab("InformationDialogue");
        InformationDialogueHandler infoHandler = Add<InformationDialogueHandler>(info);
        infoHandler.Heading = Label("InfoHeading", info);
        infoHandler.Text = Label("InfoText", info);
        ButtonOn("InfoDone", info, infoHandler.DoneInformation);
        // Each dialog check gets a prefab asset rather than a scene object. The flags
        // AdInitializer fills from the advertisement settings are cleared by a check when it opens
        // its dialog.
        Add<InformationDialogueCheck>(menu).InformationDialogue = info;

        GameObject privacy = EngineHost.Prefab("PrivacyDialogue");
        PrivacyPolicyHandler privacyHandler = Add<PrivacyPolicyHandler>(privacy);
        privacyHandler.Text = Label("PrivacyText", privacy);
        ButtonOn("PrivacyOk", privacy, privacyHandler.Done);
        ButtonOn("ReadPrivacyPolicy", privacy, privacyHandler.PrivacyButtonPress);
        Add<PrivacyPolicyCheck>(menu).PrivacyDialogue = privacy;

        GameObject update = EngineHost.Prefab("UpdateDialogue");
        UpdateDialogueHandler updateHandler = Add<UpdateDialogueHandler>(update);
        updateHandler.UpdateText = Label("UpdateText", update);
        ButtonOn("UpdateNow", update, updateHandler.UpdateButtonPress);
        ButtonOn("UpdateNotNow", update, updateHandler.NotNowButtonPressed);
        Add<UpdateDialogueShowTest>(menu).UpdateDialogue = update;

        GameObject iconAd = Make("IconAd");
        IconAdHandler icons = Add<IconAdHandler>(iconAd);
        // The icon ad object is its own button: the Image holds the icon, and the Button on the
        // same object calls IconAdDidPressed.
        icons.icon = Add<Image>(iconAd);
        Add<Button>(iconAd).onClick.AddListener(icons.IconAdDidPressed);
        Add<IconAdPosition>(iconAd);
        // This object has only a name and a position and nothing here references it, so it matters
        // only to code that finds it by name.
        Make("IconAdPosition").transform.localPosition = new Vector3(-300, 500, 0);
        CoinsAndDiamonds();
    }

    /// <summary>
    /// The cell prefab stays a separate root asset that the dialog's handler refers to. A copy of
    /// the dialog still points RewardCellPrefab at this same cell, because the host maps only
    /// references that lie inside the copied tree.
    /// </summary>
    static GameObject DailyRewardDialogue()
    {
        GameObject cell = EngineHost.Prefab("RewardCell");
        ((RectTransform)cell.transform).sizeDelta = new Vector2(200, 200);
        DailyRewardUI ui = Add<DailyRewardUI>(cell);
        ui.Heading = Label("Day", cell);
        ui.Name = Label("Reward", cell);
        ui.Ammount = Label("Amount", cell);
        ui.Icon = Add<Image>(Make("Icon", cell));
        ui.Claimed = Label("Claimed", cell, "Claimed").gameObject;
        // Claimed starts hidden in the prefab, and CopyTree copies the active state, so every
        // copied cell starts with it hidden too.
        ui.Claimed.SetActive(false);

        GameObject dialogue = EngineHost.Prefab("DailyRewardDialogue");
        DailyRewardDialogueHandler handler = Add<DailyRewardDialogueHandler>(dialogue);
        handler.RewardCellPrefab = cell;
        GameObject strip = Make("Strip", dialogue);
        ((RectTransform)strip.transform).sizeDelta = new Vector2(800, 240);
        handler.RewardCellsParent = Make("RewardCells", strip);
        Add<HorizontalLayoutGroup>(handler.RewardCellsParent).spacing = 20;
        handler.ClaimObjectGlow = Make("Glow", dialogue);
        handler.Claim = ButtonOn("Claim", dialogue, handler.ClaimDailyReward).gameObject;
        handler.NoClaim = Make("NextReward", dialogue);
        // The countdown label is a child of NoClaim, so hiding NoClaim hides it as well.
        handler.TimeDisplay = Label("NextRewardIn", handler.NoClaim);
        ButtonOn("CloseDailyReward", dialogue, handler.CloseButtonPressed);
        handler.Rewards = new[]
        {
            new DailyReward { Reward = DailyReward.RewardType.Coins, CoinsToGive = 100 },
            new DailyReward { Reward = DailyReward.RewardType.Diamonds, DiamondsToGive = 2 },
            new DailyReward { Reward = DailyReward.RewardType.Product, ProductIdToGive = 0 },
            new DailyReward { Reward = DailyReward.RewardType.Coins, CoinsToGive = 300 },
            new DailyReward { Reward = DailyReward.RewardType.Product, ProductIdToGive = 1 },
            new DailyReward { Reward = DailyReward.RewardType.Diamonds, DiamondsToGive = 10 },
        };
        return dialogue;
    }

    static void BuildLevelSelection()
    {
        GameObject selection = Make("LevelSelection");
        SelectionSceneButtons buttons = Add<SelectionSceneButtons>(selection);
        // The settings store the level count, and the scene holds one button for each level.
        MASHGameplaySettings.getButtonsTypeInLevelSelectionIndex();
        GameObject levels = Make("Levels", selection);
        buttons.LevelButtonStyleParents = new[] { levels };
        // The limit is read from PlayerPrefs on every pass. It holds the TotalLevels value that
        // the gameplay settings wrote when they were first read in this run; a value of 0 makes no
        // level buttons.
        for (int i = 0; i < PlayerPrefs.GetInt("TotalLevels"); i++)
        {
            // The copy gives each lambda its own index. The loop variable i is one variable shared
            // by all iterations, so with 3 levels every button would otherwise call
            // LevelDidSelected(3). Names count from 1 and indexes from 0, so Level1 passes 0.
            int level = i;
            Button b = ButtonOn("Level" + (i + 1), levels, () => buttons.LevelDidSelected(level));
            Add<LevelSelectionButton>(b.gameObject).Lock = Label("Lock" + (i + 1), b.gameObject, "Locked").gameObject;
        }
        ButtonOn("Play", selection, buttons.NextButtonPressed);
        ButtonOn("Store", selection, buttons.StoreButtonPressed);
        ButtonOn("Products", selection, buttons.ProductsPurchaseButtonPressed);
        ButtonOn("Back", selection, buttons.BackButtonPress);
        Add<SelectionScreenBackHandler>(selection);
    }

    static void BuildGameplay()
    {
        GameObject gameplay = Make("Gameplay");
        GameplayScreensHandler screens = Add<GameplayScreensHandler>(gameplay);
        Add<RefreshLevelNoOnStart>(Label("LevelNo", gameplay).gameObject);
        ButtonOn("Win", gameplay, screens.LevelDidCompletedNonStatic);
        ButtonOn("Lose", gameplay, screens.LevelDidFailedNonStatic);
        ButtonOn("Pause", gameplay, screens.PauseButtonPressed);

        screens.PauseScreen = Make("PauseScreen");
        Label("PausedText", screens.PauseScreen, "Paused");
        ButtonOn("Resume", screens.PauseScreen, screens.ResumeButtonPressed);
        ButtonOn("Home", screens.PauseScreen, screens.HomeButtonPressed);

        screens.GCScreen = Make("GameCompleteScreen");
        Label("CompleteText", screens.GCScreen, "Level Complete");
        ButtonOn("NextLevel", screens.GCScreen, screens.NextLevelButtonPressed);
        ButtonOn("Restart", screens.GCScreen, screens.RestartButtonPressed);
        // Home appears on three screens and Restart on two. Program tells same-named clickable
        // objects apart by their order, as Home, Home#2 and Home#3, counting only those that are
        // clickable at that moment.
        ButtonOn("Home", screens.GCScreen, screens.HomeButtonPressed);

        screens.GFScreen = Make("GameFailScreen");
        Label("FailText", screens.GFScreen, "Level Failed");
        ButtonOn("Restart", screens.GFScreen, screens.RestartButtonPressed);
        ButtonOn("Home", screens.GFScreen, screens.HomeButtonPressed);

        screens.GiveCardOnLevelComplete = true;
        // The card screen is made inactive, so its generator gets no Awake or OnEnable at load,
        // and its buttons are not clickable until something activates the screen.
        screens.RandomCardScreen = Make("RandomCardScreen", null, false);
        RandomCardGiftGenerator cards = Add<RandomCardGiftGenerator>(screens.RandomCardScreen);
        cards.CardResultShowText = Label("RandomCardResult", screens.RandomCardScreen, "Pick a card");
        cards.Buttons = new GameObject[3];
        for (int i = 0; i < cards.Buttons.Length; i++)
        {
            // All three cards call the same parameterless method, so which card is picked is not
            // passed to it.
            cards.Buttons[i] = ButtonOn("Card" + (i + 1), screens.RandomCardScreen, cards.GiveRandomGiftWithSelectedLevel).gameObject;
        }
        cards.DoneButton = ButtonOn("CardDone", screens.RandomCardScreen, cards.GiftMessage).gameObject;
        cards.GameObjectToRecieveMessageAfterGiftRecieve = gameplay;
        cards.Message = "GiftDidGivenNonStatic";
        // There are three tiers, with TierId 0 to 2; each one lists the product ids, coin amounts
        // and diamond amounts given for its gifts.
        cards.Tiers = new[]
        {
            new RandomCardTier { TierId = 0, ProductIds = new[] { 0 }, Coins = new[] { 50, 100 }, Diamonds = new[] { 1 } },
            new RandomCardTier { TierId = 1, ProductIds = new[] { 0, 1 }, Coins = new[] { 100, 200 }, Diamonds = new[] { 2, 3 } },
            new RandomCardTier { TierId = 2, ProductIds = new[] { 2, 3 }, Coins = new[] { 300 }, Diamonds = new[] { 5 } },
        };

        GameObject exit = EngineHost.Prefab("GameplayExitDialogue");
        ExitButtonGameplayHandler exitHandler = Add<ExitButtonGameplayHandler>(exit);
        Label("ExitText", exit, "Leave the level?");
        ButtonOn("ExitYes", exit, exitHandler.ExitGameplayYesPressed);
        ButtonOn("ExitNo", exit, exitHandler.ExitGameplayNoPressed);
        Add<GamePlaySceneBackHandler>(gameplay).ExitDialogue = exit;
    }

    static void BuildProductPurchase()
    {
        // The cell's buy buttons call this ProductUI. In a copied cell they call the copy's
        // ProductUI, so each row buys through its own component.
        GameObject cell = EngineHost.Prefab("ProductCell");
        ProductUI ui = Add<ProductUI>(cell);
        ui.Name = Label("Name", cell);
        ui.Ammount = Label("Amount", cell);
        ui.ConsumablePurchasedCount = Label("Owned", cell);
        ui.PriceInCoins = Label("CoinsPrice", cell);
        ui.PriceInDiamonds = Label("DiamondsPrice", cell);
        ui.DebugStat = Label("Kind", cell);
        ui.Icon = Add<Image>(Make("Icon", cell));
        ui.NonConsumableLockedImage = Label("NotOwned", cell, "Not owned").gameObject;
        ui.NonConsumablePurchasedImage = Label("Purchased", cell, "Purchased").gameObject;
        ui.CoinPurchaseButton = ButtonOn("BuyWithCoins", cell, ui.PurchasedWithCoins);
        ui.DiamondPurchaseButton = ButtonOn("BuyWithDiamonds", cell, ui.PurchasedWithDiamonds);

        GameObject products = Make("Products");
        ProductsPurchaseHandler handler = Add<ProductsPurchaseHandler>(products);
        handler.ProductUICell = cell;
        handler.ProducUIParent = Make("ProductList", products);
        // There is one display per product in the gameplay settings, with ProductId equal to the
        // array index. If the settings have not been read yet, this read loads them, which also
        // writes TotalLevels to PlayerPrefs.
        handler.Products = new ProductDisplay[MASHGameplaySettings.getProducts().Length];
        for (int i = 0; i < handler.Products.Length; i++)
        {
            handler.Products[i] = new ProductDisplay { ProductId = i, Icon = new Sprite() };
        }
        ButtonOn("Back", products, Add<ProductSceneHandler>(products).StoreBackPressed);
        Add<BackHandler>(products);
        CoinsAndDiamonds();
    }

    static void BuildStore()
    {
        GameObject store = Make("Store");
        ButtonOn("Back", store, Add<StoreSceneHandler>(store).StoreBackPressed);
        WatchVideoGetCoins video = Add<WatchVideoGetCoins>(store);
        video.UI = ButtonOn("WatchVideo", store, video.WatchVideoAndGetCoins).gameObject;
        Add<BackHandler>(store);
        CoinsAndDiamonds();
    }

    static void BuildAdsTestScene()
    {
        GameObject test = Make("AdsTest");
        AdvertisementSettingsReadTest ads = Add<AdvertisementSettingsReadTest>(test);
        ButtonOn("TestAd", test, ads.TestAdToShowAtSelectedEvent);
        // A settings file the program ships beside itself, so the fetch stays on this machine.
        ads.url = new System.Uri(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "AdvertisementSettings.xml")).AbsoluteUri;
        ButtonOn("GetFile", test, ads.GetOnlineFileDataButtonClick);
        UnitySingletonGetTest singleton = Add<UnitySingletonGetTest>(test);
        ButtonOn("GetSingleton", test, singleton.GetInstance);
        ButtonOn("MainMenu", test, singleton.GoToMainMenuButtonPressed);
        Add<BackHandler>(test);
    }
}
