/*
 * Enumerations for audio file format, clickable audio cue indices and background music tracks,
 * numbered from zero; AudioModeType is the only one marked Serializable.
 */
using System;
//音频播放模式
[Serializable]
public enum AudioModeType
{
	MP3=0,
	OGG,
	WAV,
}
//音频点击索引
public enum AudioClickType
{
	StartAnim=0,
	Test,
	TestTip,
	TrainCenter,
	Observe,
	Calm,
	Memory,
	Think,
	Imagine,
	Language,
	ParentCenter,
	TeachOnline,
	Click,
	CutdownTime,
	GameWin,
	GameLose,
	ClickRight,
	ClickWrong,

}
//背景音乐枚举
public enum AudioBGType
{
	Audio_BG1 = 0,
	Audio_BG2,
}
