using StandIn;
using UnityEngine;
using static Build;

/// <summary>
/// The scenes and prefabs as the engine would load them from files, and the pieces that more
/// than one scene holds.
/// </summary>
public static class Scenes
{
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        Common.Prefabs();
        MenuScenes.Register();
        GameScene.Register();
    }

    /// <summary>A launch of the game: the first scene is the splash.</summary>
    public static void Launch()
    {
        Register();
        Host.Boot(typeof(GameManager).Assembly, "Splash_Scene");
    }
}

static class Common
{
    static GameObject soundObject;

    public static void Prefabs()
    {
        soundObject = Host.Prefab("Pool/SoundObject", () => Obj("SoundObject", null, typeof(AudioSource), typeof(AudioSourceBehaviour)));
    }

    /// <summary>GameManager and GasBehaviour on one object; mainHudRef is the scene's HUD.</summary>
    public static GameManager GameManagerObject(GameObject hud)
    {
        var gm = Obj("GameManager", null, typeof(GameManager), typeof(GasBehaviour)).GetComponent<GameManager>();
        gm.mainHudRef = hud;
        return gm;
    }

    public static void SoundPool()
    {
        var pool = Obj("SoundPool", null, typeof(ObjectPooler)).GetComponent<ObjectPooler>();
        pool.objectToPool = soundObject;
        pool.amountToPool = 10;
    }

    public static void Fade() => Fill(Obj("SceneTransition", null, typeof(SceneTransition)).GetComponent<SceneTransition>());
}
