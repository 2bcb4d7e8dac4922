/*
 * Enumeration of two character states, Normal (0) and Following (1).
 */
using UnityEngine;

public enum CharacterState
{
	Normal,
	Following,
	
}
