/*
 * Checks the main menu and the panels it opens against saved state: first launch and splash, the
 * menu for a given save, music, the gas reminder on pause, Escape, starting a race, the empty
 * tank, the garage, the power-up shop, the name popup and the rating prompt. Tests that need a
 * particular save write ObscuredPrefs keys in FinishedTutorial's callback, load the menu with
 * Play.ToMenu and read labels by object name. Calling Play.ToMenu again after a quit or a closed
 * popup is how they check that a value was saved.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static bool Active(string name) => Play.Find(name) != null;

    [Fact]
    public void J1_launch_shows_the_splash_then_the_main_menu()
    {
        Play.NewSave();
        Scenes.Launch();
        Assert.Equal("Splash_Scene", Host.SceneName);
        Assert.True(ObscuredPrefs.GetBool("INITIATE_TUTORIAL"));
        // A default of -1 tells a stored zero apart from a missing key, so this shows first launch
        // wrote RaceCount as 0.
        Assert.Equal(0, ObscuredPrefs.GetInt("RaceCount", -1));
        Host.RunSeconds(9);
        // The splash is still up after 9 s and gone after 10 s, so it hands over to Main_Scene
        // within that second.
        Assert.Equal("Splash_Scene", Host.SceneName);
        Host.RunSeconds(1);
        Assert.Equal("Main_Scene", Host.SceneName);
        // A new save shows no cash, a full tank of 5, the boss Red Skull with 300 reputation and
        // an empty player name.
        Assert.Equal("0", Play.Text("currencyCash"));
        Assert.Equal("5 / 5", Play.Text("currentGasCount"));
        Assert.Equal("Red Skull", Play.Text("bossName"));
        Assert.Equal("300", Play.Text("bossRepText"));
        Assert.Equal("", Play.Text("playerNameEdit"));
        Play.NoErrors();
    }

    [Fact]
    public void J3_the_menu_shows_the_saved_player()
    {
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_CASH, 500);
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, 20);
            ObscuredPrefs.SetInt(BBConstants.CURRENT_GAME_LEVEL, 3);
            ObscuredPrefs.SetInt(BBConstants.PLAYER_HIGH_SCORE, 1234);
            ObscuredPrefs.SetInt(BBConstants.PLAYER_OWNED_CARS, 2);
            ObscuredPrefs.SetInt(BBConstants.PLAYER_CURRENT_EQUIPPED_CAR, 1);
            // Fifteen colon-separated entries with 2 at index 1, the equipped car, and -1
            // elsewhere; the icon then shows RightWeapon_2.
            ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_SECONDARY_WEAPONS, "-1:2:-1:-1:-1:-1:-1:-1:-1:-1:-1:-1:-1:-1:-1");
            ObscuredPrefs.SetString(BBConstants.PLAYER_NAME, "Ace");
            ObscuredPrefs.SetInt(BBConstants.GAS_CURRENT_COUNT, 3);
            ObscuredPrefs.SetFloat(BBConstants.GAS_CURRENT_COOLDOWN, 125.9f);
        });
        Play.ToMenu();
        Assert.Equal("500", Play.Text("currencyCash"));
        Assert.Equal("20", Play.Text("currencyGems"));
        Assert.Equal("3 / 5", Play.Text("currentGasCount"));
        // A cooldown of 125.9 s shows as 02:05: the fraction is dropped and 125 s is 2 min 5 s.
        Assert.Equal("02:05", Play.Text("currentGasCooldown"));
        // Level 3 shows Night Stalker and 1800 reputation, where a new save shows Red Skull and
        // 300.
        Assert.Equal("Night Stalker", Play.Text("bossName"));
        Assert.Equal("1800", Play.Text("bossRepText"));
        Assert.Equal("1234", Play.Text("highscoreText"));
        Assert.Equal("Ace", Play.Text("playerNameEdit"));
        var icon = Play.Find("playerCarIcon").GetComponent<PlayerCarIconScript>();
        Assert.Equal("Player_Car_1", icon.car.GetComponent<Image>().sprite.name);
        Assert.Equal("MainWeapon_0(Clone)", icon.mainWeapon.name);
        Assert.Equal("RightWeapon_2(Clone)", icon.rightWeapon.name);
    }

    [Fact]
    public void Menu_music_moves_on_to_another_theme_and_no_high_score_shows_before_one_is_set()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        // With no high score saved the label stays empty rather than showing 0.
        Assert.Equal("", Play.Text("highscoreText"));
        var music = Play.Find("Hud").GetComponent<AudioSource>();
        string first = music.clip.name;
        Assert.Equal("MenuTheme_1", first);
        Assert.True(music.isPlaying);
        // Resources hands out a one-second placeholder for a clip not registered, so when the
        // themes are such placeholders each 1.1 s step spans the end of one and the clip must
        // change.
        for (int i = 0; i < 5; i++)
        {
            string before = music.clip.name;
            Host.RunSeconds(1.1f);
            Assert.NotEqual(before, music.clip.name);
        }
    }

    [Fact]
    public void Pausing_schedules_the_full_tank_reminder_and_resuming_cancels_it()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        Host.Pause();
        // With a full tank there is nothing to remind about, so pausing schedules no notification.
        Assert.Empty(Host.Notifications);
        Host.Resume();

        var gas = Play.Game.GetComponent<GasBehaviour>();
        gas.UseGas();
        gas.UseGas();
        // Two uses leave 3 of 5 units, and the running refill is set to 300 s left.
        gas.gasCurrentCooldown = 300;
        Host.Pause();
        // 300 s left on the running refill and one more whole cooldown of 900 s.
        Assert.Equal(1200, (int)Host.Notifications.Single().delay.TotalSeconds);
        Assert.Equal(3, ObscuredPrefs.GetInt(BBConstants.GAS_CURRENT_COUNT));
        Host.Resume();
        Assert.Empty(Host.Notifications);
        Assert.Equal(3, gas.gasCurrentCount);
    }

    [Fact]
    public void Escape_saves_and_quits()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        // Cash is changed only in memory; reading 42 after the relaunch shows Escape saved before
        // quitting.
        Play.Game.currencyController.cash = 42;
        Host.PressKey(KeyCode.Escape);
        Host.RunFrames(1);
        Assert.True(Host.QuitRequested);
        Play.ToMenu();
        Assert.Equal(42, Play.Game.currencyController.cash);
    }

    [Fact]
    public void J5_starting_a_race_uses_fuel_and_loads_the_race()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        Play.Click("startGameButton");
        Assert.True(Active("loadscreen"));
        // The saved count drops from 5 to 4 on the click itself, before any frame runs, while the
        // load screen is up.
        Assert.Equal(4, ObscuredPrefs.GetInt(BBConstants.GAS_CURRENT_COUNT));
        Host.RunSeconds(1.1f);
        Assert.Equal("Game_Scene", Host.SceneName);
    }

    [Fact]
    public void An_empty_tank_gets_the_gas_gift_once_then_the_refuel_popup_leads_to_the_shop()
    {
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.GAS_CURRENT_COUNT, 0);
            ObscuredPrefs.SetFloat(BBConstants.GAS_CURRENT_COOLDOWN, 900);
        });
        Play.ToMenu();
        // Starting on an empty tank stays in Main_Scene and offers the gas gift instead of a race.
        Play.Click("startGameButton");
        Host.RunSeconds(0.5f);
        Assert.Equal("Main_Scene", Host.SceneName);
        Play.Click("reFuelGas");
        // The gift's refuel button closes the popup and fills the saved tank to 5.
        Host.RunSeconds(0.5f);
        Assert.False(Active("GasGiftPopUp"));
        Assert.Equal(5, ObscuredPrefs.GetInt(BBConstants.GAS_CURRENT_COUNT));

        // The gift has been used, so a second empty start no longer offers it; the refuel popup's
        // shop button then closes that popup and opens ShopPanel without leaving Main_Scene.
        Play.Game.GetComponent<GasBehaviour>().gasCurrentCount = 0;
        Play.Click("startGameButton");
        Host.RunSeconds(0.5f);
        Assert.False(Active("GasGiftPopUp"));
        Play.Click("goToShopBtn");
        Host.RunSeconds(0.5f);
        Assert.True(Active("ShopPanel"));
        Assert.False(Active("WatchAdToRefuelPopUp"));
        Assert.Equal("Main_Scene", Host.SceneName);
    }

    [Fact]
    public void J6_garage_upgrades_buys_the_next_car_and_selects_it()
    {
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_CASH, 1000);
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, 50);
        });
        Play.ToMenu();
        Play.OpenGarage();
        // On the first car the weapon and armour upgrades cost 120 and 40 cash, and unlocking its
        // secondary weapon costs 5 gems.
        Assert.Equal("Nebula", Play.Text("carNameText"));
        Assert.Equal("1/15", Play.Text("weaponLevelText"));
        Assert.Equal("120", Play.Text("weaponCostText"));
        Assert.Equal("40", Play.Text("armorCostText"));
        Assert.Equal("Unlock", Play.Text("secondaryWeaponLevelText"));
        Assert.Equal("5", Play.Text("secondaryWeaponCostText"));

        // Three upgrades in a row with no frame between them: cash 1000 - 120 - 40 = 840, gems 50
        // - 5 = 45, and the next weapon level costs 180.
        Play.Click("weaponUpgradeButton");
        Play.Click("armorUpgradeButton");
        Play.Click("secondaryWeaponUpgradeButton");
        Host.RunFrames(2);
        Assert.Equal(1000 - 120 - 40, Play.Game.currencyController.cash);
        Assert.Equal(45, Play.Game.currencyController.gems);
        Assert.Equal("2/15", Play.Text("weaponLevelText"));
        Assert.Equal("180", Play.Text("weaponCostText"));
        Assert.Equal("2/15", Play.Text("armorLevelText"));
        Assert.Equal("1/15", Play.Text("secondaryWeaponLevelText"));

        Play.Click("nextBtn");
        Host.RunSeconds(0.5f);
        Assert.Equal("Barracuda", Play.Text("carNameText"));
        // The second car costs 10 gems, taking 45 down to 35.
        Assert.Equal("10", Play.Text("carPurchaseCost"));
        Play.Click("carPurchaseButton");
        Host.RunFrames(2);
        Assert.Equal(35, Play.Game.currencyController.gems);
        Assert.True(Active("CarPurchasedPanel"));
        Play.Click("CarPurchasedPanel");
        Play.Click("garageBackButton");
        Host.RunSeconds(0.5f);
        Assert.False(Active("garageBottomPanel"));
        // Leaving the garage on the bought car equips car 1 and saves two owned cars.
        Assert.Equal(1, ObscuredPrefs.GetInt(BBConstants.PLAYER_CURRENT_EQUIPPED_CAR));
        Assert.Equal(2, ObscuredPrefs.GetInt(BBConstants.PLAYER_OWNED_CARS));
        Assert.Equal("Player_Car_1", Play.Find("playerCarIcon").GetComponent<PlayerCarIconScript>().car.GetComponent<Image>().sprite.name);

        // The last main weapon upgrade costs this car more than the one before it.
        Play.Game.playerGarageData.unlockedWeaponLevels[1] = 13;
        // The level shown is the stored level plus one: a stored 13 shows as 14/15, as a stored 0
        // shows as 1/15.
        Play.OpenGarage();
        Assert.Equal("14/15", Play.Text("weaponLevelText"));
        Assert.Equal("70290", Play.Text("weaponCostText"));
        Play.NoErrors();
    }

    [Fact]
    public void The_garage_asks_for_cars_in_order_keeps_the_selection_on_a_locked_car_and_badges_what_is_affordable()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        Assert.False(Play.Find("carShopButton").GetComponent<NotificationIcon>().notificationIcon.activeSelf);
        Play.OpenGarage();
        Play.Click("nextBtn");
        Play.Click("nextBtn");
        Host.RunSeconds(0.5f);
        // Two steps on is the third car, locked until Barracuda is bought, so it shows this
        // message and no purchase button.
        Assert.Equal("Purchase Barracuda first", Play.Text("unlockFirstText"));
        Assert.False(Active("carPurchaseButton"));
        Play.Click("prevBtn");
        Host.RunSeconds(0.5f);
        Assert.Equal("Barracuda", Play.Text("carNameText"));
        Play.Click("garageBackButton");
        Host.RunSeconds(0.5f);
        // Leaving on Barracuda, which is not owned, keeps car 0 selected.
        Assert.Equal(0, Play.Game.playerGarageData.currentSelectedCar);

        // 120 cash, the first car's weapon upgrade price seen in J6, turns the badge on after one
        // frame.
        Play.Game.currencyController.cash = 120;
        Host.RunFrames(1);
        Assert.True(Play.Find("carShopButton").GetComponent<NotificationIcon>().notificationIcon.activeSelf);
    }

    [Fact]
    public void The_menu_car_is_redrawn_as_the_selected_car_is_now_whichever_car_the_garage_is_left_on()
    {
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_CASH, 400);
            ObscuredPrefs.SetInt(BBConstants.PLAYER_OWNED_CARS, 2);
            // The string is 1 followed by fourteen :-1 entries, fifteen in all with 1 at index 0,
            // which the icon shows as LeftWeapon_1 for car 0.
            ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_SECONDARY_WEAPONS, "1" + string.Concat(Enumerable.Repeat(":-1", 14)));
        });
        Play.ToMenu();
        var icon = Play.Find("playerCarIcon").GetComponent<PlayerCarIconScript>();
        Assert.Equal("LeftWeapon_1(Clone)", icon.leftWeapon.name);
        Play.OpenGarage();
        Play.Click("nextBtn");
        Host.RunSeconds(0.5f);
        Play.Click("garageBackButton");
        Host.RunSeconds(0.5f);
        Assert.Equal("Player_Car_1", icon.car.GetComponent<Image>().sprite.name);
        // Car 1 has no secondary weapon saved, so both side weapons are gone from the redrawn
        // icon.
        Assert.True(icon.leftWeapon == null && icon.rightWeapon == null);

        Play.OpenGarage();
        // The garage opens on car 1; its weapon is upgraded, then the garage is left on the
        // unowned third car, which keeps car 1 selected and redraws its main weapon as
        // MainWeapon_1.
        Play.Click("weaponUpgradeButton");
        Play.Click("nextBtn");
        Host.RunSeconds(0.5f);
        Play.Click("garageBackButton");
        Host.RunSeconds(0.5f);
        Assert.Equal(1, Play.Game.playerGarageData.currentSelectedCar);
        Assert.Equal("MainWeapon_1(Clone)", icon.mainWeapon.name);
    }

    [Fact]
    public void Too_little_currency_opens_the_popup_whose_shop_button_closes_the_garage_for_the_shop()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        Play.OpenGarage();
        Play.Click("weaponUpgradeButton");
        Host.RunSeconds(0.5f);
        // Without the cash the upgrade leaves the stored level at 0 and opens GetMoreCurrencyPopUp
        // instead.
        Assert.Equal(0, Play.Game.playerGarageData.unlockedWeaponLevels[0]);
        Assert.True(Active("GetMoreCurrencyPopUp"));
        // The popup's shop button closes both the popup and the garage's bottom panel and opens
        // ShopPanel.
        Play.Click("goToShopBtn");
        Host.RunSeconds(0.5f);
        Assert.False(Active("GetMoreCurrencyPopUp"));
        Assert.False(Active("garageBottomPanel"));
        Assert.True(Active("ShopPanel"));
    }

    [Fact]
    public void J7_power_up_shop_upgrades_each_track_until_maxed()
    {
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_CASH, 5000);
            ObscuredPrefs.SetInt(BBConstants.POWER_UP_MAGNETIC_FIELD_LEVEL, 13);
        });
        Play.ToMenu();
        // 5000 cash covers an upgrade here, so the upgrades button carries its badge.
        Assert.True(Play.Find("carUpgradesButton").GetComponent<NotificationIcon>().notificationIcon.activeSelf);
        Play.Click("carUpgradesButton");
        Host.RunSeconds(0.5f);
        Assert.Equal("1/15", Play.Text("nitrousLevelText"));
        Assert.Equal("4075", Play.Text("nitrousCostText"));
        Play.Click("powerUpNitrousUpgradeButton");
        // 5000 - 4075 = 925; the bar then fills to the level over 15, 2/15, checked to three
        // decimals.
        Assert.Equal(925, Play.Game.currencyController.cash);
        Assert.Equal("2/15", Play.Text("nitrousLevelText"));
        Assert.Equal(2 / 15f, Play.Find("nitrousProgressBarImage").GetComponent<Image>().fillAmount, 3);

        // Enough cash for the magnet saved at 13, shown as 14/15, to take its last upgrade; at
        // 15/15 the button is hidden and the maxed text shown.
        Play.Game.currencyController.cash = 37196000;
        Play.Click("powerUpMagneticFieldUpgradeButton");
        Assert.Equal("15/15", Play.Text("magnetLevelText"));
        Assert.True(Active("magnetMaxxedText"));
        Assert.False(Active("powerUpMagneticFieldUpgradeButton"));

        Play.Game.currencyController.cash = 0;
        // With no cash the heal track stays at 1/15 and the currency popup opens.
        Play.Click("powerUpHealUpgradeButton");
        Host.RunSeconds(0.5f);
        Assert.Equal("1/15", Play.Text("healLevelText"));
        Assert.True(Active("GetMoreCurrencyPopUp"));
    }

    [Fact]
    public void J8_the_name_popup_saves_a_trimmed_name_and_a_blank_one_leaves_it_empty()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        Play.Click("playerNameEdit");
        Host.RunSeconds(0.5f);
        var popup = Play.Find("EnterYourNamePopUp");
        Assert.Equal(Vector2.zero, popup.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal("", Play.Find("nameField").GetComponent<InputField>().text);
        // Spaces around the typed name are trimmed, so the menu then shows Ace.
        Host.Type(Play.Find("nameField").GetComponent<InputField>(), "  Ace  ");
        Play.Click("goToShopBtn");
        Host.RunSeconds(0.5f);
        // The stub's == counts a destroyed object as null, so this checks that confirming
        // destroyed the popup.
        Assert.True(popup == null);

        Play.ToMenu();
        Assert.Equal("Ace", Play.Text("playerNameEdit"));
        Play.Click("playerNameEdit");
        Host.RunSeconds(0.5f);
        Assert.Equal("Ace", Play.Find("nameField").GetComponent<InputField>().text);
        // A name of only spaces clears the saved name, and the field then opens empty.
        Host.Type(Play.Find("nameField").GetComponent<InputField>(), "   ");
        Play.Click("goToShopBtn");
        Host.RunSeconds(0.5f);

        Play.ToMenu();
        Assert.Equal("", Play.Text("playerNameEdit"));
        Play.Click("playerNameEdit");
        Host.RunSeconds(0.5f);
        Assert.Equal("", Play.Find("nameField").GetComponent<InputField>().text);
        Play.Click("goToShopBtn");
        // Confirming an empty field stores no name key at all, checked straight after the click.
        Assert.False(ObscuredPrefs.HasKey(BBConstants.PLAYER_NAME));
    }

    [Fact]
    public void J11_the_rating_prompt_opens_the_store_once()
    {
        Play.FinishedTutorial(() => ObscuredPrefs.SetBool("AskForRating", true));
        Play.ToMenu();
        // AskForRating in the save opens the rating prompt along with the menu.
        Assert.True(Active("RateMyAppPopUp"));
        Play.Click("rateAppBtn");
        Host.RunSeconds(0.5f);
        Assert.False(Active("RateMyAppPopUp"));
        // The store link goes through Application.OpenURL, which records it; exactly one URL, a
        // market details link, was opened.
        Assert.StartsWith("market://details?id=", Host.OpenedUrls.Single());
        Play.ToMenu();
        Assert.False(Active("RateMyAppPopUp"));
        Assert.True(ObscuredPrefs.GetBool("RatingShown"));
    }

    [Fact]
    public void Declining_the_rating_prompt_closes_it_without_the_store()
    {
        Play.FinishedTutorial(() => ObscuredPrefs.SetBool("AskForRating", true));
        Play.ToMenu();
        Play.Click("declineBtn");
        Host.RunSeconds(0.5f);
        Assert.False(Active("RateMyAppPopUp"));
        Assert.Empty(Host.OpenedUrls);
    }
}
