using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers: weighted random picks, pooled sound playback, screen scale and wall-clock time.
/// </summary>
public static class GenericHelper
{
    /// <summary>
    /// Returns an index with probability weights[index] / sum of weights.
    /// </summary>
    public static int DistributionBasedRandom(List<int> weights)
    {
        int sum = 0;
        foreach (int weight in weights)
        {
            sum += weight;
        }

        int roll = Random.Range(0, sum);
        for (int i = 0; i < weights.Count; i++)
        {
            if (roll < weights[i])
            {
                return i;
            }
            roll -= weights[i];
        }
        return weights.Count - 1;
    }

    public static void PlaySound(string path, float volume = 1)
    {
        PlayClip(Resources.Load(path, typeof(AudioClip)) as AudioClip, volume);
    }

    public static void PlaySoundGlobalVolume(string path, float volume, float pitch)
    {
        PlayClipGlobalVolume(Resources.Load(path, typeof(AudioClip)) as AudioClip, volume, pitch);
    }

    /// <summary>
    /// Plays the clip on a pooled audio object; its AudioSourceBehaviour deactivates it when done.
    /// </summary>
    public static GameObject PlayClip(AudioClip clip, float volume, float pitch = 1)
    {
        GameObject audioObject = ObjectPooler.SharedInstance.GetPooledObject();
        audioObject.SetActive(true);

        AudioSource source = audioObject.GetComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = false;
        source.Play();
        return audioObject;
    }

    /// <summary>
    /// Like PlayClip, with the volume scaled by the gameplay's global volume (lowered in slow motion).
    /// </summary>
    public static GameObject PlayClipGlobalVolume(AudioClip clip, float volume, float pitch = 1)
    {
        return PlayClip(clip, volume * References.Instance.gameController.globalVolume, pitch);
    }

    public static float PixelsPerUnit(Camera camera)
    {
        return Screen.height / (2f * camera.orthographicSize);
    }

    /// <summary>
    /// Whole wall-clock seconds since 2017-01-01 UTC.
    /// </summary>
    public static long ElapsedTime()
    {
        return (long)(System.DateTime.UtcNow - new System.DateTime(2017, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
    }
}
