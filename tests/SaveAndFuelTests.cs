/*
 * Tests check that currency and garage data survive a relaunch, that a save left before the
 * tutorial ends is wiped, and how fuel is spent, refilled after a cooldown and caught up after
 * time away. Each test sets up state, either by editing live controllers and calling saveState, or
 * by seeding ObscuredPrefs in the callback given to FinishedTutorial. It then launches with ToMenu
 * and checks values or on-screen text.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using Xunit;

public class SaveAndFuelTests
{
    [Fact]
    public void J2_saved_state_survives_a_restart()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        Play.Game.currencyController.cash = 1234;
        Play.Game.currencyController.gems = 56;
        Play.Game.playerGarageData.unlockedWeaponLevels[0] = 3;
        // The second ToMenu acts as the restart, so the edits must be saved first to be read back.
        Play.Game.stateController.saveState();

        Play.ToMenu();
        Assert.Equal(1234, Play.Game.currencyController.cash);
        Assert.Equal(56, Play.Game.currencyController.gems);
        Assert.Equal(3, Play.Game.playerGarageData.unlockedWeaponLevels[0]);
        Assert.Equal("1234", Play.Text("currencyCash"));
    }

    [Fact]
    public void A_launch_before_the_tutorial_is_complete_wipes_the_save()
    {
        Play.NewSave();
        Play.ToMenu();
        Play.Game.currencyController.cash = 700;
        // Step 4 is a tutorial that has begun but is not finished, so the relaunch resets it to 1
        // and clears the cash.
        Play.Game.stateController.tutCurrStep = 4;
        Play.Game.stateController.saveState();

        Play.ToMenu();
        Assert.Equal(0, Play.Game.currencyController.cash);
        Assert.Equal(1, Play.Game.stateController.tutCurrStep);
    }

    [Fact]
    public void J4_a_spent_unit_of_fuel_comes_back_after_its_cooldown()
    {
        Play.FinishedTutorial();
        Play.ToMenu();
        var gas = Play.Game.GetComponent<GasBehaviour>();
        Assert.True(gas.UseGas());
        // One frame lets the fuel label refresh after the spend.
        Host.RunFrames(1);
        Assert.Equal("4 / 5", Play.Text("currentGasCount"));
        Host.RunSeconds(60);
        Assert.Equal("13:59", Play.Text("currentGasCooldown"));
        // 60 plus 840.5 is 900.5 s, just past the 900 s cooldown value used below, so the unit
        // returns.
        Host.RunSeconds(840.5f);
        Assert.Equal(5, gas.gasCurrentCount);
    }

    [Fact]
    public void An_empty_tank_refuses_a_race()
    {
        Play.FinishedTutorial(() =>
        {
            // Seeding happens in the callback so the values are in prefs before the game reads
            // them.
            ObscuredPrefs.SetInt(BBConstants.GAS_CURRENT_COUNT, 0);
            ObscuredPrefs.SetFloat(BBConstants.GAS_CURRENT_COOLDOWN, 900);
        });
        Play.ToMenu();
        var gas = Play.Game.GetComponent<GasBehaviour>();
        Assert.False(gas.UseGas());
        Assert.Equal(0, gas.gasCurrentCount);
    }

    [Fact]
    public void Time_away_is_caught_up_at_start()
    {
        // Two units short, 300 s left on the running cooldown, 1300 s away: both units come back.
        Play.FinishedTutorial(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.GAS_CURRENT_COUNT, 3);
            ObscuredPrefs.SetFloat(BBConstants.GAS_CURRENT_COOLDOWN, 300);
            // The first 300 s finish the running cooldown and leave 1000 s, which covers another
            // 900 s.
            ObscuredPrefs.SetLong(BBConstants.LAST_QUIT_TIME, GenericHelper.ElapsedTime() - 1300);
        });
        Play.ToMenu();
        var gas = Play.Game.GetComponent<GasBehaviour>();
        Assert.Equal(5, gas.gasCurrentCount);
    }
}
