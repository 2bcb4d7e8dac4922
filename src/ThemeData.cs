/*
 * Keeps the editor's current theme in a lazily created ThemeData singleton, routes scene objects
 * into its resource lists by runtime type, and clears or fills its menu and level settings.
 * StageRuntimeData is a second lazy singleton that holds the active stage, theme and scene runtime
 * data behind static properties. ThemeLoader downloads a theme's JSON text and parses it into a
 * separate ThemeData. It then clears the current theme and rebuilds each described object one per
 * frame through AddToResourcesList, raising progress events as it goes. Adds, removes and clears
 * refresh ObjectShowPanel, and a clear also refreshes ResultPanel, when those panels exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class ThemeData
{
	#region
	private static ThemeData instance;

	/// <summary>
	/// Created on first read. Assigning null makes the next read create an empty ThemeData, and
	/// assigning another instance replaces the whole theme.
	/// </summary>
	public static ThemeData Instance
	{
		get {
			if (instance == null)
			{
				instance = new ThemeData();
			}
			return instance;
		}
		set { instance = value; }
	}
	#endregion

	#region
    [SerializeField]
    private ThemeResources themeResources = new ThemeResources();
    [SerializeField]
    private ReferencePrefab referencePrefab = new ReferencePrefab();
    [SerializeField]
    private EduMenuData eduMenuData = new EduMenuData();
    [SerializeField]
    private LevelData levelData = new LevelData();
    [SerializeField]
    private LineSegmentData lineSegmentData = new LineSegmentData();

    public LevelData LevelData
    {
        get { return levelData; }
        set { levelData = value; }
    }

    public LineSegmentData LineSegmentData
    {
        get { return lineSegmentData; }
        set { lineSegmentData = value; }
    }
    public EduMenuData EduMenuData
    {
        get { return eduMenuData; }
        set { eduMenuData = value; }
    }
    public ThemeResources ThemeResources
    {
        get { return themeResources; }
        set { themeResources = value; }
    }
    public ReferencePrefab ReferencePrefab
    {
        get { return referencePrefab; }
        set { referencePrefab = value; }
    }
    #endregion

    #region
    
    #region
    /// <summary>
    /// Type tests run in order and the first match wins, so any object that is none of the five
    /// listed types goes to the normal list. Each ThemeResources add rejects an object already in
    /// the total list, but the panel is refreshed either way.
    /// </summary>
    public static void AddToResourcesList(EObject eo)
    {
        if (eo is LightObject)
        {
            Instance.ThemeResources.AddLightObjectToList(eo as LightObject);
        }
        else if (eo is AudioObject)
        {
            Instance.ThemeResources.AddVideoObjectToList(eo as AudioObject);

        }
        else if (eo is PictureObject)
        {
            Instance.ThemeResources.AddPictureObjectToList(eo as PictureObject);

        }else if (eo is UIElementObject)
        {
            Instance.ThemeResources.AddEduToResourcesList(eo as UIElementObject);
        }
        else if(eo is CharacterObject)
        {
            Instance.ThemeResources.AddCharacterToResourcesList(eo as CharacterObject);
        }
        else 
        {
            Instance.ThemeResources.AddNormalObjectToList(eo);
        }
        if (ObjectShowPanel.Instance)
        {
            ObjectShowPanel.Instance.ShowNewObjPanelInfo(Instance.ThemeResources.TotalObjectList);
        }
    }

    /// <summary>
    /// //改变界面层级
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="changeLayer"></param>
    /// <param name="isSetBack"></param>
    public static void ChangeLayerEduToResourcesList(EObject obj,int changeLayer=0,bool isSetBack=false)
    {
        // An object that is not a UIElementObject becomes null through the cast before it is
        // passed on.
        Instance.ThemeResources.ChangeLayerEduToResourcesList(obj as UIElementObject,changeLayer,isSetBack);
    }

    #endregion

    #region
    public static void RemoveFromResourcesList(EObject eo)
    {
        // Removal also destroys the object's game object and drops result entries that refer to
        // its ID, so the panel refresh below sees the shortened total list.
        Instance.ThemeResources.RemoveEObjectFromList(eo);
        if (ObjectShowPanel.Instance)
        {
            ObjectShowPanel.Instance.ShowNewObjPanelInfo(Instance.ThemeResources.TotalObjectList);
        }
    }

    public static void ClearResourcesList()
    {
        // Scene objects are destroyed first, while the lists still hold them. The menu and line
        // segment data are then replaced with fresh instances and the answer lists emptied, so the
        // panels redrawn at the end show an empty theme.
        Instance.ThemeResources.RemoveAllEObject();
        Instance.EduMenuData = new EduMenuData();
        Instance.ReferencePrefab.ReferencePrefabList.Clear();
        Instance.ThemeResources.ResultList.Clear();
        Instance.ThemeResources.OptionResultList.Clear();
        Instance.LevelData.ResultData.Result.Clear();
        Instance.LevelData.ResultData.OptionResult.Clear();
        Instance.LevelData.ResultDrawLineData.Result.Clear();
        Instance.LineSegmentData.LineSegmentList.Clear();
        // The old list is cleared before the object is replaced, so anything else still holding
        // that list also sees it empty.
        Instance.LineSegmentData=new LineSegmentData();
        if (ObjectShowPanel.Instance)
        {
           ObjectShowPanel.Instance.ShowNewObjPanelInfo(Instance.ThemeResources.TotalObjectList);
           
        }
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowResultObjPanel();
            ResultPanel.Instance.ShowOptionResult();
        }
    }
    #endregion

    #region
    public static void CopyStageInfoToStageData(StageInfo stageInfo)
    {
      
        // Values are copied in order. If one of the int.Parse calls meets a null or non-numeric
        // string, it throws and leaves the earlier fields set and the later ones, such as Name and
        // Url, unchanged. For example, a SuitablAge of "7" sets Ages to 7.
        Instance.EduMenuData.Category = stageInfo.Target;
        Instance.EduMenuData.CategoryOne = stageInfo.Problem;
        Instance.EduMenuData.CategoryTwo = stageInfo.ChooseWay;
        Instance.EduMenuData.Channel =stageInfo.Type;

        Instance.EduMenuData.ICanTest = stageInfo.CanTest;
        Instance.EduMenuData.Open = stageInfo.State;
        Instance.EduMenuData.Star = stageInfo.Difficulty;

        
        Instance.LevelData.SchoolAges = stageInfo.SchoolAges;
        Instance.LevelData.PsychologicalRate = stageInfo.PsychologicalRate;
        Instance.LevelData.AttentionRate = stageInfo.AttentionRate;
        Instance.LevelData.Ages = int.Parse( stageInfo.SuitablAge);
        Instance.LevelData.CutdownTime = int.Parse(stageInfo.PunishmentGameLength);
        Instance.LevelData.DelayTime = int.Parse( stageInfo.GameLength);
        Instance.LevelData.MaxErrorTime = int.Parse(stageInfo.MaxError);
        Instance.LevelData.Name = stageInfo.Name;

        Instance.LevelData.NormolTime = int.Parse( stageInfo.StandardGameLength);
        Instance.LevelData.Url = stageInfo.ConfigUrl;
    }
    #endregion

    #endregion

   
}

/// <summary>
/// Uses the same lazy pattern as ThemeData. Each static property reads or writes through Instance,
/// so setting Instance to null resets all three values to new objects on the next access.
/// </summary>
public class StageRuntimeData
{
    private static StageRuntimeData instance;
   
    [SerializeField]
    private StageInfo stageActiveInfo=new StageInfo();
    [SerializeField]
    private ThemeInfo themeActiveInfo=new ThemeInfo();
    [SerializeField]
    private SceneRuntimeData sceneRuntimeData=new SceneRuntimeData();
    public static StageInfo StageActiveInfo
    {
        get { return Instance.stageActiveInfo; }
        set { Instance.stageActiveInfo = value; }
    }
    public static ThemeInfo ThemeActiveInfo
    {
        get { return Instance.themeActiveInfo; }
        set { Instance.themeActiveInfo = value; }
    }
    public static StageRuntimeData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StageRuntimeData();
            }
            return instance;
        }
        set { instance = value; }
    }
    public static SceneRuntimeData SceneRuntimeData
    {
        get {return Instance.sceneRuntimeData; }
        set { Instance.sceneRuntimeData = value; }
    }

}


/// <summary>
/// wt is shared by the download and its completion callback, so OnLoadEnd reads whichever request
/// was started last. The static progress event receives fractions up to 1 during a rebuild.
/// </summary>
public class ThemeLoader
{
    private static WwwText wt;
    private static ProgressingEvent onLoadThemeProgress=new ProgressingEvent();
    public static ProgressingEvent OnLoadThemeProgress
    {
        get { return onLoadThemeProgress; }
        set { onLoadThemeProgress = value; }
    }
    public static void LoadThemeObjects(ThemeInfo theme)
    {
        // An empty path stops here with a message and leaves the current theme untouched.
        if (string.IsNullOrEmpty(theme.Path))
        {
            MessageBox.DisplayBox("主题为空，加载失败!");
            return;
        }
        wt=new WwwText();
        wt.SourceUrl = theme.Path;
        // Loading is asynchronous; parsing and rebuilding only start in OnLoadEnd.
        WwwLoad.LoadText(wt,null,OnLoadEnd);
    }

    static void OnLoadEnd(WwwObject arg0)
    {
        // If the download fails, the failure box is shown and the current theme stays.
        if (wt.NoneError)
        {
            // ThemeLoader is static and not a MonoBehaviour, so the rebuild coroutine runs on
            // App.Instance.
            App.Instance.StartCoroutine(LoadThemeObjectsAnysc(wt.TextContent));
        }
        else
        {
            MessageBox.DisplayBox("主题加载失败，已取消！");
        }
    }

    public static void LoadThemeObjects(string theme=null)
    {
        // With no argument the coroutine receives null and only shows the failure message.
        App.Instance.StartCoroutine(LoadThemeObjectsAnysc(theme));

    }

    static System.Collections.IEnumerator LoadThemeObjectsAnysc(string tex)
    {
		// Parsing happens before anything is cleared, so bad JSON or null text leaves the current
		// scene as it was.
		ThemeData theme=null;
        if (tex!=null)
        {
            try
            {
                theme = JsonAnalysis.FromJson<ThemeData>(tex);

            }
            catch (Exception e)
            {
                Debug.Log(e);
                MessageBox.DisplayBox("主题加载失败，已取消！");
                yield break;
            }
        }
        else
        {

            MessageBox.DisplayBox("主题加载失败，已取消！");
            yield break;
        }

        // Past this point the current theme is gone. Objects are recreated from the parsed copy
        // into ThemeData.Instance, not into the parsed object.
        ThemeData.ClearResourcesList();
        
        // TotalCount from the parsed data is the progress denominator, and index runs across all
        // four loops below. With 4 objects, the second one reports 0.5.
        int totalcount = theme.ThemeResources.TotalCount;
        if (totalcount==0)
        {
            // An empty theme reports completion at once; the final call after the loops reports 1
            // again.
            onLoadThemeProgress.Invoke(1f);
        }
        int index = 0;
        if (theme.ThemeResources.NormalObjectList!=null&&theme.ThemeResources.NormalObjectList.Count>0)
        {
            for (int i = 0; i < theme.ThemeResources.NormalObjectList.Count; i++)
            {
                // Each description supplies a type. The factory builds a fresh object, and
                // CopyValue fills it from the description before it is registered.
                EObject eb= CreateEObject.CreateBoxObjectByType(theme.ThemeResources.NormalObjectList[i].Type);
				eb.CopyValue(theme.ThemeResources.NormalObjectList[i], true);
                ThemeData.AddToResourcesList(eb);
                
                eb.EnableCollider(true);
                index++;
                // Yielding before the progress call spreads creation over frames, one object per
                // frame, so the progress bar can redraw between objects.
                yield return null;
                onLoadThemeProgress.Invoke(index/(totalcount*1f));
            }
        }
		
		if (theme.ThemeResources.LightObjectList!=null&&theme.ThemeResources.LightObjectList.Count>0)
		{
			for (int i = 0; i < theme.ThemeResources.LightObjectList.Count; i++)
			{
				// The light, video and picture loops repeat the same steps. Each cast needs the
				// factory to return the matching class for that type, otherwise it throws.
				LightObject eb= (LightObject)CreateEObject.CreateBoxObjectByType(theme.ThemeResources.LightObjectList[i].Type);
				eb.CopyValue(theme.ThemeResources.LightObjectList[i], true);
				ThemeData.AddToResourcesList(eb);
				
				eb.EnableCollider(true);
				index++;
				yield return null;
				onLoadThemeProgress.Invoke(index/(totalcount*1f));
			}
		}
        
        if (theme.ThemeResources.VideoObjectList!=null&&theme.ThemeResources.VideoObjectList.Count>0)
        {
            for (int i = 0; i < theme.ThemeResources.VideoObjectList.Count; i++)
            {
                VideoObject eb= (VideoObject)CreateEObject.CreateBoxObjectByType(theme.ThemeResources.VideoObjectList[i].Type);
                eb.CopyValue(theme.ThemeResources.VideoObjectList[i],true);
                ThemeData.AddToResourcesList(eb);
                
                eb.EnableCollider(true);
                index++;
                yield return null;
                onLoadThemeProgress.Invoke(index/(totalcount*1f));
            }
        }

        if (theme.ThemeResources.PictureObjectList!=null&&theme.ThemeResources.PictureObjectList.Count>0)
        {
            for (int i = 0; i < theme.ThemeResources.PictureObjectList.Count; i++)
            {
               PictureObject eb= (PictureObject)CreateEObject.CreateBoxObjectByType(theme.ThemeResources.PictureObjectList[i].Type);
                eb.CopyValue(theme.ThemeResources.PictureObjectList[i],true);
                ThemeData.AddToResourcesList(eb);
               
                eb.EnableCollider(true);
                index++;
                yield return null;
                onLoadThemeProgress.Invoke(index/(totalcount*1f));
            }
        }
        onLoadThemeProgress.Invoke(1f);
    }
}
