/*
 * Plays the game's longer journeys end to end through Play and Host: the first-run tutorial across
 * menu, race, garage, map, name popup and shop, the car gift after a third race, its gems taken
 * back on relaunch, and the ad offered after a third race. Each test sets up a save, then advances
 * fixed frames or seconds of game time between clicks; races end by draining the hero's health and
 * tapping through the result screen.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
    static bool Active(string name) => Play.Find(name) != null;

    /// <summary>
    /// Reads the tutorial panel's text and fails when TutorialPanel is not found, so a step that
    /// closes the panel is checked with Active instead.
    /// </summary>
    static string Panel() => Play.Find("TutorialPanel").GetComponent<TutorialDescription>().tutorialText.text;

    /// <summary>Starts a race from the menu, loses it and taps; the menu is back after 66 frames.</summary>
    static void RaceAndLose(int framesAfterTap = 66)
    {
        Play.Click("startGameButton");
        Host.RunSeconds(1.1f);
        Assert.Equal("Game_Scene", Host.SceneName);
        Host.RunSeconds(3);
        // A drop of a million hit points makes the race lost at once.
        References.Instance.Hero.GetComponent<HealthBehaviour>().updateHP(-1000000);
        Host.RunSeconds(0.5f);
        Assert.True(Active("gameplayProgressPanel"));
        // The touch is held for two frames and then lifted, since Input keeps a touch's Began
        // phase for one frame only.
        Host.TouchDown(Vector2.zero);
        Host.RunFrames(2);
        Host.TouchUp();
        // The default of 66 frames lets the result screen hand back to Main_Scene; J12 passes 1 to
        // stay in Game_Scene, where the ad popup shows.
        Host.RunFrames(framesAfterTap);
    }

    [Fact]
    public void J9_the_tutorial_runs_to_completion_and_is_remembered()
    {
        Play.NewSave();
        Play.ToMenu();
        Assert.StartsWith("Woah", Panel());
        Play.Click("TutorialPanel");
        Host.RunFrames(2);
        Assert.StartsWith("Let's show", Panel());
        // MenuButtons is now the last child of Hud, so this step has moved it to the end of the
        // sibling order.
        Assert.Equal("MenuButtons", Play.Find("Hud").transform.GetChild(Play.Find("Hud").transform.childCount - 1).name);
        Play.Click("TutorialPanel");
        // A second tap on this step leaves the text unchanged.
        Assert.StartsWith("Let's show", Panel());

        RaceAndLose();
        Assert.Equal("Main_Scene", Host.SceneName);
        // The tank shows five units, full as on a new save, after the tutorial race.
        Assert.Equal(5, Play.Game.GetComponent<GasBehaviour>().gasCurrentCount);
        Host.RunFrames(2);
        Assert.StartsWith("Great Job", Panel());
        Play.Click("TutorialPanel");
        Host.RunFrames(2);
        Assert.StartsWith("We're gonna need", Panel());
        Play.OpenGarage();
        Assert.StartsWith("Here you can", Panel());
        Play.Click("TutorialPanel");
        Host.RunFrames(2);
        Assert.False(Active("TutorialPanel"));
        Assert.Equal(6, Play.Game.stateController.tutCurrStep);
        Play.Click("garageBackButton");
        Host.RunSeconds(0.5f);
        Assert.StartsWith("Let me show you", Panel());
        Play.Click("mapScreenButton");
        Host.RunFrames(2);
        Assert.StartsWith("This is The Hate Brigade", Panel());
        Play.Click("TutorialPanel");
        Host.RunFrames(2);
        Assert.Equal(9, Play.Game.stateController.tutCurrStep);
        Play.Click("mapCloseButton");
        Host.RunSeconds(0.5f);
        Assert.False(Active("mapPanel"));
        // The name popup confirms with its button named goToShopBtn.
        Host.Type(Play.Find("nameField").GetComponent<InputField>(), "Rook");
        Play.Click("goToShopBtn");
        Host.RunSeconds(0.5f);
        Assert.StartsWith("Our hopes", Panel());
        Play.Click("TutorialPanel");
        Host.RunFrames(2);
        Assert.False(Active("TutorialPanel"));
        Assert.True(Play.Game.stateController.isTutorialComplete);
        int cash = Play.Game.currencyController.cash;
        // Quitting and loading the menu again checks that the step, the cash and the name were
        // saved.
        Host.Quit();

        Play.ToMenu();
        Assert.False(Active("TutorialPanel"));
        Assert.Equal(12, Play.Game.stateController.tutCurrStep);
        Assert.Equal(cash, Play.Game.currencyController.cash);
        Assert.Equal("Rook", Play.Text("playerNameEdit"));
        Play.NoErrors();
    }

    [Fact]
    public void J10_after_the_third_race_with_one_car_the_gift_leads_to_buying_the_next_car()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        for (int race = 0; race < 3; race++) RaceAndLose();
        Assert.Equal("Main_Scene", Host.SceneName);
        Host.RunFrames(2);
        Assert.Equal("Its time to get you a new Ride!", Play.Find("GiftCarPanel").GetComponent<GiftCarScript>().tutorialText.text);
        Play.OpenGarage();
        Assert.Equal("Let me show you what I have in store for you!", Play.Find("GiftCarPanel").GetComponent<GiftCarScript>().tutorialText.text);
        int gems = Play.Game.currencyController.gems;
        // Moving to the next car hands out ten gems; buying that car then spends them, leaving the
        // gems where they started and clearing CarGift.
        Play.Click("nextBtn");
        Host.RunSeconds(0.5f);
        Assert.Equal(gems + 10, Play.Game.currencyController.gems);
        Play.Click("carPurchaseButton");
        Host.RunFrames(2);
        Assert.False(Active("GiftCarPanel"));
        Assert.Equal(2, Play.Game.playerGarageData.unlockedCars);
        Assert.Equal(gems, Play.Game.currencyController.gems);
        Assert.False(ObscuredPrefs.GetBool("CarGift"));
        Play.NoErrors();
    }

    [Fact]
    public void Gift_gems_not_spent_are_taken_back_on_the_next_launch()
    {
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, 3);
            ObscuredPrefs.SetBool("CarGift", true);
        });
        Play.ToMenu();
        Play.OpenGarage();
        Play.Click("nextBtn");
        Host.RunSeconds(0.5f);
        Assert.Equal(13, Play.Game.currencyController.gems);
        // Escape quits without buying, so the next launch takes the ten unspent gift gems back: 13
        // falls to 3.
        Host.PressKey(KeyCode.Escape);
        Host.RunFrames(1);

        Play.ToMenu();
        Assert.Equal(3, Play.Game.currencyController.gems);
        Assert.False(ObscuredPrefs.GetBool("GemsGiven"));
    }

    [Fact]
    public void J12_the_third_race_offers_an_ad_for_a_gem_then_returns_to_the_menu()
    {
        Play.FinishedTutorial(() =>
        {
            // Two owned cars keep the one-car gift of J10 out of this run.
            ObscuredPrefs.SetInt(BBConstants.PLAYER_OWNED_CARS, 2);
            ObscuredPrefs.SetBool("RatingShown", true);
        });
        Play.ToMenu();
        RaceAndLose();
        RaceAndLose();
        RaceAndLose(1);
        int gems = Play.Game.currencyController.gems;
        Assert.True(Active("WatchAdToEarnPopup"));
        Assert.Equal("Game_Scene", Host.SceneName);
        Play.Click("watchAdButton");
        // 1.2 s covers the ad and the return to Main_Scene, which pays one gem.
        Host.RunSeconds(1.2f);
        Assert.Equal("Main_Scene", Host.SceneName);
        Assert.Equal(gems + 1, Play.Game.currencyController.gems);
        Play.NoErrors();
    }
}
