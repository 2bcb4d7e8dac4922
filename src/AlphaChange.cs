/*
 * Makes the Image on the same GameObject pulse in alpha. Start keeps the Image's RGB and sets
 * alpha to 0. Each Update then raises alpha by changeSpeed per second until it passes maxAlpha,
 * and lowers it back to 0. Start also sets the Image material's colour to opaque white.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AlphaChange : MonoBehaviour
{
    [SerializeField]
    public float currentAlpha;

    [SerializeField]
    Image image;
    /// <summary>
    /// Only the RGB taken in Start is used; its alpha is replaced every frame by currentAlpha.
    /// </summary>
    Color targetColor;
    bool bforward;
    [SerializeField]
    public float maxAlpha = 0.7f;
    [SerializeField]
    public float changeSpeed = 1f;

    void Start () {
        image = GetComponent<Image>();
        if (image)
        {
            targetColor = image.color;
            currentAlpha = 0;
            image.color = new Color(targetColor.r, targetColor.g, targetColor.b, currentAlpha);
            bforward = true;
        }
        Material imageMaterial = GetComponent<Image>().material;
        imageMaterial.color = new Color(1f, 1f, 1f, 1f);

    }
    void Update()
    {
        if (image)
        {
            if (bforward)
            {
                currentAlpha += changeSpeed * Time.deltaTime;
                image.color = new Color(targetColor.r, targetColor.g, targetColor.b, currentAlpha);
                // The check comes after the colour is applied, so alpha can overshoot by one
                // frame's step; e.g. 0.69 + 1 × 0.02 = 0.71 is shown before the direction turns.
                if (currentAlpha > maxAlpha)
                {
                    bforward = false;
                }
            }
            else
            {
                currentAlpha -= changeSpeed * Time.deltaTime;
                // On the way down the value is clamped to 0 before drawing, so the shown alpha
                // never goes below 0.
                if (currentAlpha < 0)
                {
                    bforward = true;
                    currentAlpha = 0;
                }
                image.color = new Color(targetColor.r, targetColor.g, targetColor.b, currentAlpha);
            }
        }
    }
}
