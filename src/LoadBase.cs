/// <summary>
/// Enumerations for loader kinds, load trigger mode, load status and the steps of the preload
/// pipeline.
/// </summary>
public enum GameLoaderType
{
	Null = 0,
	TestModerLoad,
	ClassModeLoad,
	LoadPointLoad,
	BPreviewLoad,
}

public enum LoadMode
{
	ClickLoad = 0,
	PreLoad,
}

public enum LoadState
{
	LoadReady = 0,
	LoadIng = 1,
	LoadComplete = 2,
	LoadFail = -1,
}

public enum PreLoadState
{
	LoadNexTarget = 0,
	GetSimpleInfoList,
	DownLoadThemeData,
	DownLoadResource,
	DownLoadFinish,
}
