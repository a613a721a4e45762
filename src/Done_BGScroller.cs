/*
 * Scrolls the renderer's shared material texture along y at scrollSpeed units per second and keeps
 * the offset in the range 0 to 1. The starting offset is saved in Start and written back in
 * OnDisable, because changes to a shared material are seen by every renderer that uses it.
 */
using UnityEngine;

public class Done_BGScroller : MonoBehaviour
{
    public float scrollSpeed;
    private Vector2 savedOffset;

    void Start ()
    {
        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
    }

    void Update ()
    {
        float y = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex").y;
        y += Time.deltaTime * scrollSpeed;
        // Wraps the offset by one whole tile. For example, 0.98 plus a step of 0.05 gives 1.03,
        // which becomes 0.03.
        if (y >= 1f)
        {
            y--;
        }
        // The saved x is reused, so only y scrolls.
        Vector2 offset = new Vector2 (savedOffset.x, y);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", offset);
    }

    void OnDisable ()
    {
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
    }
}
