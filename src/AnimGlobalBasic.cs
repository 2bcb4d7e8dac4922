/*
 * Enumerations that label animation frames, special animation effects, control axes and tool
 * modes, camera views and animation triggers; ControlType is the only one marked Serializable.
 */
using System;

public enum AnimFrameType
{
	AnimFrame1 = 0,
	AnimFrame2,
	AnimFrame3,
	AnimFrame4,
	AnimFrame5,
	AnimFrame6,
	AnimFrame7,
	AnimFrame8,
	AnimFrame9
}

public enum AnimSpecialType
{
	Normol = 0,
	FanZhuan,
	DwonToUp,
	UptoDown,
	LeftToRight,
	RightToLeft,
	MoveRotate,
}

public enum ControlDirection
{
	/// <summary>
	/// Values 1 to 3 name single axes, 4 to 7 name axis combinations, and None is 0.
	/// </summary>
	None = 0,
	X = 1,
	Y = 2,
	Z = 3,
	XY = 4,
	YZ = 5,
	ZX = 6,
	XYZ = 7,
}

[Serializable]
public enum ControlType
{
	None = 0,
	Move,
	Rotate,
	Scale
}

public enum MaxCameraType
{
	ThreePerspective = 0,
	ThreeTop,
	ThreeLeft,
	ThreeRight,
	ThreeForward,
	ThreeBack,
	
	TwoTop,
	TwoLeft,
	TwoRight,
	TwoForward,
	TwoBack,
	
}

public enum AnimTriggerType
{
	GameBegin=0,	
	GameEnd,
	GameRight,
	GameError,
	GameClick,
	GameClickRight,
	GameClickError,
}
