/*
 * Enumerations for page animation state and style, page identifiers, parent-center and home
 * sections, tip kinds, share state and dialog results; PageAnimType and PageIdentify are marked
 * Serializable.
 */
using System;

public enum PageAnimState
{
	Begin = 0,
	Animing,
	End,
}

[Serializable]
public enum PageAnimType
{
	None = 0,
	MinToMax,
	MaxToMin,
	LeftToRight,
	RightToLeft,
	UpToDown,
	DownToUp,
	LeftRotate,
	RightRotate,
}

[Serializable]
public enum PageIdentify
{
	/// <summary>
	/// None = 0 is also the default value, so an unassigned PageIdentify reads as None.
	/// </summary>
	None = 0,
	Start_Logo,
	Start_Tip,
	Logon,
	Home,
	Rank,
	Shop,
	ParentCenter,
	UserInfo,
	ShareInfo,
	TrainCenter,
	TestCenter,
	OnLineLearn,
}

public enum ParentOperateType
{
	Normal = 0,
	LiangBiao,
	Report,
	HomeShop,
	MyClass,
	Setting,
	ModifyPW,
	ClassShop,
}

public enum HomeModelType
{
	FirstPage = 0,
	EditorScene,
	VRShow,
	MerryMember,
	MerryFood,
	VIPShow,
	HotelInfo,
	OrderManager,
	ClientInfoEditor,
	ClientInfoManager,
	UserInfoEditor,
}

public enum HomeTipType
{
	NormolTip = 0,
	OrderClassTip,
	IPadTip,
	ParentCheckTip,
}

public enum ShareState
{
	Normol = 0,
	ReportShare,
}

public enum MessageResult
{
	None = 0,
	OK,
	Cancel,
}
