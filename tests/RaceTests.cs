/*
 * Tests the race scene by scripting touches and frame steps against a booted game. Each test first
 * calls Race, which writes a save through Play.FinishedTutorial, boots Game_Scene and seeds
 * Unity's random generator, so spawns repeat from run to run. Helpers then instantiate prefabs
 * from Resources, such as cars, pickups and shots, at chosen road positions. The test advances the
 * host by frames or seconds and asserts on the game controller, the hero's health and the UI
 * panels. The GC and Hero accessors read References.Instance on every use, so they only mean
 * something after Race has booted the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The race (Game_Scene) played from a save: J13-J19 and the rules they rest on.</summary>
public class RaceTests
{
    /// <summary>
    /// Screen point where the tests put the finger down to drive. Drags are measured from here, at
    /// 96 pixels per road unit.
    /// </summary>
    static readonly Vector2 Finger = new Vector2(540, 480);
    /// <summary>
    /// Looked up on every access, so it always reflects the scene that is currently booted.
    /// </summary>
    static Done_GameController GC => References.Instance.gameController;
    /// <summary>
    /// After the hero is destroyed this compares equal to null, which the death tests use as their
    /// check.
    /// </summary>
    static GameObject Hero => References.Instance.Hero;

    /// <summary>Writes the save, then launches straight into the race with a fixed seed.</summary>
    static void Race(Action write = null, int seed = 1)
    {
        // The save has to be complete before the boot, because the race scene reads it as it
        // loads.
        Play.FinishedTutorial(write);
        Host.Boot(typeof(GameManager).Assembly, "Game_Scene");
        // Seeding after the boot fixes every random draw made from the first frame on. Tests that
        // pass a different seed get a different, but still repeatable, wave layout.
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>One level for the selected car (0) and another for the other fourteen, as the save keeps them.</summary>
    static string Levels(int first, string rest) => first + string.Concat(Enumerable.Repeat(":" + rest, 14));

    /// <summary>
    /// Loads the prefab by its Resources path and places it on the road plane at (x, 0, z) with no
    /// rotation. The cast only succeeds if the asset is a GameObject.
    /// </summary>
    static GameObject Place(string path, float x, float z) =>
        (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject)), new Vector3(x, 0, z), Quaternion.identity);

    /// <summary>
    /// Overrides the prefab's car data and its mover speed. A speed of 0 leaves the car parked
    /// where it was placed.
    /// </summary>
    static GameObject Car(string path, float x, float z, CarModel data, float speed = 0)
    {
        GameObject car = Place(path, x, z);
        car.GetComponent<CarParameters>().carData = data;
        car.GetComponent<Done_Mover>().speed = speed;
        return car;
    }

    /// <summary>
    /// The kind is appended to the prefab path, so "Cash" loads Collectables/Collectable_Cash. The
    /// value is then written onto the pickup's CollectableBehaviour.
    /// </summary>
    static GameObject Drop(string kind, float x, float z, int value = 1)
    {
        GameObject g = Place("Collectables/Collectable_" + kind, x, z);
        g.GetComponent<CollectableBehaviour>().collectableValue = value;
        return g;
    }

    /// <summary>A player shot of the given damage placed where it hits at once.</summary>
    static void Shoot(float x, float z, int damage) => Place("PlayerBullets/Bolt_0", x, z).GetComponent<Done_DestroyByContact>().damage = damage;

    /// <summary>
    /// Scans every object the host holds on each call, so the result is a snapshot taken at that
    /// moment.
    /// </summary>
    static List<GameObject> Tagged(string tag) => Host.Objects().Where(o => o.tag == tag).ToList();
    static List<GameObject> Named(string prefix) => Host.Objects().Where(o => o.name.StartsWith(prefix)).ToList();

    /// <summary>The damages of the next volley the car fires.</summary>
    static int[] NextVolley()
    {
        // Shots already in flight are excluded, so only shots fired after this point are counted.
        var before = new HashSet<GameObject>(Tagged("PlayerShot"));
        // Waits at most 12 frames for the next volley. If no new shot appears in that time, an
        // empty array comes back.
        for (int i = 0; i < 12; i++)
        {
            Host.RunFrames(1);
            var fresh = Tagged("PlayerShot").Where(s => !before.Contains(s)).ToList();
            // Sorting the damages makes the comparison independent of the order in which the shots
            // spawned.
            if (fresh.Count > 0) return fresh.Select(s => s.GetComponent<Done_DestroyByContact>().damage).OrderBy(d => d).ToArray();
        }
        return new int[0];
    }

    static void Toughen()
    {
        var hp = Hero.GetComponent<HealthBehaviour>();
        // Sets both the cap and the current HP, so long runs full of collisions cannot end the
        // race early.
        hp.totalHP = hp.currentHP = 1000000000;
    }

    /// <summary>
    /// A loss far above any HP used here, so the hero dies in one call whatever its armour.
    /// </summary>
    static void KillHero() => Hero.GetComponent<HealthBehaviour>().updateHP(-1000000000);

    /// <summary>
    /// Presses at the screen origin for one frame and releases for one frame. It stands for a tap
    /// that is not on any button.
    /// </summary>
    static void Tap()
    {
        Host.TouchDown(Vector2.zero);
        Host.RunFrames(1);
        Host.TouchUp();
        Host.RunFrames(1);
    }

    /// <summary>
    /// Looks the component up again on every access. It reads the panel even while the panel is
    /// inactive.
    /// </summary>
    static PlayerDeadView Dead => GC.playerDeadPanel.GetComponent<PlayerDeadView>();
    static GameplayProgressView Progress => GC.gameplayProgressPanel.GetComponent<GameplayProgressView>();
    static float Alpha(GameObject g) => g.GetComponent<Image>().color.a;

    [Fact]
    public void J13_the_car_takes_its_garage_levels_drives_within_its_bounds_fires_its_volleys_and_slows_time_when_released()
    {
        // Weapon and armour level 5 go to the selected car. The selected car gets secondary level
        // 2, and every other slot gets -1.
        Race(() =>
        {
            ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_WEAPONS, Levels(5, "0"));
            ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_ARMORS, Levels(5, "0"));
            ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_SECONDARY_WEAPONS, Levels(2, "-1"));
        });
        Host.TouchDown(Finger);
        // Weapon 5 fires two shots of 25 x 10, each secondary weapon one of 25 x 5; armour 5 gives 500 x 1.5.
        Assert.Equal(new[] { 125, 125, 250, 250 }, NextVolley());
        Assert.Equal(750, Hero.GetComponent<HealthBehaviour>().totalHP);

        // A drag far past the road's edge stops at the bound; 96 pixels are one unit.
        Host.TouchMove(new Vector2(960, 0));
        Host.RunFrames(2);
        // A drag of 960 pixels would be 10 units, but the car stops at the bound of 4.5.
        Assert.Equal(4.5f, Hero.transform.position.x, 3);
        Assert.InRange(Camera.main.transform.position.x, 0.6f, 1.2f);
        Host.TouchMove(new Vector2(-192, 0));
        Host.RunFrames(2);
        // Dragging back 192 pixels, which is 2 units, takes the car from 4.5 to 2.5. This shows
        // the bound does not build up any overshoot.
        Assert.Equal(2.5f, Hero.transform.position.x, 3);
        // The camera ends at 0.375, which is 0.15 of the car's 2.5.
        Assert.Equal(0.375f, Camera.main.transform.position.x, 3);

        // An active damage power-up adds one more 250 shot to the volley.
        GC.powerUpDamageDuration = 5;
        Assert.Equal(new[] { 125, 125, 250, 250, 250 }, NextVolley());

        Host.TouchUp();
        // After the finger lifts, time scale eases down to 0.05 over 80 frames. The pause overlay
        // and the hold-to-play text fade fully in.
        Host.RunFrames(80);
        Assert.Equal(0.05f, Time.timeScale, 4);
        Assert.Equal(1, Alpha(GC.pauseOverLay), 3);
        Assert.Equal(1, GC.holdToPlayText.GetComponentInChildren<Text>().color.a, 3);
        Host.TouchDown(Finger);
        Host.RunFrames(30);
        // Touching again restores full speed and clears the overlay within 30 frames.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Alpha(GC.pauseOverLay));
        Play.NoErrors();
    }

    [Fact]
    public void J14_the_director_scores_by_speed_car_and_rep_ramps_the_speed_scrolls_the_road_and_brings_the_boss_once()
    {
        // Car 4 sets the score rate checked below.
        Race(() => ObscuredPrefs.SetInt(BBConstants.PLAYER_CURRENT_EQUIPPED_CAR, 4));
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        Toughen();
        // Exactly one roadside tree stands at x 8.5.
        Assert.Single(Named("Tree_"), t => t.transform.position.x == 8.5f);
        Assert.StartsWith("GameplayMusic_", GC.GetComponent<AudioSource>().clip.name);
        Assert.True(GC.GetComponent<AudioSource>().isPlaying);

        // Car 4 scores 32 a second at speed 1, doubled by the rep power-up.
        GC.powerUpRepDuration = 5;
        float score = GC.score;
        Host.RunFrames(60);
        // 60 frames are one second here: 32 points doubled by rep gives 64.
        Assert.Equal(64, GC.score - score, 2);

        // Jumping the game clock to 40 s makes the speed ramp reach 2 within 100 frames.
        GC.gameTime = 40;
        Host.RunFrames(100);
        Assert.Equal(2, GC.currentGameSpeed, 3);
        Material road = GC.backgroundScript.GetComponent<Renderer>().sharedMaterial;
        float y = road.GetTextureOffset("_MainTex").y;
        Host.RunFrames(30);
        // At speed 2 the road texture scrolls by -1 over 30 frames.
        Assert.Equal(-1, road.GetTextureOffset("_MainTex").y - y, 3);

        // Putting the score just under 300 makes the boss arrive within a few frames. The loop
        // below polls for up to 600 frames.
        GC.score = 299.99f;
        GameObject boss = null;
        for (int i = 0; i < 600 && boss == null; i++) { Host.RunFrames(1); boss = GameObject.FindGameObjectWithTag("EnemyBoss"); }
        Assert.NotNull(boss);
        // The score is clamped at the 300 threshold rather than running past it.
        Assert.Equal(300, GC.score);
        Assert.Equal(1, GC.bossStatus);
        Assert.Equal(20000, boss.GetComponent<HealthBehaviour>().totalHP);
        // The boss HP bar must be bound to this boss's own health component.
        Assert.Same(boss.GetComponent<HealthBehaviour>(), References.Instance.enemyBossHpHUD.GetComponent<HPBarHandler>().healthBehaviour);
        // Enemies present when the boss appears are kept. The check below allows no new regular
        // enemies during the boss fight.
        var enemies = new HashSet<GameObject>(Tagged("Enemy"));
        Host.RunSeconds(4);
        Assert.Equal(1, GC.versusText.color.a);
        Assert.Equal(Vector3.one, GC.versusText.transform.localScale);
        Assert.False(GC.currencyPanel.activeSelf);
        // During the boss fight the score text is blanked and the currency panel is hidden.
        Assert.Equal("", GC.scoreText.text);
        Assert.Single(Tagged("EnemyBoss"));
        Assert.DoesNotContain(Tagged("Enemy"), e => !enemies.Contains(e));
        Assert.NotEmpty(Tagged("EnemyShot"));
        Play.NoErrors();
    }

    [Fact]
    public void Waves_go_only_into_lanes_that_are_free_and_not_held_by_a_pattern()
    {
        // Seed 2 gives a wave timing that this test expects.
        Race(seed: 2);
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        Toughen();
        // A parked car at x 0 keeps lane 3 busy. Its raised HP cap keeps it there.
        GameObject parked = Car("EnemyCars/StandardCars/EnemyCar_0", 0, 20, Play.Game.enemyStandardCarsList[0] as CarModel);
        parked.GetComponent<HealthBehaviour>().totalHP = 100000000;
        var pattern = Host.Objects().Select(o => o.GetComponent<SpawnDynamicPatternBehaviour>()).Single(p => p != null);
        // Lane n sits at x = 2n - 6: lanes 1 and 2 get blocks at -4 and -2, and lanes 4 and 5 get
        // missiles at 2 and 4.
        pattern.LoadPatterns(new List<SpawnModel>
        {
            new SpawnModel(SpawnType.RoadBlock, 1, 0.5f), new SpawnModel(SpawnType.RoadBlock, 2, 0.5f),
            new SpawnModel(SpawnType.Missile, 4, 0.5f), new SpawnModel(SpawnType.Missile, 5, 0.5f),
        });
        var seen = new HashSet<GameObject>(Host.Objects());
        var waves = new List<float>();
        // Steps seconds x 60 frames. seen.Add is true only for objects not met before, so each new
        // enemy or seeking missile warning records its x once.
        void Watch(float seconds)
        {
            for (int i = 0; i < seconds * 60; i++)
            {
                Host.RunFrames(1);
                foreach (GameObject g in Host.Objects().Where(seen.Add))
                    if (g.tag == "Enemy" || g.GetComponent<MissileWarningBehaviour>() is { isSeeking: true }) waves.Add(g.transform.position.x);
            }
        }
        Watch(0.6f);
        Assert.Equal(new[] { -4f, -2f }, Tagged("Obstacle").Select(b => b.transform.position.x).OrderBy(x => x));
        Assert.Equal(new[] { 2f, 4f }, Named("MissileWarning").Select(w => w.transform.position.x).OrderBy(x => x));
        // Lanes 1, 2, 4 and 5 are held for (3 + 0.5) s and lane 3 is busy: no wave goes anywhere.
        Watch(2.7f);
        // After 0.6 + 2.7 = 3.3 s, still inside the 3.5 s hold, no wave has spawned.
        Assert.Empty(waves);
        Watch(4);
        Assert.NotEmpty(waves);
        // Once the hold ends waves return, but none go into lane 3, where the parked car still
        // sits.
        Assert.DoesNotContain(0f, waves);
        Play.NoErrors();
    }

    [Fact]
    public void J15_shots_kill_cars_that_explode_drop_cash_and_bonuses_the_explosion_car_clears_its_radius_and_armed_cars_fire_bursts()
    {
        Race();
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        var gm = Play.Game;
        GameObject car = Car("EnemyCars/StandardCars/EnemyCar_0", 0, 2, gm.enemyStandardCarsList[0] as CarModel);
        Host.RunFrames(16);
        // The car is placed in the line of fire. Within 16 frames it has lost part of its HP to
        // the player's shots.
        Assert.Equal(250, car.GetComponent<HealthBehaviour>().currentHP);
        Assert.NotEmpty(Named("BulletImpact"));
        Host.RunFrames(10);
        Assert.True(car == null);
        Assert.Single(Named("Explosion"));
        // A destroyed standard car leaves one cash pickup of value 1.
        Assert.Equal(1, Named("Collectable_Cash").Single().GetComponent<CollectableBehaviour>().collectableValue);

        // The explosion car at (-2, 10) is close to the car at (-4, 11). The car at (4, 16) lies
        // outside its blast.
        GameObject bomb = Car("EnemyCars/BonusCars/EnemyExplosionCar", -2, 10, gm.enemyBonusCarsList[2] as CarModel);
        GameObject near = Car("EnemyCars/StandardCars/EnemyCar_0", -4, 11, gm.enemyStandardCarsList[0] as CarModel);
        GameObject far = Car("EnemyCars/StandardCars/EnemyCar_0", 4, 16, gm.enemyStandardCarsList[0] as CarModel);
        GameObject medic = Car("EnemyCars/BonusCars/EnemyHealthCar", 4, 10, gm.enemyBonusCarsList[0] as CarModel);
        GameObject banker = Car("EnemyCars/BonusCars/EnemyCashCar", 4, 4, gm.enemyBonusCarsList[1] as CarModel);
        Host.RunFrames(2);
        // One lethal shot each hits the explosion, health and cash cars. The nearby car dies only
        // from the blast.
        Shoot(-2, 10, 1000);
        Shoot(4, 10, 1000);
        Shoot(4, 4, 1000);
        Host.RunFrames(2);
        Assert.True(bomb == null && near == null && medic == null && banker == null);
        Assert.False(far == null);
        // The health car drops a heal bonus of 10. The cash car drops a cash bonus of 1.
        Assert.Equal(10, Named("Collectable_Bonus_Heal").Single().GetComponent<CollectableBehaviour>().collectableValue);
        Assert.Equal(1, Named("Collectable_Bonus_Cash").Single().GetComponent<CollectableBehaviour>().collectableValue);

        GameObject gunner = Car("EnemyCars/ArmedCars/EnemyCar_0", 2, 11, gm.enemyArmedCarsList[0] as CarModel);
        // Sets the armed car's shot damage to 10 per hit.
        gunner.GetComponent<Done_WeaponController>().shotDamage = 10;
        Host.RunFrames(90);
        // 500 - 470 = 30, which is three hits of 10 in 90 frames. The HUD fill shows 470 / 500 =
        // 0.94.
        Assert.Equal(470, Hero.GetComponent<HealthBehaviour>().currentHP);
        Assert.Equal(0.94f, References.Instance.playerHpHUD.GetComponent<Image>().fillAmount, 3);
        Play.NoErrors();
    }

    [Fact]
    public void A_dead_car_is_killed_only_once_and_nitrous_shields_the_player_from_rams_blocks_and_missiles()
    {
        Race();
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        GameObject car = Car("EnemyCars/StandardCars/EnemyCar_0", 2, 10, Play.Game.enemyStandardCarsList[0] as CarModel);
        Host.RunFrames(1);
        // Two lethal shots land in the same frame, yet only one cash drop and one explosion may
        // result.
        Shoot(2, 10, 1000);
        Shoot(2, 10, 1000);
        Host.RunFrames(2);
        Assert.True(car == null);
        Assert.Single(Named("Collectable_Cash"));
        Assert.Single(Named("Explosion"));

        var hp = Hero.GetComponent<HealthBehaviour>();
        // Nitrous lasts 0.5 s here, so it is over before the roadblock placed 40 frames later.
        GC.powerUpNitrousDuration = 0.5f;
        Host.RunFrames(1);
        // A ram, a roadblock and a missile are placed behind the car, all at x 0.
        GameObject ram = Car("EnemyCars/StandardCars/EnemyCar_0", 0, -5, Play.Game.enemyStandardCarsList[0] as CarModel, -4);
        GameObject block = Place("Spawns/RoadBlock", 0, -5.5f);
        GameObject missile = Place("Missiles/Missile", 0, -6);
        Host.RunFrames(2);
        // With nitrous on, none of them costs HP. The ram and the missile are destroyed, and the
        // block's visible part is switched off.
        Assert.Equal(500, hp.currentHP);
        Assert.True(ram == null && missile == null);
        Assert.False(block.GetComponent<Done_DestroyByContact>().roadBlock.activeSelf);

        Host.RunFrames(40);
        Place("Spawns/RoadBlock", 0, -5.5f);
        Host.RunFrames(3);
        // Once nitrous ends, a new roadblock kills the hero. This save has no gems, so the
        // progress panel opens directly.
        Assert.True(Hero == null);
        Assert.True(GC.gameplayProgressPanel.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void J16_pickups_pay_cash_and_gems_grant_power_ups_by_level_heal_by_percentage_and_the_magnet_pulls_within_7()
    {
        Race(() =>
        {
            ObscuredPrefs.SetBool(BBConstants.IS_DOUBLE_CASH_ACQUIRED, true);
            ObscuredPrefs.SetInt(BBConstants.POWER_UP_DAMAGE_LEVEL, 3);
            // Each level sets its own power-up duration, checked below after one frame has
            // elapsed.
            ObscuredPrefs.SetInt(BBConstants.POWER_UP_NITROUS_LEVEL, 14);
            ObscuredPrefs.SetInt(BBConstants.POWER_UP_MAGNETIC_FIELD_LEVEL, 5);
            ObscuredPrefs.SetInt(BBConstants.POWER_UP_REP_LEVEL, 1);
            ObscuredPrefs.SetInt(BBConstants.POWER_UP_HEAL_LEVEL, 4);
        });
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        var hp = Hero.GetComponent<HealthBehaviour>();
        hp.updateHP(-300);

        // Below z = 0 a pickup is collected as it appears.
        foreach (var (kind, value) in new[] { ("Cash", 3), ("Bonus_Cash", 2), ("Gem", 1), ("Damage", 1), ("Nitrous", 1), ("Rep", 1), ("Heal", 1) })
            Drop(kind, 0, 0, value);
        Host.RunFrames(1);
        // Double cash makes 3 cash worth 6. A cash bonus of 2 is worth 2 x 10, giving 26 in total.
        Assert.Equal(3 * 2 + 2 * 10, GC.currentGameplayCash);
        Assert.Equal(1, GC.currentGameplayGems);
        Assert.Equal(2.6f - 1 / 60f, GC.powerUpDamageDuration, 3);
        Assert.Equal(5f - 1 / 60f, GC.powerUpNitrousDuration, 3);
        Assert.Equal(2.2f - 1 / 60f, GC.powerUpRepDuration, 3);
        // 500 - 300 leaves 200. Heal at level 4 adds 100, or a fifth of the 500 cap.
        Assert.Equal(200 + 100, hp.currentHP);
        Drop("Bonus_Heal", 0, 0);
        Host.RunFrames(1);
        // A bonus heal of value 1 takes the hero back up to the full 500.
        Assert.Equal(500, hp.currentHP);

        GameObject passing = Drop("Cash", 2, 0.5f);
        Host.RunFrames(90);
        // Without the magnet, a cash pickup at x 2 just above z 0 is still uncollected after 90
        // frames.
        Assert.False(passing == null);
        Drop("Magnetic", 0, 0);
        Host.RunFrames(1);
        Assert.Equal(3f - 1 / 60f, GC.powerUpMagnetDuration, 3);
        GameObject near = Drop("Cash", 2, 0.5f), far = Drop("Cash", -3.5f, 0.5f);
        Host.RunFrames(2);
        // Under the magnet the pickup at x 2 moves toward the car at x 0. The one at -3.5 stays in
        // place.
        Assert.True(near.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.Equal(-3.5f, far.transform.position.x);
        Host.RunFrames(60);
        Assert.True(near == null);

        GameObject bouncing = Drop("Gem", 4.2f, 12);
        bouncing.GetComponent<Rigidbody>().velocity = new Vector3(6, 0, 0);
        Host.RunFrames(15);
        // A gem moving sideways at +6 near the edge is bounced back at -6 within 15 frames.
        Assert.Equal(-6, bouncing.GetComponent<Rigidbody>().velocity.x, 3);
        Play.NoErrors();
    }

    [Fact]
    public void J17_with_gems_the_continue_counts_down_with_time_stopped_and_each_paid_continue_costs_more()
    {
        // Four gems pay for the continues priced 1 and 3, and nothing is left for a third.
        Race(() => ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, 4));
        Host.TouchDown(Finger);
        Host.RunFrames(30);
        foreach (int price in new[] { 1, 3 })
        {
            KillHero();
            Host.RunFrames(2);
            Assert.True(GC.playerDeadPanel.activeSelf);
            Assert.Equal(0, Time.timeScale);
            // The countdown starts at 6 and still advances while time scale is 0. The score stays
            // frozen meanwhile.
            Assert.Equal("6", Dead.timeRemainingText.text);
            Assert.Equal(price + "", Dead.continueButton.GetComponentInChildren<Text>().text);
            float score = GC.score;
            Host.RunSeconds(2);
            Assert.Equal("4", Dead.timeRemainingText.text);
            Assert.Equal(score, GC.score);
            // A tenth of a second's tap on the button, in the middle of the screen: the click comes as the finger lifts.
            Host.TouchDown(new Vector2(540, 960));
            Host.RunFrames(6);
            Host.TouchUp();
            Assert.True(Host.Click(Dead.continueButton.gameObject));
            Assert.False(GC.playerDeadPanel.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Assert.NotNull(Hero);
            Host.RunFrames(60);
            // Each paid continue is followed by nitrous, still active 60 frames after resuming.
            Assert.True(GC.powerUpNitrousIsActive);
        }
        Assert.Equal(0, Play.Game.currencyController.gems);
        // Both continues used all four gems. The next continue would cost 7.
        Assert.Equal(7, GC.continueGems);
        KillHero();
        Host.RunFrames(2);
        // Without enough gems, the next death skips the continue panel.
        Assert.False(GC.playerDeadPanel.activeSelf);
        Assert.True(GC.gameplayProgressPanel.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void A_tap_or_the_end_of_the_countdown_declines_the_continue_and_ends_the_run()
    {
        foreach (bool tap in new[] { true, false })
        {
            // The same save runs twice: once declining the continue by tapping, and once by
            // letting the countdown run out.
            Race(() => ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, 5));
            Host.TouchDown(Finger);
            Host.RunFrames(30);
            Host.TouchUp();
            KillHero();
            Host.RunFrames(2);
            Assert.True(GC.playerDeadPanel.activeSelf);
            if (tap) Tap(); else Host.RunSeconds(5.3f);
            Assert.False(GC.playerDeadPanel.activeSelf);
            Assert.True(GC.gameplayProgressPanel.activeSelf);
            Assert.Equal(1, Time.timeScale);
            float score = GC.score;
            Host.RunSeconds(1);
            // Once the run ends the score stops growing, and the gems go unspent.
            Assert.Equal(score, GC.score);
            Assert.Equal(5, Play.Game.currencyController.gems);
            Play.NoErrors();
        }
    }

    [Fact]
    public void J18_the_run_end_adds_and_saves_the_rewards_shows_the_rep_left_to_the_boss_and_a_tap_returns_to_the_menu()
    {
        Race(() =>
        {
            ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_CASH, 100);
            ObscuredPrefs.SetInt(BBConstants.PLAYER_HIGH_SCORE, 1);
            ObscuredPrefs.SetInt(BBConstants.CURRENT_PLAYER_PROGRESS_XP, 40);
        });
        Host.TouchDown(Finger);
        Host.RunSeconds(1.5f);
        Drop("Cash", 0, 0, 12);
        Drop("Gem", 0, 0, 2);
        // The pickups are taken before the death, so they count in the run's rewards.
        Host.RunFrames(1);
        // 1.5 s at speed 1, before the first wave, give a score of 1.5, of which 1 counts as rep; no gems end the run at once.
        KillHero();
        Host.RunFrames(2);
        Assert.Equal("1", Progress.rep.text);
        Assert.Equal("12", Progress.cash.text);
        Assert.Equal("2", Progress.gems.text);
        Assert.Equal("Great Run", Progress.popupHeader.text);
        // The boss threshold is 300, so 1 rep leaves 299 to go.
        Assert.Equal("299 Rep Until Next Boss", Progress.bossUnreachedText.text);
        Assert.Equal("299", GC.targetText.text);
        Host.TouchUp();
        Host.RunFrames(2);
        // An impatient second tap during the load screen counts the race once.
        Tap();
        Tap();
        Host.RunSeconds(1.1f);
        Assert.Equal("Main_Scene", Host.SceneName);
        // Two taps during the load screen still leave the race counter at 1.
        Assert.Equal(1, ObscuredPrefs.GetInt("RaceCount"));
        Play.NoErrors();

        Play.ToMenu();
        // The saved cash is 100 + 12 = 112. The XP is 40 + 1 = 41. A rep of 1 does not beat the
        // high score of 1.
        Assert.Equal(112, Play.Game.currencyController.cash);
        Assert.Equal(2, Play.Game.currencyController.gems);
        Assert.Equal(41, Play.Game.stateController.playerLevelProgress);
        Assert.Equal(1, Play.Game.stateController.playerHighScore);
    }

    [Fact]
    public void Beating_the_last_boss_names_it_raises_the_level_and_marks_the_high_score()
    {
        // At level 16 the boss is named Azrael and spawns as BossCar_14.
        Race(() => ObscuredPrefs.SetInt(BBConstants.CURRENT_GAME_LEVEL, 16));
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        Toughen();
        Assert.Equal("Azrael", GC.bossNameText.text);
        // A score just short of 125500 brings the boss within 3 s.
        GC.score = 125499.99f;
        Host.RunSeconds(3);
        GameObject boss = Tagged("EnemyBoss").Single();
        Assert.Equal("BossCar_14(Clone)", boss.name);
        // One shot of 20000 at the boss's position ends it.
        Shoot(0, 20, 20000);
        Host.RunFrames(2);
        Assert.True(boss == null);
        Assert.True(GC.gameplayProgressPanel.activeSelf);
        Assert.Equal("Azrael Defeated", Progress.bossDefeatedText.text);
        Assert.Equal("New High Score", Progress.popupHeader.text);
        Play.NoErrors();

        Play.ToMenu();
        // Beating the boss raises the level from 16 to 17 and saves 125500 as the high score.
        Assert.Equal(17, Play.Game.stateController.currentGameLevel);
        Assert.Equal(125500, Play.Game.stateController.playerHighScore);
    }

    [Fact]
    public void A_car_lost_after_the_boss_has_fallen_opens_no_continue_and_counts_the_rewards_once()
    {
        Race(() => ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, 5));
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        Toughen();
        // Beating the boss at 300 ends the run. The later death must not open a continue.
        GC.score = 299.99f;
        Host.RunSeconds(3);
        Shoot(0, 20, 20000);
        Host.RunFrames(2);
        Assert.True(GC.gameplayProgressPanel.activeSelf);
        KillHero();
        Host.RunFrames(2);
        Assert.False(GC.playerDeadPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Host.RunSeconds(6);
        Assert.Equal("New High Score", Progress.popupHeader.text);
        Play.NoErrors();

        Play.ToMenu();
        // The rewards are added once: progress is 300, and the five gems stay untouched.
        Assert.Equal(300, Play.Game.stateController.playerLevelProgress);
        Assert.Equal(5, Play.Game.currencyController.gems);
    }

    [Fact]
    public void The_third_race_of_a_player_with_two_cars_asks_for_a_rating_on_the_way_back()
    {
        // The player owns two cars and already has two races counted, so this race is the third.
        Race(() => ObscuredPrefs.SetInt(BBConstants.PLAYER_OWNED_CARS, 2));
        // Written after the launch, so this value is the one the race sees.
        ObscuredPrefs.SetInt("RaceCount", 2);
        Host.RunFrames(1);
        KillHero();
        Host.RunFrames(2);
        Tap();
        Host.RunSeconds(1.1f);
        Assert.Equal("Main_Scene", Host.SceneName);
        // On the third race the counter resets to 0 and the rating popup appears in the menu,
        // without a car gift.
        Assert.Equal(0, ObscuredPrefs.GetInt("RaceCount"));
        Host.RunFrames(2);
        Assert.NotNull(Play.Find("RateMyAppPopUp"));
        Assert.False(ObscuredPrefs.GetBool("CarGift"));
        Play.NoErrors();
    }

    [Fact]
    public void J19_scenes_fade_in_sounds_return_to_the_pool_and_what_leaves_the_screen_or_outlives_its_time_is_removed()
    {
        Race();
        Host.TouchDown(Finger);
        Host.RunFrames(1);
        // The scene fades in at 0.8 alpha per second. After 1.3 s, 1.04 of alpha has faded, which
        // clamps to 0.
        Assert.Equal(1 - 0.8f / 60, GUI.color.a, 4);
        Host.RunSeconds(1.3f);
        Assert.Equal(0, GUI.color.a);
        Toughen();

        // A missile and a car heading off screen must both be removed within 150 frames.
        GameObject missile = Place("Missiles/Missile", -4, 10);
        GameObject low = Car("EnemyCars/StandardCars/EnemyCar_0", 2, -11, Play.Game.enemyStandardCarsList[0] as CarModel, -4);
        Host.RunFrames(2);
        // The missile's looping siren comes from the pool. When the siren is freed, it is
        // deactivated and its loop flag is cleared.
        GameObject siren = ObjectPooler.SharedInstance.pooledObjects.Single(o => o.activeSelf && o.GetComponent<AudioSource>().loop);
        for (int i = 0; i < 150 && missile != null; i++) Host.RunFrames(1);
        Assert.True(missile == null && low == null);
        Assert.False(siren.activeSelf);
        Assert.False(siren.GetComponent<AudioSource>().loop);

        Car("EnemyCars/StandardCars/EnemyCar_0", 2, 10, Play.Game.enemyStandardCarsList[0] as CarModel);
        Host.RunFrames(1);
        Shoot(2, 10, 1000);
        Host.RunFrames(2);
        // The explosion appears 2 units above the dead car.
        GameObject blast = Named("Explosion").Single(e => e.transform.position == new Vector3(2, 2, 10));
        Transform debris = blast.transform.GetChild(0);
        Quaternion turn = debris.rotation;
        // The debris gets a small spin, and its rotation changes over the following 10 frames.
        Assert.InRange(debris.GetComponent<Rigidbody>().angularVelocity.magnitude, 0.01f, 5);
        Host.RunFrames(10);
        Assert.NotEqual(turn, debris.rotation);
        Host.RunSeconds(2);
        // The explosion removes itself within about two seconds.
        Assert.True(blast == null);
        Assert.InRange(Tagged("PlayerShot").Count, 1, 14);
        // Firing all along plays a one-second clip every 0.15 s, over 30 so far: the pool's objects are reused.
        Assert.InRange(ObjectPooler.SharedInstance.pooledObjects.Count, 10, 12);
        // Every active pooled object is still playing. A finished clip goes back to the pool.
        Assert.DoesNotContain(ObjectPooler.SharedInstance.pooledObjects, o => o.activeSelf && !o.GetComponent<AudioSource>().isPlaying);

        KillHero();
        Host.RunFrames(2);
        Tap();
        Host.RunSeconds(1.1f);
        Host.RunFrames(1);
        Assert.Equal("Main_Scene", Host.SceneName);
        // One frame after returning to the menu, the menu's fade-in has only just begun.
        Assert.InRange(GUI.color.a, 0.9f, 0.999f);
        Play.NoErrors();
    }
}
