/*
 * Forwards each touch delta from inputTouch straight to CharacterControl.Rotate, leaving the
 * clamping to the active character.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputTouchHandle_Rotate : MonoBehaviour
{
    [SerializeField]
    private InputTouch inputTouch;
    public float speed = 1;

    // Use this for initialization
    void Start()
    {
        inputTouch.onTouchDelta.AddListener(OnTouchDelta);
    }

    private void OnTouchDelta(Vector2 arg0)
    {
        CharacterControl.Rotate(arg0);
    }
}
