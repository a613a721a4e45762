/*
 * Runs once per app launch, before the first scene loads: zeroes the stored RaceCount and, while
 * IS_TUTORIAL_COMPLETE is false or absent, sets INITIATE_TUTORIAL, then saves.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

class MyClass
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void OnBeforeSceneLoadRuntimeMethod()
    {
        ObscuredPrefs.SetInt("RaceCount", 0);

        if (!ObscuredPrefs.GetBool("IS_TUTORIAL_COMPLETE", false))
        {
            ObscuredPrefs.SetBool("INITIATE_TUTORIAL", true);
        }

        ObscuredPrefs.Save();
    }
}
