/*
 * Implements ICharacter by moving and parenting maxCamera.Target or moving and turning
 * maxCamera.transform. Every method that moves or turns maxCamera.transform then calls
 * maxCamera.Init, and the look-at methods switch canControl off while they do it.
 */
using UnityEngine;

public class God : MonoBehaviour, ICharacter
{
    [SerializeField]
    private MaxCamera maxCamera;

    // Use this for initialization
    void Start()
    {
    }

    #region ICharacter

    public void FollowTarget(Transform target)
    {
        if (target)
        {
            maxCamera.Target.SetParent(target);
            // Target is pinned at height 1 over the followed object; a target at (3, 0, 5) puts it
            // at (3, 1, 5).
            maxCamera.Target.position = new Vector3(target.position.x, 1f, target.position.z);
            maxCamera.Target.localEulerAngles = Vector3.zero;
            maxCamera.CanMove = false;
        }
        else
        {
            maxCamera.Target.SetParent(null);
            maxCamera.CanMove = true;
        }
    }

    public void TransformToTarget(Vector3 tga)
    {
        // Only x and z are taken; Target keeps its current height.
        maxCamera.Target.position = new Vector3(tga.x, maxCamera.Target.position.y, tga.z);
    }

    public Camera GetCamera()
    {
        return maxCamera.blindCamera;
    }

    public Transform GetDistanceRoot()
    {
        return maxCamera.Target;
    }

    public void LookTarget(Transform tga)
    {
        maxCamera.transform.LookAt(tga);
        maxCamera.Init();
    }

    public void Translate(Vector3 dir)
    {
        maxCamera.Target.Translate(dir);
    }

    public void Rotate(Vector2 dir)
    {
        // Each axis is clamped to [-1, 1], so (2.5, -0.3) becomes (1, -0.3).
        var p = new Vector2(Mathf.Clamp(dir.x, -1f, 1f), Mathf.Clamp(dir.y, -1f, 1f));
        maxCamera.deg_V = p;
    }

    public void CameraLookAtTarget(Transform tga)
    {
        maxCamera.canControl = false;
        // A point 0.2 units behind Target along its local z axis; the camera is placed there but
        // at the height of tga.
        Vector3 dPos = maxCamera.Target.TransformPoint(new Vector3(0, 0, -0.2f));
        maxCamera.transform.position = new Vector3(dPos.x, tga.position.y, dPos.z);
        maxCamera.blindCamera.transform.LookAt(tga);
        maxCamera.Init();
        maxCamera.canControl = true;
    }

    public void TransformToRobot(Transform robotCamPos, Transform camTarPos)
    {
        maxCamera.CanMove = false;
        maxCamera.Target.position = camTarPos.position;
        maxCamera.transform.position = robotCamPos.position;
        maxCamera.transform.LookAt(maxCamera.Target);
        maxCamera.Init();
        maxCamera.CanMove = true;
    }

    public void CameraLookAtTarget(Vector3 tga)
    {
        maxCamera.canControl = false;
        // Same offset as the Transform overload, but here dPos keeps its own height.
        Vector3 dPos = maxCamera.Target.TransformPoint(new Vector3(0, 0, - 0.2f));
        maxCamera.transform.position = dPos;
        maxCamera.blindCamera.transform.LookAt(tga);
        maxCamera.Init();
        maxCamera.canControl = true;
    }
    #endregion
}
