/*
 * Turns the frame's input into MyInput records. Real touches are copied one for one. With no
 * touches, the left mouse button becomes a single touch: Began on press, Moved or Stationary while
 * held (depending on movement since the last frame), and Ended on release. Readers should go by
 * touchCount, because touches is only replaced when there is something to report.
 */
using UnityEngine;

/// <summary>
/// One touch as the game reads it, from a real touch or from the mouse.
/// </summary>
public class MyInput
{
    public TouchPhase phase;
    public Vector2 deltaPosition;
    public Vector2 position;
}

/// <summary>
/// Touches refreshed every frame; without touches the left mouse button acts as one touch.
/// </summary>
public class GenericInput : MonoBehaviour
{
    public int touchCount;
    public MyInput[] touches = new MyInput[] { new MyInput() };

    private Vector3 lastMousePosition;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch[] realTouches = Input.touches;
            touches = new MyInput[realTouches.Length];
            for (int i = 0; i < realTouches.Length; i++)
            {
                touches[i] = new MyInput { phase = realTouches[i].phase, deltaPosition = realTouches[i].deltaPosition, position = realTouches[i].position };
            }
            touchCount = realTouches.Length;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Moving the anchor on press makes this frame's delta zero, rather than the jump from
            // wherever the mouse rested since the last release.
            lastMousePosition = Input.mousePosition;
        }
        Vector2 delta = Input.mousePosition - lastMousePosition;
        lastMousePosition = Input.mousePosition;

        touchCount = 1;
        if (Input.GetMouseButtonDown(0))
        {
            touches = new MyInput[] { new MyInput { phase = TouchPhase.Began, deltaPosition = Vector2.zero, position = Input.mousePosition } };
        }
        else if (Input.GetMouseButton(0))
        {
            touches = new MyInput[] { new MyInput { phase = delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved, deltaPosition = delta, position = Input.mousePosition } };
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touches = new MyInput[] { new MyInput { phase = TouchPhase.Ended, deltaPosition = delta, position = Input.mousePosition } };
        }
        else
        {
            // touches still holds the previous frame's array here, so touchCount of 0 is the only
            // sign that nothing is pressed.
            touchCount = 0;
        }
    }
}
