/*
 * Command contract pairing an execute step with a revocation step.
 */
using UnityEngine;
public interface IOperation
{
	void ExecuteCommand();
	void RevocationCommand();
	
}
