/*
 * Base for the preload states: each holds the owning PreLoadSystem, the shared StageLoaderData and
 * its own WwwText. Transition makes the system run the next state's Handle at once, so consecutive
 * states run nested inside one call until a network request returns control.
 */
using UnityEngine;

public abstract class PreLoadBaseState
{
    protected PreLoadSystem preLoadManager;
    private StageLoaderData stageLoaderData; //当前处理的数据
    protected WwwText wt = new WwwText();
    protected PreLoadBaseState(PreLoadSystem manager)
    {
        preLoadManager = manager;
        StageLoaderData = preLoadManager.StageLoadData;
    }

    public StageLoaderData StageLoaderData
    {
        get { return stageLoaderData; }
        set { stageLoaderData = value; }
    }

    /// <summary>
    /// 处理逻辑
    /// </summary>
    public virtual void Handle()
    {
        //需要的时候让子类重写
    }

    protected virtual void Transition(PreLoadState state, bool bLoadSuccess = false, string strLoadError = "")
    {
        preLoadManager.JumpToState(state, bLoadSuccess, strLoadError);
    }
}
