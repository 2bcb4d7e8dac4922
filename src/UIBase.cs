/// <summary>
/// Enumerations for UI animation state, UI animation kind and resolution level, each numbered from
/// zero.
/// </summary>
public enum UIAnimState
{
	Begin = 0,
	Animing,
	End,
}

public enum UIAnimationType
{
	AnimNormol = 0,
	AnimMove,
	AnimDisapper,
	AnimFrame,
	AnimFrameEditor,
	AnimSpecialEffect,
}

public enum ResolutionLevel
{
	RESOLUTION_HIGH = 0,
	RESOLUTION_MID,
	RESOLUTION_LOW,
	RESOLUTION_ORIGNAL,
}
