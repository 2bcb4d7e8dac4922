/*
 * Implements ICharacter over a first-person controller by moving and turning the controller's
 * transform and its Camera. It also declares the CharacterState enum that CharacterControl uses
 * for its follow state. Following parents the controller to the target and disables walking until
 * the follow is released.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public enum CharacterState
{
    Free,
    Following
}

public class Human : MonoBehaviour, ICharacter
{
    [SerializeField]
    private FirstPersonController humanController;
    public GameObject TouchControlObj;

    #region 生命周期函数
    // Use this for initialization
    void Start()
    {
    }
    #endregion

    #region ICharacter

    public void FollowTarget(Transform target)
    {
        if (target)
        {
            humanController.transform.SetParent(target);
            // The controller lands at height 1 over the followed object and copies its world
            // rotation.
            humanController.transform.position = new Vector3(target.position.x, 1f, target.position.z);
            humanController.transform.rotation = target.rotation;
            humanController.CanWalk = false;
        }
        else
        {
            humanController.transform.SetParent(null);
            humanController.CanWalk = true;
        }
    }

    public void TransformToTarget(Vector3 tga)
    {
        // Keeps the controller's current height and moves only in x and z.
        humanController.transform.position = new Vector3(tga.x, humanController.transform.position.y, tga.z);
    }

    public Camera GetCamera()
    {
        return humanController.Camera;
    }

    public Transform GetDistanceRoot()
    {
        return humanController.transform;
    }

    public void LookTarget(Transform tga)
    {
        humanController.transform.LookAt(tga);
    }

    public void Translate(Vector3 dir)
    {
        humanController.transform.Translate(dir);
    }

    public void Rotate(Vector2 dir)
    {
        // Clamped per axis to [-1, 1] before it reaches the mouse look's sens_V.
        var p = new Vector2(Mathf.Clamp(dir.x, -1f, 1f), Mathf.Clamp(dir.y, -1f, 1f));
        humanController.m_MouseLook.sens_V = p;
    }

    public void CameraLookAtTarget(Transform tga)
    {
        // Bringing the camera to tga's height first means the LookAt below gives a level view.
        humanController.Camera.transform.position = new Vector3(humanController.Camera.transform.position.x, tga.position.y, humanController.Camera.transform.position.z);
        humanController.Camera.transform.LookAt(tga);
    }

    public void TransformToRobot(Transform robotCamPos, Transform camTarPos)
    {
    }

    public void CameraLookAtTarget(Vector3 tga)
    {
        // Resets the controller's local rotation and the camera's local position and rotation to
        // zero.
        humanController.transform.localEulerAngles = Vector3.zero;
        humanController.Camera.transform.localPosition = Vector3.zero;
        humanController.Camera.transform.localEulerAngles = Vector3.zero;
    }
    #endregion
}
