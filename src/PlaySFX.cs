/*
 * Plays one clip at full relative volume when the object starts, optionally looping it, and stops
 * the loop when the object is destroyed.
 */
using UnityEngine;

public class PlaySFX : MonoBehaviour
{
    public AudioClip audioClip;
    public bool isLooping;
    GameObject audioSource;

    // Use this for initialization
    void Start()
    {
        audioSource = GenericHelper.PlayClipGlobalVolume(audioClip, 1);

        if (isLooping)
        {
            audioSource.GetComponent<AudioSource>().loop = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        // A non-looping clip is left to finish on its own.
        if (isLooping && audioSource != null)
        {
            audioSource.GetComponent<AudioSource>().loop = false;
            audioSource.SetActive(false);
        }
    }
}
