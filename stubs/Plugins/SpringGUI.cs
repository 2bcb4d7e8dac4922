// Stand-in for the SpringGUI plug-in's ColorPicker: no palette to draw, so it keeps the colour it is set to
// (setting Color raises nothing) and Pick(Color), what a user's pick would do, stores it and raises onPicker.
using UnityEngine;
using UnityEngine.Events;

namespace SpringGUI
{
    public class ColorPicker : MonoBehaviour
    {
        public UnityEvent<Color> onPicker = new UnityEvent<Color>();
        public Color Color { get; set; } = Color.white;

        public void Init() { }
        public void Pick(Color color)
        {
            Color = color;
            onPicker.Invoke(color);
        }
    }
}
