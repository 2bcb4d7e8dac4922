/*
 * Contract for a controller tied to an EObject, with Awake, Start, initialization, access and
 * destruction.
 */
using UnityEngine;

public interface IEController {
	void Awake();
	
	void Start();
	
	void InitController();
	
	EObject GetEObject();
	
	void DestroyEobject();
}
