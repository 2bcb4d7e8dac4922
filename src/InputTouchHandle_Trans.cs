/*
 * Turns touch deltas into local x/z moves of the active character and hides the tip panel on every
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputTouchHandle_Trans : MonoBehaviour
{
    [SerializeField]
    private InputTouch inputTouch;
    public float speed = 1;
    public Vector2 lastDir = Vector2.zero;
    private Vector3 currrentDir = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        inputTouch.onTouchDelta.AddListener(OnTouchDelta);
    }

    private void OnTouchDelta(Vector2 arg0)
    {
        TipPanel.DisplayTip(false);
        // Deltas are clamped per axis and scaled by speed: (5, -0.4) with speed 1 moves by (1, 0,
        // -0.4). A zero delta, or one equal to the last, gives no move and clears lastDir.
        if (arg0 != Vector2.zero && arg0 != lastDir)
        {
            lastDir = arg0;
            currrentDir = new Vector3(Mathf.Clamp(lastDir.x, -1f, 1f), 0f, Mathf.Clamp(lastDir.y, -1f, 1f));
        }
        else
        {
            currrentDir = lastDir = Vector2.zero;
        }
        currrentDir *= speed;
        CharacterControl.Translate(currrentDir);
    }
}
