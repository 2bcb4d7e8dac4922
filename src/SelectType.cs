/*
 * Serializable enumeration of selection phases Enter, Over and Exit, numbered 0 to 2.
 */
using System;

[Serializable]
public enum SelectType
{
	Enter,
	Over,
	Exit,
}
