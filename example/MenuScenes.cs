/*
 * Registers the menu prefabs and the Splash_Scene and Main_Scene builders. Splash builds a sound
 * pool and a canvas with SplashScript. MainScene builds the GameManager, the sound pool, a canvas,
 * the HUD and the fade, then the menu buttons, garage and power-up shop, and passes the rest to
 * Fill with some fields skipped. After Fill, several placeholders are renamed, reparented or
 * hidden, and clicks are wired by method name through Host.WireClick. Popup and Clickable build
 * the full-screen UI prefabs.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Splash_Scene and Main_Scene, and the prefabs the menu loads.</summary>
static class MenuScenes
{
    /// <summary>
    /// The prefabs are registered before the scene builders.
    /// </summary>
    public static void Register()
    {
        Prefabs();
        Host.RegisterScene("Splash_Scene", Splash);
        Host.RegisterScene("Main_Scene", MainScene);
    }

    /// <summary>
    /// The splash has a sound pool but no GameManager.
    /// </summary>
    static void Splash()
    {
        Common.SoundPool();
        GameObject canvas = Ui("Canvas", null, 1080, 1920, typeof(Canvas));
        var splash = Ui("Splash", canvas.transform, 1080, 1920, typeof(Image), typeof(SplashScript)).GetComponent<SplashScript>();
        splash.titleImage = Ui("titleImage", splash.transform, 600, 200, typeof(Image));
        splash.studiosImage = Ui("studiosImage", splash.transform, 600, 100, typeof(Image));
        // The chained assignment makes both images fully transparent.
        splash.titleImage.GetComponent<Image>().color = splash.studiosImage.GetComponent<Image>().color = Color.clear;
        // loadScreen is not wired by hand, so it has to come from Fill before the next line hides
        // it.
        Fill(splash);
        splash.loadScreen.SetActive(false);
    }

    /// <summary>
    /// GameManagerObject gets null, and mainHudRef is set once the HUD exists.
    /// </summary>
    static void MainScene()
    {
        // The GameManager and the sound pool are made first, so that they start before the HUD uses them.
        GameManager gm = Common.GameManagerObject(null);
        Common.SoundPool();
        GameObject canvas = Ui("Canvas", null, 1080, 1920, typeof(Canvas));
        // The HUD's AudioSource is what Program.Show reports as the menu music.
        GameObject hud = Ui("Hud", canvas.transform, 1080, 1920, typeof(MainHudView), typeof(AudioSource));
        gm.mainHudRef = hud;
        Common.Fade();
        var view = hud.GetComponent<MainHudView>();
        view.canvas = canvas.GetComponent<Canvas>();

        // The menu buttons sit together in one group, the HUD's third child.
        Ui("TopBar", hud.transform, 1080, 200);
        // Adding or moving a child ahead of MenuButtons changes which object is third.
        Ui("CarDisplay", hud.transform, 600, 600);
        Transform buttons = Ui("MenuButtons", hud.transform, 1080, 300).transform;
        // Because of the Button, Ui also adds an Image and a child named "Text" for the label.
        view.startGameButton = Ui("startGameButton", buttons, 300, 120, typeof(Button), typeof(Animation)).GetComponent<Button>();
        // Badged adds a hidden badge, and Show prints it as on or off.
        view.carShopButton = Badged(Ui("carShopButton", buttons, 200, 120, typeof(Button), typeof(Animation))).GetComponent<Button>();
        view.carUpgradesButton = Badged(Ui("carUpgradesButton", buttons, 200, 120, typeof(Button))).GetComponent<Button>();
        view.mapScreenButton = Ui("mapScreenButton", buttons, 200, 120, typeof(Button), typeof(Animation)).GetComponent<Button>();
        // This object gets a Text of its own as well as the "Text" label child that Ui adds for a
        // Button.
        view.playerNameEdit = Ui("playerNameEdit", hud.transform, 300, 80, typeof(Button), typeof(Text)).GetComponent<Button>();
        view.playerCarIcon = Ui("playerCarIcon", hud.transform, 400, 400, typeof(Image), typeof(PlayerCarIconScript)).GetComponent<Image>();
        // The garage and the shop hang under the canvas, not under the HUD.
        view.carSelectionPanel = Garage(canvas.transform);
        view.carUpgradesPanel = PowerUpShop(canvas.transform);
        // The four named fields stay null.
        Fill(view, null, "giftCarPanel", "popupPanel", "tempParentObject", "tempParentObject2");
        // Fill named the placeholder after its field; this gives it another name.
        view.gasCooldownBG.name = "gasCooldown";
        // Passing false keeps the child's local layout under its new parent.
        view.currentGasCooldown.transform.SetParent(view.gasCooldownBG.transform, false);
        foreach (GameObject g in new[] { view.showAdPanel, view.mapPanel, view.loadscreen }) g.SetActive(false);
        view.showAdPanel.name = "ShopPanel";
        // Made after Fill, because mapPanel only exists once Fill has run.
        Button closeMap = Ui("mapCloseButton", view.mapPanel.transform, 100, 100, typeof(Button)).GetComponent<Button>();
        Host.WireClick(closeMap, view, "closeMapButtonHandler");
    }

    /// <summary>
    /// Returns the same button with a NotificationIcon whose badge starts hidden.
    /// </summary>
    static GameObject Badged(GameObject button)
    {
        button.AddComponent<NotificationIcon>().notificationIcon = Inactive(Ui("badge", button.transform, 30, 30, typeof(Image)));
        return button;
    }

    /// <summary>
    /// Both halves of the garage start hidden.
    /// </summary>
    static CarSelectionPanel Garage(Transform canvas)
    {
        var garage = Ui("Garage", canvas, 1080, 1920, typeof(CarSelectionPanel)).GetComponent<CarSelectionPanel>();
        garage.topPanel = Inactive(Ui("garageTop", garage.transform, 1080, 200)).GetComponent<RectTransform>();
        garage.bottomPanel = Inactive(Ui("garageBottomPanel", garage.transform, 1080, 1700)).GetComponent<RectTransform>();
        Transform bottom = garage.bottomPanel;
        garage.backButton = Ui("garageBackButton", garage.topPanel, 100, 100, typeof(Button)).GetComponent<Button>();
        garage.centerReference = Ui("centerReference", bottom, 10, 10).GetComponent<RectTransform>();
        garage.scrollPanel = Ui("carStrip", bottom, 6000, 400).GetComponent<RectTransform>();
        garage.carNameText = Ui("carNameText", bottom, 400, 80, typeof(Text)).GetComponent<Text>();
        garage.nextBtn = Ui("nextBtn", bottom, 100, 100, typeof(Button));
        garage.prevBtn = Ui("prevBtn", bottom, 100, 100, typeof(Button));
        garage.carUpgradePanel = Ui("carUpgradePanel", bottom, 1080, 600).GetComponent<RectTransform>();
        garage.carPurchasePanel = Ui("carPurchasePanel", bottom, 1080, 600).GetComponent<RectTransform>();
        // The first Fill puts every empty field except the five purchase ones under
        // carUpgradePanel. The second Fill then finds only those five still empty and puts them
        // under carPurchasePanel. Finally carPurchaseText moves under carPurchaseTextParent.
        Fill(garage, garage.carUpgradePanel, "carPurchaseTextParent", "carPurchaseText", "carPurchaseButton", "carPurchaseCost", "unlockFirstText");
        Fill(garage, garage.carPurchasePanel);
        garage.carPurchaseText.transform.SetParent(garage.carPurchaseTextParent.transform, false);
        // The strip's drag events, wired in the inspector to StartDrag and EndDrag.
        Host.WireClick(Ui("stripDragStart", bottom, 100, 100, typeof(Button)).GetComponent<Button>(), garage, "StartDrag");
        Host.WireClick(Ui("stripDragEnd", bottom, 100, 100, typeof(Button)).GetComponent<Button>(), garage, "EndDrag");
        return garage;
    }

    /// <summary>
    /// The shop's empty fields get placeholders under its hidden bottom panel.
    /// </summary>
    static CarUpgradesPanel PowerUpShop(Transform canvas)
    {
        var shop = Ui("PowerUpShop", canvas, 1080, 1920, typeof(CarUpgradesPanel)).GetComponent<CarUpgradesPanel>();
        shop.topPanel = Inactive(Ui("upgradesTop", shop.transform, 1080, 200)).GetComponent<RectTransform>();
        shop.bottomPanel = Inactive(Ui("upgradesBottomPanel", shop.transform, 1080, 1700)).GetComponent<RectTransform>();
        shop.backButton = Ui("upgradesBackButton", shop.topPanel, 100, 100, typeof(Button)).GetComponent<Button>();
        return Fill(shop, shop.bottomPanel);
    }

    /// <summary>
    /// Clickable adds a Button to the panel root and wires its ClickHandler.
    /// </summary>
    static void Prefabs()
    {
        Host.Prefab("UI/TutorialPanel", () => Clickable(Fill(Ui("TutorialPanel", null, 1080, 1920, typeof(TutorialDescription)).GetComponent<TutorialDescription>()), "ClickHandler"));
        Host.Prefab("UI/GiftCarPanel", () => Clickable(Fill(Ui("GiftCarPanel", null, 1080, 1920, typeof(GiftCarScript)).GetComponent<GiftCarScript>()), "ClickHandler"));
        Host.Prefab("UI/CarPurchasedPanel", () => Clickable(Fill(Ui("CarPurchasedPanel", null, 1080, 1920, typeof(CarPurchasedScript)).GetComponent<CarPurchasedScript>()), "ClickHandler"));
        Host.Prefab("UI/EnterYourNamePopUp", () => Popup<PlayerNamePopUp>("EnterYourNamePopUp"));
        Host.Prefab("UI/RateMyAppPopUp", () => Popup<RateAppPopUp>("RateMyAppPopUp"));
        Host.Prefab("UI/GasGIftPopUp", () => Popup<GasGiftPopUp>("GasGiftPopUp"));
        // Both OutOfCashScript popups leave prevPanel empty.
        Host.Prefab("UI/WatchAdToRefuelPopUp", () => Popup<OutOfCashScript>("WatchAdToRefuelPopUp", "prevPanel"));
        Host.Prefab("UI/GetMoreCurrencyPopUp", () => Popup<OutOfCashScript>("GetMoreCurrencyPopUp", "prevPanel"));
        Host.Prefab("UI/PlayerCarIcon", () => Ui("PlayerCarIcon", null, 400, 400, typeof(Image), typeof(PlayerCarIconScript)));
        Host.Prefab("UI/CarIcon", () => Ui("CarIcon", null, 300, 300, typeof(Image)));
        // Three groups of 15 paths. Each object's name is the part of side after its slash
        // followed by the index, for example MainWeapon_ from MainWeapons/MainWeapon_.
        foreach (string side in new[] { "MainWeapons/MainWeapon_", "LeftWeapons/LeftWeapon_", "RightWeapons/RightWeapon_" })
            for (int i = 0; i < 15; i++)
                Host.Prefab("UI/Weapons/" + side + i, () => Ui(side.Substring(side.IndexOf('/') + 1) + i, null, 60, 60, typeof(Image)));
    }

    /// <summary>
    /// Makes a full-screen UI object with T, fills it (skipping the named fields) and returns the
    /// object.
    /// </summary>
    static GameObject Popup<T>(string name, params string[] skip) where T : Component
    {
        return Fill(Ui(name, null, 1080, 1920, typeof(T)).GetComponent<T>(), null, skip).gameObject;
    }

    /// <summary>
    /// Returns the panel's object, whose new Button calls the named method.
    /// </summary>
    static GameObject Clickable(Component panel, string method)
    {
        Host.WireClick(panel.gameObject.AddComponent<Button>(), panel, method);
        return panel.gameObject;
    }
}
