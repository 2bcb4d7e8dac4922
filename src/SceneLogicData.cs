/*
 * Shared editor state and small data containers. SceneLogicData is a lazily created plain-object
 * singleton holding scene flags, the current level id, three play-state objects and the full data
 * dictionary, with lookups that filter the dictionary by type and parent id. SceneRuntimeData
 * keeps the list of tool elements used in the scene and passes it to ObjectShowPanel when one is
 * added. ReferencePrefab counts references per prefab name. ThemeConfig holds lighting and quality
 * settings with their defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 控制当前场景的数据
/// </summary>
public class SceneLogicData 
{ 
    private static SceneLogicData instance;

    /// <summary>
    /// The getter creates the instance on first use, so it never returns null. Assigning null makes
    /// the next read build a new instance with every field back at its default.
    /// </summary>
    public static SceneLogicData Instance {
        get {
            if (instance == null)
            {
                instance = new SceneLogicData();
            }
            return instance;
        }
        set {
            instance = value;
        }
    }

    /// <summary>
    /// These flags start false. Among the booleans, only canScaleDistance starts true.
    /// </summary>
    [SerializeField] private bool editorResult;
    [SerializeField] private bool displayUIBox;
    [SerializeField] private bool displaySelectUIteffect;
    [SerializeField] private bool displauUIVirtualLine;
    [SerializeField] private bool bIsPreview;
    bool bAppointStage;
    [SerializeField]
    private string editorLevelID = string.Empty;
    [SerializeField]
    private FrameEditorData sceneFrameEditorData = new FrameEditorData();
    [SerializeField]
    private AnimMoveData sceneAnimMoveData = new AnimMoveData();

    [SerializeField]
    private CharacterEditorData sceneCharacterEditorData = new CharacterEditorData();
    [SerializeField]
    private List< DataDict> dataDictAllList = new List<DataDict>();
    /// <summary>
    /// SelectUI switches this on pointer enter and exit, and the clear-scene path in
    /// OperationRecord sets it back to true.
    /// </summary>
    bool canScaleDistance = true;
    [SerializeField]
    private string sStageContent = string.Empty;

    public bool CanScaleDistance {
        get {
            return canScaleDistance;
        }
        set {
            canScaleDistance = value;
        }
    }

    public bool BIsPreview {
        get {
            return bIsPreview;
        }
        set {
            bIsPreview = value;
        }
    }

    public string SStageContent {
        get {
            return sStageContent;
        }
        set {
            sStageContent = value;
        }
    }

    public bool BAppointStage {
        get {
            return bAppointStage;
        }
        set {
            bAppointStage = value;
        }
    }

    /// <summary>
    /// 当前关卡id
    /// </summary>
    public string EditorLevelID {
        get {
            return editorLevelID;
        }
        set {
            editorLevelID = value;
        }
    }
    /// <summary>
    /// 备用
    /// </summary>
    public FrameEditorData SceneFrameEditorData {
        get {
            return sceneFrameEditorData;
        }
        set {
            sceneFrameEditorData = value;
        }
    }
    /// <summary>
    /// 动画数据
    /// </summary>
    public AnimMoveData SceneAnimMoveData {
        get {
            return sceneAnimMoveData;
        }
        set {
            sceneAnimMoveData = value;
        }
    }
    public List<DataDict> DataDictAllList {
        get {
            return dataDictAllList;
        }
        set {
            dataDictAllList = value;
        }
    }

    public CharacterEditorData SceneCharacterEditorData {
        get {
            return sceneCharacterEditorData;
        }
        set {
            sceneCharacterEditorData = value;
        }
    }

    /// <summary>
    /// 备用属性，如果设置为ture；就是回执路线
    /// </summary>
    public bool EditorResult {
        get {
            return editorResult;
        }
        set {
            editorResult = value;
        }
    }
    /// <summary>
    /// 显示UI的框
    /// </summary>
    public bool DisplayUIBox {
        get {
            return displayUIBox;
        }
        set {
            displayUIBox = value;
        }
    }
    /// <summary>
    /// 是否显示辅助线
    /// </summary>
    public bool DisplauUIVirtualLine {
        get {
            return displauUIVirtualLine;
        }
        set {
            displauUIVirtualLine = value;
        }
    }
    /// <summary>
    /// 显示选中物体的特效
    /// </summary>
    public bool DisplaySelectUIteffect {
        get {
            return displaySelectUIteffect;
        }
        set {
            displaySelectUIteffect = value;
        }
    }
    /// <summary>
    /// 根据无根据type获取数据字典
    /// </summary>
    public List<DataDict> GetDataDictListByType(string type, string parentid ="")
    {
        // Results are fresh DataDict copies, so callers can change them without touching
        // DataDictAllList.
        List<DataDict> list = new List<DataDict>();
        for (int i=0;i< DataDictAllList.Count; i++)
        {
           
            // Type and parent id must both match exactly. With the default parent id, only entries
            // whose ParentId is the empty string are returned. For example, an entry with ParentId
            // "12" is skipped unless "12" is passed.
            if (DataDictAllList[i].Type == type && DataDictAllList[i].ParentId == parentid)
            {
                DataDict dataDict = new DataDict();
                dataDict.Code = DataDictAllList[i].Code;
                dataDict.CodeDesc = DataDictAllList[i].CodeDesc;
                dataDict.Id = DataDictAllList[i].Id;
                dataDict.ParentId = DataDictAllList[i].ParentId;
                dataDict.Type = DataDictAllList[i].Type;
                dataDict.TypeDesc = DataDictAllList[i].TypeDesc;
                list.Add(dataDict);

            }
        }
        return list;
    }
    /// <summary>
    /// 根据type、code获取字典
    /// </summary>
    public string GetDataDictCodeDes(string type, string code)
    {
        // This uses the default parent id, so only top-level entries are searched. The first
        // matching code wins, and an unmatched code gives the empty string.
        List<DataDict> list = GetDataDictListByType(type);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Code == code)
            {
                return list[i].CodeDesc;
            }
        }
        return string.Empty;
    }
}
/// <summary>
/// 动画数据
/// </summary>
[Serializable]
public  class AnimMoveData
{
    /// <summary>
    /// The field is private and has no SerializeField, so Unity serialization skips it and each new
    /// instance starts false. The same holds for the other two play-state classes.
    /// </summary>
    private bool isEditorPlaying;
    public bool IsEditorPlaying {
        get {
            return isEditorPlaying;
        }
        set {
            isEditorPlaying = value;
        }
    }

}

/// <summary>
/// 备用
/// </summary>
[Serializable]
public class FrameEditorData
{

    private bool isEditorPlaying;
    public bool IsEditorPlaying {
        get {
            return isEditorPlaying;
        }
        set {
            isEditorPlaying = value;
        }
    }

}

[Serializable]

public class CharacterEditorData
{
    private bool isEditorPlaying;
    public bool IsEditorPlaying {
        get {
            return isEditorPlaying;
        }
        set {
            isEditorPlaying = value;
        }
    }

}




/// <summary>
/// 场景物体数据
/// </summary>
public class SceneRuntimeData 
{   
    /// <summary>
    /// 使用的物体的道具
    /// </summary>
    [SerializeField]
    private List<ToolElementInfo> usedToolsList = new List<ToolElementInfo>();                      
    public List<ToolElementInfo> UsedToolsList { get => usedToolsList; set => usedToolsList = value; }
    /// <summary>
    /// 添加场景物体
    /// </summary>
    /// <param name="eo"></param>
    public void AddToolToList(ToolElementInfo eo) {      
        // The duplicate check uses ==. A repeated add returns before the panel is updated.
        for (int i=0;i< UsedToolsList.Count;i++)
        {
            if (UsedToolsList[i]== eo)
            {
                return;
            }
        }
        UsedToolsList.Add(eo);
        // The panel receives the whole list, not just the new entry.
        ObjectShowPanel.Instance.ShowOldObjPanelInfo(UsedToolsList);
    }

    public List<ToolElementInfo> GetToolList(string str)
    {
        List<ToolElementInfo> toolList = new List<ToolElementInfo>();
        for (int i = 0; i < UsedToolsList.Count; i++)
        {
            // This is a case-sensitive substring match on Name, so an empty search string matches
            // every entry.
            if (UsedToolsList[i].Name.Contains(str))
            {
                toolList.Add(UsedToolsList[i]);
                
            }
        }
        return toolList;
    }
    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="eo"></param>
    public void RemoveToolList(ToolElementInfo eo) {
        // Unlike AddToolToList, this does not update ObjectShowPanel.
        for (int i = 0; i < UsedToolsList.Count; i++)
        {
            if (UsedToolsList[i] == eo)
                UsedToolsList.RemoveAt(i);
        }

    }

    /// <summary>
    /// 移除所有的物体
    /// </summary>
    public void RemoveAllTools() {
        UsedToolsList.Clear();
    }


}
/// <summary>
/// 引用
/// </summary>
[Serializable]
public class ReferencePrefab
{
    [SerializeField]
    private List<ReferencePrefabInfo> referencePrefabList = new List<ReferencePrefabInfo>();

    public List<ReferencePrefabInfo> ReferencePrefabList {
        get {
            return referencePrefabList;
        }
        set {
            referencePrefabList = value;
        }
    }
    /// <summary>
    /// Example: adding "Tree" twice leaves one entry with RefNum 2. RemoveReference("Tree") then
    /// brings it to 1, and a second call removes the entry.
    /// </summary>
    public void AddReference(string modelname) {

        for (int i = 0; i < ReferencePrefabList.Count; i++)
        {
            if (ReferencePrefabList[i].PrefabName == modelname)
            {
                ReferencePrefabList[i].RefNum++;
                return;
            }
           
        }
        ReferencePrefabInfo info = new ReferencePrefabInfo();
        info.PrefabName = modelname;
        info.RefNum = 1;
        ReferencePrefabList.Add(info);
    }
    public void RemoveReference(string modelname) {

        // Only the first entry with the name is changed, and an unknown name changes nothing. The
        // entry is dropped when its count reaches exactly 0.
        for (int i = 0; i < ReferencePrefabList.Count; i++)
        {
            if (ReferencePrefabList[i].PrefabName == modelname)
            {
                ReferencePrefabList[i].RefNum--;
                if (ReferencePrefabList[i].RefNum == 0) {
                    ReferencePrefabList.RemoveAt(i);
                }
                return;
            }
           
        }
        
    }
    /// <summary>
    /// This drops every entry, whatever its count.
    /// </summary>
    public void RemoveReference() {
        ReferencePrefabList.Clear();
    }

}
[Serializable]
public class ReferencePrefabInfo
{
    [SerializeField]
    private string prefabName = string.Empty;
    [SerializeField]
    private int refNum;
    public string PrefabName {
        get {
            return prefabName;
        }
        set {
            prefabName = value;
        }
    }
    public int RefNum {
        get {
            return refNum;
        }
        set {
            refNum = value;
        }
    }

}
[Serializable]
public class ThemeConfig
{
    [SerializeField]
    private int shadow;
    [SerializeField]
    private float sunAngle = 60;
    [SerializeField]
    private float dayTime = 90;
    [SerializeField]
    private int quality = 5;
    public float SunAngle {
        get {
            return sunAngle;
        }
        set {
            sunAngle = value;
        }
    }
    public float DayTime {
        get {
            return dayTime;
        }
        set {
            dayTime = value;
        }
    }
    public int Quality {
        get {
            return quality;
        }
        set {
            quality = value;
        }
    }
    public int Shadow {
        get {
            return shadow;
        }
        set {
            shadow = value;
        }
    }
}
