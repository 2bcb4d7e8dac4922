/*
 * Enumerations shared by editor objects, covering object kinds, edit modes, create/update/delete
 * operations, path and path-drawing states, resource kinds, light beam and animation styles, axis
 * colors, video clips, trajectory shapes, login kinds and answer rules. Several members carry
 * explicit values, so numbering is not always contiguous.
 */
using System;

[Serializable]
public enum EObjectType
{
	Normal = 1,
	/// <summary>
	/// ModelCollider takes the implicit value 2 after Normal = 1; Edu then jumps to 16, so no
	/// member has a value from 7 to 15.
	/// </summary>
	ModelCollider,
	WorldGround = 3,
	Light = 4,
	Video = 5,
	Picture = 6,
	Edu = 16, 
	Audio = 17,
	Character = 18,
	LinePoint = 19,
}
//编辑模式
public enum EditMode
{
	NoEdit =0,
	RoomEdit ,
	OrbitalEdit,
	AutoroamEdit,
    ElementEdit,
}

public enum OperationType
{
	Create =0 ,
	Update ,
	Delete,
}

[UnityEngine.SerializeField]
public enum StateOfPathObject
{
	Normol=0,
	Move,
	Rotate,
	Delete,
	Insert ,
}

[UnityEngine.SerializeField]
public enum StatePath
{
	Normol =0,
	DrawPath,
	EditPath,
}

[UnityEngine.SerializeField]
public enum StateDrawPath
{
	CanDraw =0,
	StartDraw,
	Drwaing,
	EndDraing ,
	CannotDraw,
}

[Serializable]
public enum ResourcesType
{
	/// <summary>
	/// Numbering starts at 1, so the zero default of a ResourcesType value names no member.
	/// </summary>
	Image =1,
	Video  ,
	Audio ,
	Bundle ,
	Character ,
	LinePoint ,

}

[Serializable]
public enum LightBeamType
{
	None =0,
	Normal =1,
	Fog ,
	Rays ,
}

public enum LightAnimationType
{
	Normal =0,
	Spray ,
	Follow ,
}

public enum LightColorAnimType
{
	Normal =0,
	Twinkle ,
	Shade ,
	Mix ,
}

public enum AxisColorType
{
	White =0,
	WhiteAlpha,
	WhiteEmission ,
	Red ,
	RedAlpha ,
	RedEmission,
	Blue ,
	BlueAlpha ,
	BlueEmission,
	Green ,
	GreenAlpha ,
	GreenEmission,
	Yellow ,
	YellowAlpha,
	YellowEmission,
	Gray ,
	GrayAlpha ,
	GrayEmission,
}

public enum VideoType
{
	BootAnim,
	OneStarAnim,
	TwoStarAnim,
	ThreeStarAnim,
}
//移动轨迹类型
[Serializable]
public enum PointType
{
	Straight,
	UpBent,
	DownBent,
}

[Serializable]
public enum LoginType
{
	AccountLogin =1,
	WeiXinOrQQLogin
}

public enum AnswerType
{
	NeedAll ,
	OnlyOne,
}//答案类型
