using UnityEngine;

/// <summary>
/// Copies the projection type, and for orthographic cameras the size, from target every frame.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public Camera target;
    public Camera thisCam;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (target.orthographic != thisCam.orthographic)
        {
            thisCam.orthographic = target.orthographic;
        }
        if (thisCam.orthographic)
        {
            thisCam.orthographicSize = target.orthographicSize;
        }
    }
}
