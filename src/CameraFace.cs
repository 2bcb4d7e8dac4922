using UnityEngine;

/// <summary>
/// Matches the camera's local rotation every frame so this object faces the same way.
/// </summary>
public class CameraFace : MonoBehaviour
{
    public Camera mainCamera;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.localRotation = mainCamera.transform.localRotation;
    }
}
