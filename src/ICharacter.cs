/*
 * Contract for a controllable character that moves, rotates, follows or looks at targets, and
 * exposes its camera and distance root.
 */
using UnityEngine;

public interface ICharacter
{
	void TransformToTarget(Vector3 tga);
	void FollowTarget(Transform target);
	Camera GetCamera();
	Transform GetDistanceRoot();
	void LookTarget(Transform tga);
	void CameraLookAtTarget(Transform tga);
	void CameraLookAtTarget(Vector3 tga);
	void Translate(Vector3 dir);
	void Rotate(Vector2 dir);
	void TransformToRobot(Transform robotCamPos, Transform camTarPos);
}
