/*
 * Draws a full-screen texture on each OnGUI call with an alpha moving in fadeDir. It starts opaque
 * and clears; BeginFade(1) makes it opaque again and returns fadeSpeed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour
{
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;

    int drawDepth = -1000;
    float alpha = 1.0f;
    int fadeDir = -1;

    void OnGUI()
    {
        // At a fadeSpeed of 0.8, a full fade takes 1.25 s; the alpha is clamped to the range 0 to
        // 1.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeOutTexture);
    }

    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }
}
