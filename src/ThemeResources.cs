/*
 * Holds every scene object of the current theme in a master list plus per-kind lists, together
 * with the answer data the result panel edits. Adds go through AddToTotalList, which keeps each
 * reference once, updates TotalCount and registers the object's prefab reference before the
 * per-kind list is touched. Removal undoes these steps and destroys the game object. Answer
 * entries in resultList sit at the same index as ThemeData.Instance.LevelData.ResultData.Result,
 * and each entry's detail items sit at the same index as that result's OptionIdList, so the add
 * and remove methods change both sides together. GetID hands out numeric string IDs not yet used
 * in the master list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 主题资源
/// 所有背景资源，所有人物，爆点，文字，指向符等
/// </summary>
[Serializable]
public class ThemeResources
{
	/// <summary>
	/// Master list of all registered objects in insertion order; the per-kind lists below hold
	/// subsets of it.
	/// </summary>
	private List<EObject> totalObjectList=new List<EObject>();
    private List<EObject> normalObjectList=new List<EObject>();
	private List<LightObject> lightObjectList=new List<LightObject>();
    [SerializeField]
    private List<AudioObject> videoObjectList=new List<AudioObject>();
    private List<PictureObject> pictureObjectList=new List<PictureObject>();
    [SerializeField]
    private List<UIElementObject> eduObjectList=new List<UIElementObject>();
    [SerializeField]
    private List<CharacterObject> characterObjectList=new List<CharacterObject>();

    private List<UIElementObject> optionResultList=new List<UIElementObject>();
    /// <summary>
    /// Entry i matches LevelData.ResultData.Result[i]; the methods that take a parent index rely on
    /// this.
    /// </summary>
    private List<ResultSingle> resultList=new List<ResultSingle>();

    #region
    public List<EObject> TotalObjectList
    {
        get { return totalObjectList; }
        set { totalObjectList = value; }
    }

    private bool AddToTotalList(EObject traget)
    {

        // Duplicates are checked by reference, not by ID, so two distinct objects with the same ID
        // are both accepted. A false return tells callers not to add to their per-kind list. On
        // success, TotalCount equals the new count, for example 3 after the third add.
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i]==traget)
            {
                return false;
            }
        }
        TotalObjectList.Add(traget);
        TotalCount = TotalObjectList.Count;
        ThemeData.Instance.ReferencePrefab.AddReference(traget.RefPrefabID);
        if (ObjectShowPanel.Instance)
        {
            ObjectShowPanel.Instance.ShowNewObjPanelInfo(TotalObjectList);

        }
        return true;

    }

    #endregion
    #region
    #region 选项结果
    public void AddOptionResultToResourcesList(UIElementObject obj)
    {
        // Unlike the per-kind adds, this checks by ID through CheckIsList, so a second object with
        // an ID already listed is ignored.
        if (CheckIsList(OptionResultList, obj))
        {
            return;
        }
        OptionResultList.Add(obj);
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowOptionResult();
        }
    }

    public void DelResultToResourcesList(UIElementObject obj)
    {
        // Only the first result entry with this ID is handled. Its LevelData answer is found
        // separately by CheckIsAnswer, so the two removals need not be at the same index.
        for (int i = 0; i < resultList.Count; i++)
        {
            if (resultList[i].UiEobject.ID==obj.ID)
            {

                int index=ThemeData.Instance.LevelData.ResultData.CheckIsAnswer(obj.ID);
                if (index>=0)
                {
                    ThemeData.Instance.LevelData.ResultData.Result.RemoveAt(index);
                }
                resultList.Remove(resultList[i]);
                if (ResultPanel.Instance)
                {
                    ResultPanel.Instance.ShowResultObjPanel();
                }
                return;

            }
        }
    }

    public void DelResultListOptionListToResourcesList(UIElementObject obj)
    {
        // j runs backwards so removing an item does not shift the ones still to visit. The same j
        // is removed from the matching OptionIdList, which keeps the two lists aligned.
        for (int i = 0; i < resultList.Count; i++)
        {
            for (int j = resultList[i].ReusltDetailInfoList.Count - 1; j >= 0; j--)
            {
                if (resultList[i].ReusltDetailInfoList[j].OptionId == obj.ID)
                {
                    resultList[i].ReusltDetailInfoList.Remove(resultList[i].ReusltDetailInfoList[j]);
                    ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.RemoveAt(j);
                }
            }
        }
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowResultObjPanel();
        }
    }

    public void DelOptionResultToResourcesList(UIElementObject obj)
    {
        // Presence is tested with List equality, not the ID comparison used when adding.
        if (!OptionResultList.Contains(obj))
        {
            return;
        }
            

        OptionResultList.Remove(obj);
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowOptionResult();
        }
    }

    public void AddResultToResourcesList(ReusltDetailItemInfo item)
    {
        // The target answer is the one selected in ResultPanel; a selection past the end is
        // ignored.
        if (ResultPanel.Instance.ISelectResult>=resultList.Count)
        {
            return;
        }
        // Each answer holds at most 50 items; a 51st is refused with a timed message.
        if (resultList[ResultPanel.Instance.ISelectResult].ReusltDetailInfoList.Count>=50)
        {
            MessageBox.DisplayBoxDelay("当前答案最多50个",2f,null);
            return;
        }
		// ParentIndex records the owning answer, so the item can later be removed from the right
		// pair of lists.
		item.ParentIndex = ResultPanel.Instance.ISelectResult;
        resultList[ResultPanel.Instance.ISelectResult].ReusltDetailInfoList.Add(item);
		ThemeData.Instance.LevelData.ResultData.Result[ResultPanel.Instance.ISelectResult].OptionIdList.Add(item.OptionId);
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowResultObjPanel();
        }
    }


    /// <summary>
    /// Ids are compared as strings. Sort is the count before adding, so the third path gets 2. Only
    /// the point positions are copied. A path already in the answers takes its points, fCal and
    /// one-stroke flag again, keeping its sort.
    /// </summary>
    public void AddDrawLineResultToResourcesList(LineSegmentPath item)
    {
        AnswerDrawLineResultData ad = ThemeData.Instance.LevelData.ResultDrawLineData;


        int index = ad.CheckIsAnswer(item.Id + "");
        ResultDrawLineData rd = index >= 0 ? ad.Result[index] : new ResultDrawLineData();

        rd.Id =item.Id+"";
        if (index < 0)
        {
            rd.Sort = ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count;
        }
        rd.PointPos=new List<EVector3>();
        rd.FCal = item.FCal;
        rd.BYiBiHua = item.BYiBiHua;
        for (int i = 0; i < item.pointList.Count; i++)
        {
           
            rd.PointPos.Add(item.pointList[i].Position);
           

        }
        // An existing entry was edited in place through the reference taken from ad.Result, so
        // only a new entry needs appending.
        if (index < 0)
        {
            ThemeData.Instance.LevelData.ResultDrawLineData.Result.Add(rd);
        }
       
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowResultObjPanel();
        }

    }

    public void DelDrawLineResultToResourcesList(LineSegmentPath item)
    {
        
        // Remaining entries keep their Sort values; nothing is renumbered after a removal.
        int index = ThemeData.Instance.LevelData.ResultDrawLineData.CheckIsAnswer(item.Id + "");
        if (index >= 0)
            ThemeData.Instance.LevelData.ResultDrawLineData.Result.RemoveAt(index);
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowResultObjPanel();
        }


    }

    public int FindIndexFromResultList(string id)
    {
        int index = -1;
        // There is no break, so with repeated IDs the last matching index wins; -1 means not
        // found.
        for (int i = 0; i < resultList.Count; i++)
        {
            if (resultList[i].UiEobject.ID==id)
            {
                index = i;
                        
            }
        }
        return index;
    }

    public void RemoveResultToResourcesList(int parentindex,int index)
    {
        try
        {
            // The index is clamped into range, so with 3 items an index of 7 removes item 2. An
            // empty list still yields index 0 and makes RemoveAt throw, which the empty catch
            // swallows, as it does for a bad parentindex. If the first RemoveAt succeeds and the
            // second throws, the first removal stays.
            if (index >= resultList[parentindex].ReusltDetailInfoList.Count)
            {
                index = resultList[parentindex].ReusltDetailInfoList.Count-1;
            }

            if (index < 0)
            {
                index = 0;
            }
			resultList[parentindex].ReusltDetailInfoList.RemoveAt(index);
			ThemeData.Instance.LevelData.ResultData.Result[parentindex].OptionIdList.RemoveAt(index);
			if (ResultPanel.Instance)
			{
				ResultPanel.Instance.ShowResultObjPanel();
			} 
		}
		catch (Exception)
		{
		}
    }

	public void RemoveResultToResourcesList(int parentindex)
	{
		try
		{ 
			
			// Empties the answer's items and option IDs but keeps the answer itself. An
			// out-of-range parentindex is swallowed silently.
			ThemeData.Instance.ThemeResources.ResultList[parentindex].ReusltDetailInfoList.Clear();
			ThemeData.Instance.LevelData.ResultData.Result[parentindex].OptionIdList.Clear();
			if (ResultPanel.Instance)
			{
				ResultPanel.Instance.ShowResultObjPanel();
			} 
		}
		catch (Exception)
		{
		}
	}

    public void AddResultToResourcesList(UIElementObject obj)
    {
        // Answers are keyed by the object's ID; a repeat is ignored.
        for (int i = 0; i <resultList.Count;i ++)
        {
            if (resultList[i].UiEobject.ID==obj.ID)
            {
                return;
            }
        }

        ResultSingle rs=new ResultSingle();
        rs.UiEobject = obj;
        resultList.Add(rs);



        ResultData title=new ResultData();
        title.Id = obj.ID;
        // Sort is the answer count before this one is added, so the first answer gets 0.
        title.Sort = ThemeData.Instance.LevelData.ResultData.Result.Count;
        title.AnswerType =0;/*0字浮类，1拖上，2默认，3拖线，4专用*/
        title.SelfIsAnswer = 1;
        title.BDisplayUI = true;

        // resultList was appended above regardless; a LevelData answer is added only if none with
        // this ID exists yet.
        if (ThemeData.Instance.LevelData.ResultData.CheckIsAnswer(obj.ID)<0)
        {
            ThemeData.Instance.LevelData.ResultData.Result.Add(title);
        }
        
        if (ResultPanel.Instance)
        {
            ResultPanel.Instance.ShowResultObjPanel();
        }

    }
    #endregion

    #region
    public void AddEduToResourcesList(EObject obj)
    {
        // The order of EduObjectList is the layer order that ChangeLayerEduToResourcesList writes
        // into ISlibingIndex.
        if (EduObjectList.Contains(obj as UIElementObject))
        {
            return;
        }
        if (AddToTotalList(obj))
        {
            EduObjectList.Add(obj as UIElementObject);
        }



    }

    /// <summary>
    /// 改变层级
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="changeLayer">层级变化是1还是-1</param>
    /// <param name="isSetBack">是否把对象设为最次级</param>
    public void ChangeLayerEduToResourcesList(EObject obj, int changeLayer = 0, bool isSetBack = false)
    {
        // theIndex starts as the offset and gains the object's current position. For [A,B,C,D],
        // moving C with changeLayer 1 gives 3. After removal the list is [A,B,D], so 3 is clamped
        // to Count and C goes last. With -1 the result is [A,C,B,D]. An object not in the list
        // keeps theIndex equal to the offset and is inserted there.
        int theIndex = changeLayer;
        for (int i = 0; i < EduObjectList.Count; i++)
        {
            if (EduObjectList[i]==(obj as UIElementObject))
            {
                theIndex += i;
                break;
            }
        }
        EduObjectList.Remove(obj as UIElementObject);

        if (isSetBack)
        {
            EduObjectList.Insert(0,obj as UIElementObject);

        }
        else
        {
            if (theIndex<0)
            {
                theIndex = 0;
            }

            if (theIndex>EduObjectList.Count-1)
            {
                theIndex = EduObjectList.Count;
            }
            EduObjectList.Insert(theIndex,obj as UIElementObject);
            
        }

        // Each object's ISlibingIndex is rewritten to its new list position, where 0 is the slot
        // isSetBack uses.
        for (int i = 0; i < EduObjectList.Count; i++)
        {
            EduObjectList[i].ISlibingIndex = i;
        }
    }

    public void AddCharacterToResourcesList(EObject obj)
    {
        // Uses the same two checks as the edu list: per-kind membership first, then the reference
        // check in AddToTotalList.
        if (CharacterObjectList.Contains(obj as CharacterObject))
        {
            return;
        }
        if (AddToTotalList(obj))
        {
            CharacterObjectList.Add(obj as CharacterObject);
        }

        
    }
    #endregion
    public void AddNormalObjectToList(EObject target)
    {
		// These four adds rely only on AddToTotalList to reject duplicates.
		if (AddToTotalList(target))
		{
			NormalObjectList.Add(target);
		}
    }
	public void AddLightObjectToList(LightObject target)
	{
		if (AddToTotalList(target))
		{
			LightObjectList.Add(target);
		}
	}
    public void AddVideoObjectToList(AudioObject target)
    {
		if (AddToTotalList(target))
		{
			VideoObjectList.Add(target);
		}
    }

    public void AddPictureObjectToList(PictureObject target)
    {
		if (AddToTotalList(target))
		{
			PictureObjectList.Add(target);
		}
    }


    /// <summary>
    /// 通过编号查询元素
    /// </summary>
    /// <param name="strID"></param>
    public T FindFromList<T>(string strID) where T : EObject
    {
        // The last object with this ID wins. If that object is not a T, the result is null even
        // when an earlier match was a T.
        T target = null;
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i].ID==strID)
            {
                target = TotalObjectList[i] as T;
            }
        }

        return target;
    }

    public bool CheckIsList<T>(List<T> listObj,T  t) where T:EObject
    {
        // Matches by ID, not by reference.
        for (int i = 0; i < listObj.Count; i++)
        {
            T to = listObj[i];
            if (to.ID==t.ID)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 通过类型查询元素
    /// </summary>
    public List<T> FindFromList<T>() where T : EObject
    {
        List<T> target = new List<T>();
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i] is T)
            {
                target.Add((T)TotalObjectList[i]);
            }
        }

        return target;
    }

    public EObject FindEObjectFromList(string strID)
    {
        // The last match wins; the result is null when no object has the ID.
        EObject target = null;
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i].ID == strID)
            {
                target = TotalObjectList[i];
            }
        }

        return target;
    }

    public List<EObject> GetEobjectList(EObjectType et)
    {
        List<EObject> ls=new List<EObject>();
        for (int i = 0; i < totalObjectList.Count; i++)
        {
            if (totalObjectList[i].Type==et)
            {
                ls.Add(totalObjectList[i]);

            }
        }
        return ls;
    }

    public List<EObject> GetEobjectListByKeyword(string et)
    {
        // string.Contains is case-sensitive, so a keyword of "box" misses a name "Box".
        List<EObject> ls = new List<EObject>();
        for (int i = 0; i < totalObjectList.Count; i++)
        {
            if (totalObjectList[i].Name.Contains(et))
            {
                ls.Add(totalObjectList[i]);

            }
        }
        return ls;
    }

    public List<EObject> GetEobjectList(List<string> listid)
    {
        List<EObject> ls=new List<EObject>();
        // Results follow the order of listid. Unknown IDs are skipped, and repeated IDs give
        // repeated entries.
        for (int i = 0; i < listid.Count; i++)
        {
            EObject e = FindEObjectFromList(listid[i]);
            if (e != null)
            {
                ls.Add(e);
            }
            
        }
        return ls;
    }

    public List<EObject> GetEobjectList(string parentid)
    {
        List<EObject> ls = new List<EObject>();
        for (int i = 0; i < totalObjectList.Count; i++)
        {
            if (totalObjectList[i].ParentID==parentid)
            {
                ls.Add(totalObjectList[i]);

            }
        }
        return ls;
    }
    public void RemoveEObjectFromList(EObject eo)
    {

        // Picture and character removal are separate tests. The else-if chain then picks one more
        // list and falls back to the normal list, where removing an absent object does nothing.
        if (eo is PictureObject)
        {
            PictureObjectList.Remove(eo as PictureObject);
        }
        if (eo is CharacterObject)
        {
            CharacterObjectList.Remove(eo as CharacterObject);
        }

        if (eo is UIElementObject)
        {
            eduObjectList.Remove(eo as UIElementObject);

        }
        else if (eo is AudioObject)
        {
            VideoObjectList.Remove(eo as AudioObject);
        }
		else if (eo is LightObject)
		{
			LightObjectList.Remove(eo as LightObject);
		}
        else
        {
            NormalObjectList.Remove(eo);
        }

       
        // AddToTotalList keeps each reference once, so at most one entry matches and
        // RemoveReference runs once.
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i]==eo)
            {
                TotalObjectList.RemoveAt(i);
                TotalCount = TotalObjectList.Count;
                ThemeData.Instance.ReferencePrefab.RemoveReference(eo.RefPrefabID);

            }
        }

        // Runs backwards so RemoveAt does not skip entries. An answer for this object is removed
        // entirely; otherwise only the items that point to it as an option are dropped.
        for (int i = resultList.Count-1; i >= 0; i--)
        {
            if (resultList[i].UiEobject.ID==eo.ID)
            {
                resultList.RemoveAt(i);

            }
            else
            {
                for (int j = resultList[i].ReusltDetailInfoList.Count-1; j >= 0; j--)
                {
                    if (resultList[i].ReusltDetailInfoList[j].OptionId==eo.ID)
                    {
                        resultList[i].ReusltDetailInfoList.RemoveAt(j);
                    }
                }
            }
        }
        
        // Unity's Destroy takes effect at the end of the frame, after the lists have already been
        // updated.
        UnityEngine.Object.Destroy(eo.ETransform.gameObject);



    }

    public void RemoveAllEObject()
    {
        // DestroyImmediate removes each live game object at once. Entries whose transform is
        // already destroyed are skipped, but the list is cleared anyway.
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i].ETransform)
            {
                UnityEngine.Object.DestroyImmediate(TotalObjectList[i].ETransform.gameObject);
				TotalObjectList[i] = null;
            }
        }

		NormalObjectList.Clear();
		PictureObjectList.Clear();
		VideoObjectList.Clear();
		LightObjectList.Clear();
		eduObjectList.Clear();
		characterObjectList.Clear();
		resultList.Clear();
		OptionResultList.Clear();
		
		// Called with no argument here, unlike the per-object RemoveReference(eo.RefPrefabID) used
		// for single removals.
		ThemeData.Instance.ReferencePrefab.RemoveReference();

		TotalObjectList.Clear();
        TotalCount = TotalObjectList.Count;
        // Resetting id makes GetID count from 1 again for the next theme.
        id = 0;
        // Once the lists no longer hold the destroyed objects, unused assets are unloaded and a
        // garbage collection is forced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

    }


    #region

		public List<LightObject> LightObjectList
	{
		get { return lightObjectList; }
		set { lightObjectList = value; }
	}


    public List<AudioObject> VideoObjectList
    {
        get { return videoObjectList; }
        set { videoObjectList = value; }
    }

    public List<PictureObject> PictureObjectList
    {
        get { return pictureObjectList; }
        set { pictureObjectList = value; }
    }


    /// <summary>
    /// Kept equal to TotalObjectList.Count by every add and remove; ThemeLoader reads it as the
    /// progress denominator.
    /// </summary>
    [SerializeField]
    private int totalCount;
    public int TotalCount
    {
        get { return totalCount; }
        set { totalCount = value; }
    }

    public List<EObject> NormalObjectList
    {
        get { return normalObjectList; }
        set { normalObjectList = value; }
    }

    public List<UIElementObject> OptionResultList
    {
        get { return optionResultList; }
        set { optionResultList = value; }
    }

    public List<ResultSingle> ResultList
    {
        get { return resultList; }
        set { resultList = value; }
    }

    public List<UIElementObject> EduObjectList
    {
        get { return eduObjectList; }
        set { eduObjectList = value; }
    }

    public List<CharacterObject> CharacterObjectList
    {
        get { return characterObjectList; }
        set { characterObjectList = value; }
    }

    /// <summary>
    /// Last number handed out by GetID.
    /// </summary>
    [SerializeField]
    private int id;
    public string GetID()
    {
        // Increments and retries until no object uses the number. With id 2 and objects "3" and
        // "4", it tries 3 and 4, returns "5" and leaves id at 5; each retry is a recursive call.
        id++;
        for (int i = 0; i < TotalObjectList.Count; i++)
        {
            if (TotalObjectList[i].ID==id.ToString())
            {

                return GetID();
            }
        }
        return id.ToString();
    }
    #endregion

    #endregion
}
