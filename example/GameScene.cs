/*
 * Registers Game_Scene and every prefab path the race scripts load, and builds the scene when Host
 * calls Scene. Register sets gravity toward -z and adds the music clips. The explosion, impact,
 * enemy bolt, spawner and trees are made inside the first Host.Prefab factory and kept in static
 * fields, which the later factories and Scene then read. Scene makes the GameManager first, then
 * the camera, controller, references, lanes and HUD panels. It wires some fields by hand and
 * leaves the remaining empty ones to Fill. The prefab builders share Body, At, Mount and Turret
 * for rigidbodies, positions and facing.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Game_Scene (the race) and every prefab its scripts load from Resources, as the engine would
/// load them from the scene and prefab files. The road runs along +z under a top-down camera:
/// five lanes at x = -4..4, enemies enter at z = 20 and move down (-z), the player's car sits at
/// z = -6 and shoots up (+z). Colliders are boxes in world axes (the stand-in does not turn them).
/// </summary>
static class GameScene
{
    /// <summary>
    /// Scene builds one car spawn lane (z 20) and one obstacle lane (z 0) per entry, both by index,
    /// so lane i in both lists shares x = Lanes[i]; for example, index 3 gives CarLane_3 and
    /// ObstacleLane_3 at x 2.
    /// </summary>
    static readonly float[] Lanes = { -4, -2, 0, 2, 4 };
    /// <summary>
    /// PlayerZ places PlayerCarPosition and centres the player's z boundary. RoadSpeed is the
    /// Done_Mover speed given to both trees and road blocks, so the two move alike.
    /// </summary>
    const float PlayerZ = -6, RoadSpeed = -6;

    // Prefabs the scene and other prefabs reference directly, not through Resources.
    static GameObject explosion, impact, enemyBolt, spawner;
    /// <summary>
    /// Three trees made in Referenced and handed to the controller's TreesGameObjects.
    /// </summary>
    static GameObject[] trees;

    /// <summary>
    /// Reached through Scenes.Register, whose flag keeps these registrations from running twice.
    /// </summary>
    public static void Register()
    {
        // Scene is passed as a delegate here and is not called yet.
        Host.RegisterScene("Game_Scene", Scene);
        // The project's gravity pulls down the road, which is what carries the pickups to the player.
        Physics.gravity = new Vector3(0, 0, -9.81f);
        // Loaded without a type, so they must be there as clips (two and a half minutes each).
        for (int i = 3; i <= 5; i++)
            Host.RegisterResource("Music/GameplayMusic_" + i, AudioClip.Create("GameplayMusic_" + i, 44100 * 150, 1, 44100, false));
        // Everything made inside Host.Prefab is an asset, so the directly referenced ones are made in the first.
        Host.Prefab("UI/WatchAdToEarnPopup", () => { Referenced(); return WatchAdPopup(); });

        // Each of the 15 indices registers a car, a main weapon, a left and a right secondary
        // weapon, and a boss.
        for (int n = 0; n < 15; n++)
        {
            // i copies n so that each lambda keeps its own index, because a for loop's variable is
            // shared by every iteration. flashes is 1 for indices 0–4, 2 for 5–9 and 3 for 10–14;
            // for example, n = 7 gives 7 / 5 + 1 = 2.
            int i = n, flashes = n / 5 + 1;
            Host.Prefab("PlayerCars/PlayerCar_" + i, () => PlayerCar(i));
            Host.Prefab("PlayerWeapons/Player_Weapon_" + i, () => Weapon("Player_Weapon_" + i, flashes));
            // The Left and Right paths get separate objects with the same name; only the path
            // differs.
            foreach (string side in new[] { "Left", "Right" })
                Host.Prefab("PlayerSecondaryWeapons/" + side + "/Player_Secondary_Weapon_" + i, () => Weapon("Player_Secondary_Weapon_" + i, flashes));
            Host.Prefab("EnemyCars/BossCars/BossCar_" + i, () => Boss(i));
        }
        // The standard and armed enemies share the name EnemyCar_i. They differ only in their path
        // and in whether Enemy adds a turret.
        for (int n = 0; n < 5; n++)
        {
            int i = n;
            Host.Prefab("PlayerBullets/Bolt_" + i, () => Bolt(i));
            Host.Prefab("EnemyCars/StandardCars/EnemyCar_" + i, () => Enemy("EnemyCar_" + i, false));
            Host.Prefab("EnemyCars/ArmedCars/EnemyCar_" + i, () => Enemy("EnemyCar_" + i, true));
        }
        // The bonus cars are unarmed enemies that keep their own names.
        foreach (string name in new[] { "EnemyHealthCar", "EnemyCashCar", "EnemyExplosionCar" })
            Host.Prefab("EnemyCars/BonusCars/" + name, () => Enemy(name, false));
        // Collectable uses this string as both the object's name and its tag, for example
        // Collectable_Gem.
        foreach (string kind in new[] { "Cash", "Gem", "Damage", "Rep", "Heal", "Magnetic", "Nitrous", "Bonus_Heal", "Bonus_Cash" })
            Host.Prefab("Collectables/Collectable_" + kind, () => Collectable("Collectable_" + kind));
        // The same builder sits under two paths, and each path gets its own object.
        Host.Prefab("Missiles/MissileWarning", MissileWarning);
        Host.Prefab("Spawns/MissileWarning", MissileWarning);
        Host.Prefab("Missiles/Missile", Missile);
        Host.Prefab("Spawns/RoadBlock", RoadBlock);
    }

    // ---- the scene ----

    static void Scene()
    {
        // First: the others' Awake and Start read GameManager.instance.
        GameManager gm = Common.GameManagerObject(null);
        // These come after the GameManager. Fade fills the SceneTransition's empty engine fields
        // with placeholders.
        Common.SoundPool();
        Common.Fade();
        // GameManagerObject received null, so the HUD is attached to mainHudRef only after the HUD
        // exists.
        GameObject hud = Ui("HUD", null, 1080, 1920, typeof(Canvas));
        gm.mainHudRef = hud;

        // Euler(90,0,0) turns the camera's forward from +z to -y, so from y 20 it looks straight
        // down on the x–z road.
        GameObject camera = At(Obj("Main Camera", null, typeof(Camera)), 0, 20, 0);
        // Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        camera.GetComponent<Camera>().orthographicSize = 10;

        // Program.Show reads this object's AudioSource as the race music.
        var gc = Obj("GameController", null, typeof(Done_GameController), typeof(AudioSource)).GetComponent<Done_GameController>();
        gc.tag = "GameController";
        var refs = Obj("References", null, typeof(References)).GetComponent<References>();
        refs.genericInput = Obj("GenericInput", null, typeof(GenericInput)).GetComponent<GenericInput>();
        refs.gameController = gc;
        refs.cameraGO = camera.GetComponent<Camera>();
        // Each HP bar needs an Image, because Show reports Image.fillAmount as the health
        // percentage.
        refs.playerHpHUD = Ui("playerHpHUD", hud.transform, 300, 30, typeof(Image), typeof(HPBarHandler));
        refs.enemyBossHpHUD = Ui("enemyBossHpHUD", hud.transform, 300, 30, typeof(Image), typeof(HPBarHandler));

        // Lane parents each box under the controller. The controller sits at the origin, so a
        // lane's local and world positions match.
        gc.carColliders = Lanes.Select((x, i) => Lane("CarLane_" + i, gc, "CarSpawnCollider", x, 20)).ToList();
        gc.obstacleColliders = Lanes.Select((x, i) => Lane("ObstacleLane_" + i, gc, "ObstacleSpawnCollider", x, 0)).ToList();
        // Both come from Referenced, which runs inside the popup's prefab factory.
        gc.TreesGameObjects = trees;
        gc.spawnDynamicObj = spawner;
        gc.startWait = 2;
        gc.waveWait = 0.75f;
        gc.spawnWait = 0.5f;
        // This matches the z range that PlayerCar's boundary allows.
        gc.playerCarPosition = At(Obj("PlayerCarPosition"), 0, 0, PlayerZ);
        // The road sits at y -1, below the y 0 plane that the cars and shots use, and is centred
        // at z 7 like the Boundary.
        gc.backgroundScript = At(Obj("Road", null, typeof(Renderer), typeof(Done_BGScroller)), 0, -1, 7).GetComponent<Done_BGScroller>();
        gc.loadScreen = Inactive(Ui("loadScreen", hud.transform, 1080, 1920, typeof(Image)));
        // The damage overlay starts red with alpha 0, so it is invisible until its alpha is
        // raised.
        gc.pauseOverLay = Overlay("pauseOverLay", hud, Color.clear);
        gc.damageOverlay = Overlay("damageOverlay", hud, new Color(1, 0, 0, 0));
        // The label child is named "Text", so ShowTexts prints it under "holdToPlayText".
        gc.holdToPlayText = Ui("holdToPlayText", hud.transform, 600, 100, typeof(Image));
        Ui("Text", gc.holdToPlayText.transform, 600, 100, typeof(Text)).GetComponent<Text>().text = "Hold to play";
        gc.playerDeadPanel = DeadPanel(hud);
        gc.gameplayProgressPanel = ProgressPanel(hud);
        // Fill runs after the hand wiring, so only the fields that are still empty get
        // placeholders. Because the HUD is a RectTransform, the placeholders are UI children. The
        // versusText lines below depend on Fill having created that Text.
        Fill(gc, hud.transform);
        gc.versusText.text = "VS";
        gc.versusText.gameObject.SetActive(false);

        // A 38-deep box centred at z 7 spans z -12 to 26, and its 20 width spans x -10 to 10. This
        // covers the enemy entry at z 20 and the player at z -6.
        GameObject bounds = At(Obj("Boundary", null, typeof(Done_DestroyByBoundary)), 0, 0, 7);
        bounds.tag = "Boundary";
        Box(bounds, 20, 10, 38);
        // Thin walls at x ±5.5 lie just outside the outer lanes at ±4 and the player's ±4.5 limit.
        foreach (float x in new[] { -5.5f, 5.5f })
            Box(At(Obj(x < 0 ? "LeftBounce" : "RightBounce", null, typeof(CollectableBoundaryBehaviour)), x, 0, 7), 0.4f, 10, 38);
    }

    /// <summary>
    /// Makes one tagged 1.6×2×4 trigger area for a lane at (x, 0, z) under the controller.
    /// </summary>
    static GameObject Lane(string name, Done_GameController gc, string tag, float x, float z)
    {
        GameObject lane = At(Obj(name, gc.transform, typeof(ColliderState)), x, 0, z);
        lane.tag = tag;
        Box(lane, 1.6f, 2, 4);
        return lane;
    }

    /// <summary>
    /// A full-screen HUD Image tinted with the given colour.
    /// </summary>
    static GameObject Overlay(string name, GameObject hud, Color color)
    {
        GameObject g = Ui(name, hud.transform, 1080, 1920, typeof(Image));
        g.GetComponent<Image>().color = color;
        return g;
    }

    /// <summary>
    /// continueButton is wired before Fill so that Fill leaves it alone. The panel is returned
    /// hidden.
    /// </summary>
    static GameObject DeadPanel(GameObject hud)
    {
        GameObject panel = Ui("playerDeadPanel", hud.transform, 1080, 1920, typeof(Image), typeof(PlayerDeadView));
        var view = panel.GetComponent<PlayerDeadView>();
        view.continueButton = Ui("continueButton", panel.transform, 300, 100, typeof(Button)).GetComponent<Button>();
        Fill(view);
        return Inactive(panel);
    }

    /// <summary>
    /// All three boss states start hidden, and Program.Show prints whichever of them is active.
    /// </summary>
    static GameObject ProgressPanel(GameObject hud)
    {
        GameObject panel = Ui("gameplayProgressPanel", hud.transform, 1080, 1920, typeof(Image), typeof(GameplayProgressView));
        var view = panel.GetComponent<GameplayProgressView>();
        view.bossUnreached = Inactive(Ui("bossUnreached", panel.transform));
        view.bossUnreachedText = Ui("bossUnreachedText", view.bossUnreached.transform, 600, 80, typeof(Text)).GetComponent<Text>();
        view.bossReached = Inactive(Ui("bossReached", panel.transform));
        view.bossDefeated = Inactive(Ui("bossDefeated", panel.transform));
        view.bossDefeatedText = Ui("bossDefeatedText", view.bossDefeated.transform, 600, 80, typeof(Text)).GetComponent<Text>();
        Fill(view);
        return Inactive(panel);
    }

    // ---- prefabs ----

    static void Referenced()
    {
        // The explosion lasts 2 and carries a tumbling debris child with a Rigidbody.
        explosion = Obj("Explosion", null, typeof(Done_DestroyByTime), typeof(PlaySFX));
        explosion.GetComponent<Done_DestroyByTime>().lifetime = 2;
        Fill(explosion.GetComponent<PlaySFX>());
        Obj("debris", explosion.transform, typeof(Rigidbody), typeof(Done_RandomRotator)).GetComponent<Done_RandomRotator>().tumble = 5;
        impact = Obj("BulletImpact", null, typeof(Done_DestroyByTime));
        impact.GetComponent<Done_DestroyByTime>().lifetime = 0.5f;
        // A speed of 0 means Body adds no Done_Mover, so the bolt's movement comes from
        // Aimed_Bolt. Each hit deals 10.
        enemyBolt = Body("EnemyBolt", "EnemyShot", new Vector3(0.4f, 1, 0.8f), 0);
        enemyBolt.AddComponent<Aimed_Bolt>();
        enemyBolt.AddComponent<Done_DestroyByContact>().damage = 10;
        spawner = Obj("SpawnDynamicPattern", null, typeof(SpawnDynamicPatternBehaviour));
        // Three trees with unit boxes that move at RoadSpeed.
        trees = Enumerable.Range(0, 3).Select(i => Body("Tree_" + i, "Untagged", Vector3.one, RoadSpeed)).ToArray();
    }

    /// <summary>A moving thing: Rigidbody, an optional box and, for a non-zero speed, Done_Mover.</summary>
    static GameObject Body(string name, string tag, Vector3? box, float speed)
    {
        // A null box adds no collider; Missile passes null and puts its box on a child. A speed of
        // 0 skips Done_Mover, which is the case for the player car, the bosses, the collectables
        // and the enemy bolt.
        GameObject g = Obj(name, null, typeof(Rigidbody));
        g.tag = tag;
        if (box is Vector3 b) Box(g, b.x, b.y, b.z);
        if (speed != 0) g.AddComponent<Done_Mover>().speed = speed;
        return g;
    }

    /// <summary>
    /// Sets the local position, which is the world position for objects without a parent.
    /// </summary>
    static GameObject At(GameObject g, float x, float y, float z)
    {
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// A mount on the player's car. The controller turns the car to Euler(90,0,0), so local +y is
    /// ahead (+z) and a mount turned back by -90 about x faces ahead: shots from it fly +z.
    /// </summary>
    static GameObject Mount(string name, GameObject car, float x, float ahead)
    {
        // The ahead value is measured along the car's local y. For example, shotSpawn at 1.8 sits
        // past the front of the car's 3-deep box, which ends at 1.5.
        GameObject g = At(Obj(name, car.transform), x, ahead, 0);
        g.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        return g;
    }

    static GameObject PlayerCar(int n)
    {
        // The car has the same 1.6×2×3 footprint as an enemy car.
        GameObject car = Body("PlayerCar_" + n, "Player", new Vector3(1.6f, 2, 3), 0);
        car.AddComponent<HealthBehaviour>();
        var pc = car.AddComponent<Done_PlayerController>();
        // An x range of -4.5..4.5 reaches both outer lanes at ±4, and the z range -6.5..-5.5 keeps
        // the car within half a unit of PlayerZ.
        pc.boundary = new Done_Boundary { xMin = -4.5f, xMax = 4.5f, zMin = PlayerZ - 0.5f, zMax = PlayerZ + 0.5f };
        pc.fireRate = 0.15f;
        pc.shotSpawn = Mount("shotSpawn", car, 0, 1.8f).transform;
        pc.playerWeapon = Mount("playerWeapon", car, 0, 0.6f);
        pc.playerSecLeftWeapon = Mount("playerSecLeftWeapon", car, -0.6f, 0.9f);
        pc.playerSecRightWeapon = Mount("playerSecRightWeapon", car, 0.6f, 0.9f);
        pc.healEffect = Inactive(Obj("healEffect", car.transform, typeof(ParticleSystem)));
        // The "shot" field is skipped, so Fill gives it no placeholder child.
        Fill(pc, null, "shot");
        return car;
    }

    static GameObject Weapon(string name, int flashes)
    {
        // The recoil Animation is on the weapon object itself, and the flash count is set per
        // index in Register.
        GameObject w = Obj(name, null, typeof(Animation), typeof(WeaponMuzzleFlash));
        var m = w.GetComponent<WeaponMuzzleFlash>();
        m.recoilAnimation = w.GetComponent<Animation>();
        m.muzzleFlash = Enumerable.Range(0, flashes).Select(i => Obj("muzzleFlash_" + i, w.transform, typeof(ParticleSystem))).ToList();
        return w;
    }

    static GameObject Bolt(int n)
    {
        // The bolt moves at speed 20, is tagged PlayerShot, and spawns the shared impact prefab.
        GameObject bolt = Body("Bolt_" + n, "PlayerShot", new Vector3(0.3f, 1, 0.8f), 20);
        bolt.AddComponent<Done_DestroyByContact>();
        bolt.AddComponent<BulletImpact>().bulletImpactEffect = impact;
        return bolt;
    }

    static GameObject Enemy(string name, bool armed)
    {
        // Each enemy has 500 HP and deals 100 on contact. It has a 7×2×7 child area tagged
        // ExplosionRadius, and its explosion uses the shared prefab.
        GameObject car = Body(name, "Enemy", new Vector3(1.6f, 2, 3), -4);
        car.AddComponent<HealthBehaviour>().totalHP = 500;
        var hit = car.AddComponent<Done_DestroyByContact>();
        hit.damage = 100;
        hit.explosion = explosion;
        hit.explosionRadius = Obj("explosionRadius", car.transform, typeof(ColliderState));
        hit.explosionRadius.tag = "ExplosionRadius";
        Box(hit.explosionRadius, 7, 2, 7);
        car.AddComponent<CarParameters>();
        // Armed cars fire with a burst delay of 2, while bosses use 1.5.
        if (armed) Turret(car, 2);
        return car;
    }

    /// <summary>Stays where it enters (z 20, y 1) and fires from there; tall enough for shots at y 0.</summary>
    static GameObject Boss(int n)
    {
        // A boss has 20000 HP, 40 times an enemy car's 500, and a speed of 0.
        GameObject boss = Body("BossCar_" + n, "EnemyBoss", new Vector3(3, 3, 4), 0);
        boss.AddComponent<HealthBehaviour>().totalHP = 20000;
        Turret(boss, 1.5f);
        return boss;
    }

    /// <summary>The turret turns to Euler(90, yaw, 0) each frame, which puts its local -y toward the hero.</summary>
    static void Turret(GameObject car, float burstDelay)
    {
        // shotSpawn sits one unit along the weapon's local -y. The shot is set to the shared
        // enemyBolt before Fill, so Fill keeps it.
        var wc = car.AddComponent<Done_WeaponController>();
        wc.weapon = At(Obj("weapon", car.transform), 0, 0.5f, 0);
        wc.weapon.transform.localRotation = Quaternion.Euler(90, 0, 0);
        wc.shotSpawn = At(Obj("shotSpawn", wc.weapon.transform), 0, -1, 0).transform;
        wc.weaponFlash = Obj("weaponFlash", wc.weapon.transform, typeof(ParticleSystem));
        wc.shot = enemyBolt;
        wc.burstDelay = burstDelay;
        Fill(wc);
    }

    static GameObject Collectable(string tag)
    {
        // With useGravity on and gravity along -z, the collectable slides down the road toward the
        // player.
        GameObject c = Body(tag, tag, Vector3.one, 0);
        c.GetComponent<Rigidbody>().useGravity = true;
        c.AddComponent<CollectableBehaviour>();
        return c;
    }

    static GameObject MissileWarning()
    {
        // The behaviour drives the SpriteRenderer on its own object.
        GameObject g = Obj("MissileWarning", null, typeof(SpriteRenderer), typeof(MissileWarningBehaviour));
        g.GetComponent<MissileWarningBehaviour>().sprite = g.GetComponent<SpriteRenderer>();
        return g;
    }

    static GameObject Missile()
    {
        // The root has no collider. The missileBody child carries the Missile tag, the box and the
        // contact script. PlaySFX is set to loop.
        GameObject missile = Body("Missile", "Untagged", null, -15);
        var sfx = Fill(missile.AddComponent<PlaySFX>());
        sfx.isLooping = true;
        GameObject body = Obj("missileBody", missile.transform, typeof(Done_DestroyByContact));
        body.tag = "Missile";
        Box(body, 0.8f, 2, 2);
        return missile;
    }

    static GameObject RoadBlock()
    {
        // A 1.8-wide block tagged Obstacle moves at RoadSpeed. Its two lights sit at x ±0.7, half
        // a unit up.
        GameObject block = Body("RoadBlock", "Obstacle", new Vector3(1.8f, 2, 1), RoadSpeed);
        var hit = block.AddComponent<Done_DestroyByContact>();
        hit.roadBlock = Obj("roadBlock", block.transform);
        hit.roadBlockLightLeft = At(Obj("roadBlockLightLeft", block.transform), -0.7f, 0.5f, 0);
        hit.roadBlockLightRight = At(Obj("roadBlockLightRight", block.transform), 0.7f, 0.5f, 0);
        return block;
    }

    static GameObject WatchAdPopup()
    {
        // callbackObject is left empty by Fill.
        GameObject popup = Ui("WatchAdToEarnPopup", null, 1080, 1920, typeof(Image), typeof(WatchAdToEarnScript));
        Fill(popup.GetComponent<WatchAdToEarnScript>(), null, "callbackObject");
        return popup;
    }
}
