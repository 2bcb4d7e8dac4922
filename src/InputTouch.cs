/*
 * Polls the first touch each frame and republishes its movement through onTouchDelta. A touch
 * counts only if it begins inside fingerAera, and active keeps that decision until the next touch
 * begins. When that finger lifts, a zero delta is sent whether it was active or not.
 */
using UnityEngine;
using UnityEngine.Events;

public class InputTouch : MonoBehaviour
{
    public bool active;
    public TouchEvent onTouchDelta = new TouchEvent();
    public TouchEvent onTouchCountChanged = new TouchEvent();

    [System.Serializable]
    public class TouchEvent : UnityEvent<Vector2> { }

    public int touchCount = -1;
    /// <summary>
    /// Given as fractions of the screen: (0, 0, 0.5, 1) on a 1920x1080 screen becomes the pixel
    /// rect (0, 0, 960, 1080), the left half.
    /// </summary>
    public Rect fingerAera = new Rect();
    public Vector2 fingerBeginPos = Vector2.zero;
    public Vector2 fingerEndPos = Vector2.zero;
    public Vector2 deltaPosition = Vector2.zero;

    // Use this for initialization
    void Start()
    {
    }

    private void Update()
    {
        int currentTouchCount = Input.touchCount;
        if (currentTouchCount != touchCount)
        {
            touchCount = currentTouchCount;
        }

        if (Input.touchCount < 1)
            return;

        Touch finger_1 = Input.GetTouch(0);

        if (finger_1.phase == TouchPhase.Began)
        {
            Rect fingerWorldRect = new Rect(fingerAera.x * Screen.width, fingerAera.y * Screen.height, fingerAera.width * Screen.width, fingerAera.height * Screen.height);
            if (fingerWorldRect.Contains(finger_1.position))
            {
                active = true;
            }
            else
            {
                active = false;
            }
        }

        if (active)
        {
            if (finger_1.phase == TouchPhase.Moved)
            {
                deltaPosition = finger_1.deltaPosition;
                onTouchDelta.Invoke(deltaPosition);
            }
        }

        if (finger_1.phase == TouchPhase.Ended)
        {
            deltaPosition = Vector2.zero;
            onTouchDelta.Invoke(deltaPosition);
        }
    }
}
