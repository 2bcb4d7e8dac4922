/*
 * Editor menu page that wires toolbar toggles and metadata dropdowns to the shared ThemeData.
 * Start attaches every listener and finds unassigned toggles and panels by child name. Dropdown
 * contents come from SceneLogicData's data dictionary only after the LoadDataDictFinish message
 * arrives. Each Init method rebuilds a dropdown, selects the entry whose Code equals the stored
 * code, and writes that code back. Change handlers then copy the picked entry's Code into
 * EduMenuData. The three category dropdowns form a hierarchy: each level lists the dictionary
 * children, by Id, of the entry selected one level up.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class WorkMenu : Page
{
    [SerializeField]
    private MyToggle space;
    [SerializeField]
    private MyToggle cameraMode;
    [SerializeField]
    private MyToggle toggle_Setting;
    [SerializeField]
    private MyToggle toggle_Max;
    [SerializeField]
    private MyToggle toggle_Restore;
    [SerializeField]
    private MyToggle toggle_Produce;
    [SerializeField]
    private MyToggle toggle_Percentage;
    [SerializeField]
    private MyToggle toggle_Percentage1;
    [SerializeField]
    private MyToggle toggle_MoreAge;
    [SerializeField]
    private MyToggle toggle_Preview;

    [SerializeField]
    private Dropdown category;
    [SerializeField]
    private Dropdown categoryOne;
    [SerializeField]
    private Dropdown categoryTwo;
    [SerializeField]
    private Dropdown channel;
    [SerializeField]
    private Dropdown star;
    [SerializeField]
    private Dropdown open;
    [SerializeField]
    private Dropdown SchoolAges;
    [SerializeField]
    private Dropdown DropdownCanTest;
    [SerializeField]
    private Dropdown DropdownScore;
    [SerializeField]
    private Dropdown sort;
    [SerializeField]
    private Dropdown DropdownAges;
    [SerializeField]
    private Dropdown dropdownEffect;
    [SerializeField]
    private MyToggle toggle_SaveTheme;

    [SerializeField]
    private RectTransform panel_Setting;
    [SerializeField]
    private Page panel_Produce;
    [SerializeField]
    private Page panel_SaveTheme;
    [SerializeField]
    private Page panel_Percentage;
    [SerializeField]
    private Page panel_MoreAge;

    [SerializeField]
    private CategoryDataAll categoryDataList = new CategoryDataAll();

    /// <summary>
    /// Each DataDict list pairs with the string list of the same subject, filled in the same loop.
    /// This lets a dropdown index address the matching DataDict directly.
    /// </summary>
    private List<DataDict> categroyZeroList = new List<DataDict>();
    private List<DataDict> categroyOneList = new List<DataDict>();
    private List<DataDict> categroyTwoList = new List<DataDict>();
    private List<string> categroyZeroStringList = new List<string>();
    private List<string> categroyOneStringList = new List<string>();
    private List<string> categroyTwoStringList = new List<string>();

    private List<DataDict> channelDataDictList = new List<DataDict>();
    private List<string> channelstringList = new List<string>();

    private List<DataDict> starDataDictList = new List<DataDict>();
    private List<string> starstringList = new List<string>();

    private List<DataDict> schoolAgeDataList = new List<DataDict>();
    private List<string> schoolAgesstringList = new List<string>();



    private List<DataDict> stateDataDictList = new List<DataDict>();
    private List<string> statestringList = new List<string>();

    private List<DataDict> canTestDataDictList = new List<DataDict>();
    private List<string> canTeststringList = new List<string>();

    [SerializeField]
    private Text textVersion;

    /// <summary>
    /// Tracks which camera type the next camera-mode click switches to: true means the top view.
    /// </summary>
    [SerializeField]
    private bool threeD = true;

    /// <summary>
    /// Listeners go on before any dropdown is filled. Later value assignments in the Init methods
    /// therefore reach the change handlers whenever the new value differs from the current one. The
    /// category, channel and other dropdown fields are used without a null check and must be
    /// assigned in the inspector.
    /// </summary>
    public override void Start()
    {
        base.Start();

        // Another part of the program selects a channel by index through this message.
        // LoadDataDictFinish fills all dropdowns once the dictionary is available.
        Messenger.AddListener<int>(Events.EditorEvent.SelectStageType, OnSelectedChannel);
        Messenger.AddListener(Events.EditorEvent.LoadDataDictFinish, LoadDataDictFinish);


        if (!toggle_Max)
        {
            toggle_Max = transform.GetChildComponent<MyToggle>("Button_Max");
        }
        toggle_Max.onValueChanged.AddListener(OnMaxClick);

        if (!toggle_Restore)
        {
            toggle_Restore = transform.GetChildComponent<MyToggle>("Button_Restore");
        }
        toggle_Restore.onValueChanged.AddListener(OnRestoreClick);
        // Only the maximize button is visible at first; OnMaxClick and OnRestoreClick swap the
        // two.
        toggle_Restore.transform.SetGameObjectActive(false);

        if (space)
        {
            space.onValueChanged.AddListener(OnSwitchSpaceClick);
        }
        if (cameraMode)
        {
            cameraMode.onValueChanged.AddListener(OnCameraModeClick);
        }

        if (toggle_Setting)
        {
            toggle_Setting.onValueChanged.AddListener(OnSettingClick);
        }

        if (toggle_Produce)
        {
            toggle_Produce.onValueChanged.AddListener(OnProduceClick);
        }

        if (toggle_Percentage)
        {
            toggle_Percentage.onValueChanged.AddListener(OnPercentageClick);
        }
        // Both percentage toggles open the same panel.
        if (toggle_Percentage1)
        {
            toggle_Percentage1.onValueChanged.AddListener(OnPercentageClick);
        }

        if (toggle_MoreAge)
        {
            toggle_MoreAge.onValueChanged.AddListener(OnMoreAgeClick);
        }

        if (toggle_Preview)
        {
            toggle_Preview.onValueChanged.AddListener(OnPreviewClick);
        }
        

        if (toggle_SaveTheme)
        {
            toggle_SaveTheme.onValueChanged.AddListener(OnSaveThemeClick);
        }
        if (!panel_Produce)
        {
            panel_Produce = transform.GetChildComponent<Page>("SaveOrder");
        }

        if (!panel_Percentage)
        {
            panel_Percentage = transform.GetChildComponent<Page>("Percentage");
        }

        if (!panel_MoreAge)
        {
            panel_MoreAge = transform.GetChildComponent<Page>("MoreAge");
        }

        if (!panel_SaveTheme)
        {
            panel_SaveTheme = transform.GetChildComponent<Page>("SaveTheme");
        }

       

        category.onValueChanged.AddListener(CategoryChanged);
        categoryOne.onValueChanged.AddListener(CategoryOneChanged);
        categoryTwo.onValueChanged.AddListener(CategoryTwoChanged);

        channel.onValueChanged.AddListener(ChannelChanged);
        star.onValueChanged.AddListener(StarChanged);
        open.onValueChanged.AddListener(OpenChanged);
        DropdownCanTest.onValueChanged.AddListener(CanTestChanged);
        DropdownScore.onValueChanged.AddListener(ScoreChanged);
        sort.onValueChanged.AddListener(SortChanged);
        DropdownAges.onValueChanged.AddListener(DropdownAgesChanged);
        SchoolAges.onValueChanged.AddListener(SchoolAgesChanged);
        if (dropdownEffect)
        {
            dropdownEffect.onValueChanged.AddListener(DropdownEffectValueChanged);
        }

        // The editor opens in the TwoForward camera. The camera-mode toggle only switches between
        // TwoTop and ThreePerspective.
        CameraWork.ChangeCameraType(MaxCameraType.TwoForward);


    }

    /// <summary>
    /// Does nothing if the data dictionary is still empty. Otherwise it rebuilds every
    /// dictionary-backed dropdown from the stored codes, then sets the index-mapped dropdowns. Any
    /// exception is shown in a message box instead of propagating.
    /// </summary>
    public void LoadDataDictFinish()
    {
        try
        {
            if (SceneLogicData.Instance.DataDictAllList.Count == 0)
            {
                return;
            }


            // The stored codes are passed as values. If a value assignment inside InitCategory
            // fires CategoryChanged and overwrites EduMenuData.CategoryOne or CategoryTwo, the
            // original codes are still used for matching.
            InitCategory(ThemeData.Instance.EduMenuData.Category, ThemeData.Instance.EduMenuData.CategoryOne, ThemeData.Instance.EduMenuData.CategoryTwo);

            InitChannelData(ThemeData.Instance.EduMenuData.Channel);
            InitStarData(ThemeData.Instance.EduMenuData.Star);

            InitSchoolAgeData(ThemeData.Instance.EduMenuData.SchoolAges);
            InitStateData(ThemeData.Instance.EduMenuData.Open);
            InitCanTestData(ThemeData.Instance.EduMenuData.ICanTest);

            // The ages dropdown starts at age 3, so its index is Ages minus 3, and anything below
            // 3 shows the first entry. Example: Ages 5 selects index 2. DropdownAgesChanged
            // applies the reverse mapping.
            if (ThemeData.Instance.LevelData.Ages < 3)
            {
                DropdownAges.value = 0;
            }
            else
            {
                DropdownAges.value = ThemeData.Instance.LevelData.Ages - 3;
            }
            // IScorEarithmetic is stored one-based; a value of 1 selects the first option.
            // ScoreChanged adds the one back.
            DropdownScore.value = ThemeData.Instance.EduMenuData.IScorEarithmetic - 1;

            sort.value = ThemeData.Instance.EduMenuData.Sort;

            // The effect dropdown's option order must match the AnimSpecialType enum values.
            dropdownEffect.value = (int)ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType;

            textVersion.text = ThemeData.Instance.LevelData.Version;
        }
        catch (Exception ex)
        {
            MessageBox.DisplayBox(ex.ToString());
        }
    }


    /// <summary>
    /// Only refreshes the version label; a failure is logged and not shown to the user.
    /// </summary>
    public void Init()
    {
        try
        {
            textVersion.text = ThemeData.Instance.LevelData.Version;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
    }

    void OnSettingClick(bool arg0)
    {
        if (panel_Setting)
        {
            // Slides the settings panel with DOTween over 0.45 seconds, down to y -90 when
            // switched on and back up to y 300 when off.
            panel_Setting.DOAnchorPosY(arg0 == false ? 300 : -90, 0.45f, false);
        }
    }
    
    /// <summary>
    /// Ignores the toggle state. It flags preview mode, serializes the whole ThemeData to JSON for
    /// the level scene to read, then loads "LevelScene".
    /// </summary>
    void OnPreviewClick(bool arg0)
    {
        SceneLogicData.Instance.BIsPreview = true;
        SceneLogicData.Instance.CanScaleDistance = true;
        SceneLogicData.Instance.SStageContent = JsonUtility.ToJson(ThemeData.Instance);
        SceneController.JumpToScene("LevelScene");
        
    }

    /// <summary>
    /// This handler and the two below open their panel on every toggle change, whatever the state.
    /// </summary>
    void OnProduceClick(bool arg0)
    {
        if (panel_Produce)
        {
            panel_Produce.Display(true);
        }
    }

    void OnPercentageClick(bool arg0)
    {
        if (panel_Percentage)
        {
            panel_Percentage.Display(true);
        }
    }

    void OnMoreAgeClick(bool arg0)
    {
        if (panel_MoreAge)
        {
            panel_MoreAge.Display(true);
        }
    }

    /// <summary>
    /// The channel code is stored only for an index inside the list, but the dropdown is moved
    /// regardless. A changed value also fires ChannelChanged.
    /// </summary>
    void OnSelectedChannel(int index)
    {
        if (index < channelDataDictList.Count)
        {
            ThemeData.Instance.EduMenuData.Channel = channelDataDictList[index].Code;
        }

        channel.value = index;
        channel.RefreshShownValue();
    }


    /// <summary>
    /// Unlike the other panel toggles, this one passes its state through, so switching it off hides
    /// the panel.
    /// </summary>
    public void OnSaveThemeClick(bool arg0)
    {
        if (panel_SaveTheme)
        {
            panel_SaveTheme.Display(arg0);
        }
    }

    void OnSpaceChanged(Space arg0)
    {
    }

    void OnSwitchSpaceClick(bool state)
    {
        ModelControl.SwitchSpace();

    }

    /// <summary>
    /// Maximizes the window through AppConfig and shows only the restore button. OnRestoreClick
    /// does the reverse.
    /// </summary>
    void OnMaxClick(bool state)
    {
        AppConfig.WindowSettingInfo.MaximzeBtn_Click();
        toggle_Max.SetGameObjectActive(false);
        toggle_Restore.SetGameObjectActive(true);
    }

    void OnRestoreClick(bool state)
    {
        AppConfig.WindowSettingInfo.RestoreBtn_Click();
        toggle_Max.SetGameObjectActive(true);
        toggle_Restore.SetGameObjectActive(false);
    }

    

    /// <summary>
    /// Alternates on each change regardless of the toggle state. With threeD left at its default
    /// true, the first click goes to the top view.
    /// </summary>
    void OnCameraModeClick(bool state)
    {
        if (threeD)
        {
            CameraWork.ChangeCameraType(MaxCameraType.TwoTop);
            threeD = false;
        }
        else
        {
            CameraWork.ChangeCameraType(MaxCameraType.ThreePerspective);
            threeD = true;
        }

    }
    

    #region 习题

    /// <summary>
    /// A top-level change rebuilds level one from the new entry's children, selects its first item,
    /// and stores that code. It then rebuilds level two under that first item and stores its first
    /// code. When a level comes back empty, its stored code keeps its previous value.
    /// </summary>
    public void CategoryChanged(int nIndex)
    {
        Debug.Log("CategoryChanged");
        ThemeData.Instance.EduMenuData.Category = categroyZeroList[nIndex].Code;

        CategoryOneChangedByParent(nIndex);
        categoryOne.value = 0;
        categoryOne.RefreshShownValue();
        if (categroyOneList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.CategoryOne = categroyOneList[0].Code;
        }

        CategoryTwoChangedBySuperParent(categoryOne.value);
        categoryTwo.value = 0;
        categoryTwo.RefreshShownValue();
        if (categroyTwoList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.CategoryTwo = categroyTwoList[0].Code;
        }
    }

    /// <summary>
    /// Resolves each level's index from the stored codes, top down. Each level's list depends on
    /// the index chosen above it. An empty or unmatched code selects the first entry.
    /// </summary>
    void InitCategory(string zeroCode = "", string oneCode = "", string twoCode = "")
    {
        int zeroIndex =  CategoryChange(zeroCode);
  
        category.value = zeroIndex;
        category.RefreshShownValue();
        if (categroyZeroList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.Category = categroyZeroList[zeroIndex].Code;
        }

        int categroryOne = CategoryOneChangedByParent(zeroIndex, oneCode);
        categoryOne.value = categroryOne;
        categoryOne.RefreshShownValue();
        if (categroyOneList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.CategoryOne = categroyOneList[categroryOne].Code;
        }

        int categroyTwo = CategoryTwoChangedBySuperParent(categroryOne, twoCode);
        categoryTwo.value = categroyTwo;
        categoryTwo.RefreshShownValue();
        if (categroyTwoList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.CategoryTwo = categroyTwoList[categroyTwo].Code;
        }
    }


    /// <summary>
    /// Rebuilds the channel dropdown from Gametype entries. If several entries share the stored
    /// code, the last one wins because the loop keeps overwriting the index; with no match the
    /// first entry is chosen.
    /// </summary>
    void InitChannelData(string Code = "")
    {
        channel.options.Clear();
        channelstringList.Clear();
        channelDataDictList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Gametype, string.Empty);
        int index = 0;
        if (channelDataDictList.Count > 0)
        {
            for (int i = 0; i < channelDataDictList.Count; i++)
            {
                channelstringList.Add(channelDataDictList[i].CodeDesc);
                if (channelDataDictList[i].Code == Code)
                {
                    index = i;
                }
            }
        }

        channel.AddOptions(channelstringList);
        channel.value = index;
        channel.RefreshShownValue();
        if (channelDataDictList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.Channel = channelDataDictList[index].Code;
        }
    }


    /// <summary>
    /// Option labels get a fixed prefix, but the stored value is still the entry's Code.
    /// </summary>
    void InitStarData(string Code = "")
    {
        star.options.Clear();
        starstringList.Clear();
        starDataDictList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Gamedifficulty,string.Empty);
        int index = 0;
        if (starDataDictList.Count > 0)
        {
            for (int i = 0; i < starDataDictList.Count; i++)
            {
                starstringList.Add("难度" + starDataDictList[i].CodeDesc);
                if (starDataDictList[i].Code == Code)
                {
                    index = i;
                }
            }
        }

        star.AddOptions(starstringList);
        star.value = index;
        star.RefreshShownValue();

        if (starDataDictList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.Star = starDataDictList[index].Code;
        }

    }
    /// <summary>
    /// Same pattern as the channel dropdown, using Gamestate entries for the open dropdown.
    /// </summary>
    void InitStateData(string Code = "")
    {
        open.options.Clear();
        statestringList.Clear();
        stateDataDictList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Gamestate, string.Empty);

        int index = 0;
        if (stateDataDictList.Count > 0)
        {
            for (int i = 0; i < stateDataDictList.Count; i++)
            {
                statestringList.Add(stateDataDictList[i].CodeDesc);
                if (stateDataDictList[i].Code == Code)
                {
                    index = i;
                }
            }
        }

        open.AddOptions(statestringList);
        open.value = index;
        open.RefreshShownValue();

        if (stateDataDictList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.Open = stateDataDictList[index].Code;
        }

    }

    /// <summary>
    /// Same pattern, using Gametest entries for the can-test dropdown.
    /// </summary>
    void InitCanTestData(string Code = "")
    {
        DropdownCanTest.options.Clear();
        canTeststringList.Clear();
        canTestDataDictList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Gametest, string.Empty);
        int index = 0;
        if (canTestDataDictList.Count > 0)
        {
            for (int i = 0; i < canTestDataDictList.Count; i++)
            {
                canTeststringList.Add(canTestDataDictList[i].CodeDesc);
                if (canTestDataDictList[i].Code == Code)
                {
                    index = i;
                }
            }
        }

        DropdownCanTest.AddOptions(canTeststringList);
        DropdownCanTest.value = index;
        DropdownCanTest.RefreshShownValue();
        if (canTestDataDictList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.ICanTest = canTestDataDictList[index].Code;
        }
    }

    /// <summary>
    /// Reloads the top-level Abilitygrade entries, those requested with an empty parent. It returns
    /// the matching index and leaves setting the dropdown value to the caller.
    /// </summary>
    int CategoryChange(string zeroCode)
    {
        category.options.Clear();
        categroyZeroStringList.Clear();
        categroyZeroList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Abilitygrade, string.Empty);
        int index = 0;
        if (categroyZeroList.Count > 0)
        {
            for (int i = 0; i < categroyZeroList.Count; i++)
            {
                categroyZeroStringList.Add(categroyZeroList[i].CodeDesc);
                if (categroyZeroList[i].Code == zeroCode)
                {
                    index = i;
                }
            }
        }
        category.AddOptions(categroyZeroStringList);
        category.RefreshShownValue();
        return index;
    }

    /// <summary>
    /// Children are requested by the selected top entry's Id. nIndex must address an existing entry
    /// in categroyZeroList, because no bound check is made here.
    /// </summary>
    int CategoryOneChangedByParent(int nIndex, string oneCode = "")
    {
        categoryOne.options.Clear();
        categroyOneStringList.Clear();
        categroyOneList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Abilitygrade, categroyZeroList[nIndex].Id);
        int index = 0;
        if (categroyOneList.Count > 0)
        {
            for (int i = 0; i < categroyOneList.Count; i++)
            {
                categroyOneStringList.Add(categroyOneList[i].CodeDesc);
                if (categroyOneList[i].Code == oneCode)
                {
                    index = i;
                }
            }
        }

        categoryOne.AddOptions(categroyOneStringList);
        categoryOne.RefreshShownValue();
        return index;
    }

    int CategoryTwoChangedBySuperParent(int index, string twoCode = "")
    {
        categoryTwo.options.Clear();
        categroyTwoStringList.Clear();
        // An index outside level one, including any index when level one is empty, yields an empty
        // level two instead of an indexing error.
        categroyTwoList = index < categroyOneList.Count ? SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Abilitygrade, categroyOneList[index].Id) : new List<DataDict>();
        int categroyTwoindex = 0;

        if (categroyTwoList.Count > 0)
        {
            for (int i = 0; i < categroyTwoList.Count; i++)
            {
                categroyTwoStringList.Add(categroyTwoList[i].CodeDesc);
                if (categroyTwoList[i].Code == twoCode)
                {
                    categroyTwoindex = i;
                }
            }
        }

        categoryTwo.AddOptions(categroyTwoStringList);
        categoryTwo.RefreshShownValue();
        return categroyTwoindex;
    }

    /// <summary>
    /// Used when level one changes by hand. It rebuilds level two and selects the first entry but
    /// does not write CategoryTwo itself. The stored code changes only if the assignment below
    /// fires CategoryTwoChanged.
    /// </summary>
    void CategoryTwoChangedByParent(int nParentIndex)
    {
        categoryTwo.options.Clear();
        categroyTwoStringList.Clear();
        categroyTwoList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.Abilitygrade, categroyOneList[nParentIndex].Id);

        if (categroyTwoList.Count > 0)
        {
            for (int i = 0; i < categroyTwoList.Count; i++)
            {
                categroyTwoStringList.Add(categroyTwoList[i].CodeDesc);
            }
        }

        categoryTwo.AddOptions(categroyTwoStringList);
        categoryTwo.value = 0;
        categoryTwo.RefreshShownValue();
    }
    /// <summary>
    /// Stores the new level-one code, then repopulates level two under it.
    /// </summary>
    public void CategoryOneChanged(int nIndex)
    {
        Debug.Log("CategoryOneChanged");
        ThemeData.Instance.EduMenuData.CategoryOne = categroyOneList[nIndex].Code;

        CategoryTwoChangedByParent(nIndex);
    }

    public void CategoryTwoChanged(int nIndex)
    {
        Debug.Log("CategoryChanged");
        ThemeData.Instance.EduMenuData.CategoryTwo = categroyTwoList[nIndex].Code;

    }
    /// <summary>
    /// This handler and the simple ones after it rely on the option order matching the DataDict
    /// list filled by the matching Init method.
    /// </summary>
    public void ChannelChanged(int nIndex)
    {
        Debug.Log("ChannelChanged");
        ThemeData.Instance.EduMenuData.Channel = channelDataDictList[nIndex].Code;
    }

    public void StarChanged(int nIndex)
    {
        Debug.Log("StarChanged");
        ThemeData.Instance.EduMenuData.Star = starDataDictList[nIndex].Code;

    }

    public void SchoolAgesChanged(int nIndex)
    {
        Debug.Log("SchoolAgesChanged");
        ThemeData.Instance.EduMenuData.SchoolAges = schoolAgeDataList[nIndex].Code;
    }

    public void OpenChanged(int nIndex)
    {
        Debug.Log("OpenChanged");
        ThemeData.Instance.EduMenuData.Open = stateDataDictList[nIndex].Code;

    }

    /// <summary>
    /// Stores the score setting one-based: index 0 becomes 1.
    /// </summary>
    public void ScoreChanged(int nIndex)
    {
        Debug.Log("ScoreChanged");
        ThemeData.Instance.EduMenuData.IScorEarithmetic = nIndex + 1;
        
    }

    public void CanTestChanged(int nIndex)
    {
        Debug.Log("CanTestChanged");
        ThemeData.Instance.EduMenuData.ICanTest = canTestDataDictList[nIndex].Code;
    }

    /// <summary>
    /// The dropdown index is stored directly as the sort value.
    /// </summary>
    public void SortChanged(int nIndex)
    {
        Debug.Log("SortChanged");
        ThemeData.Instance.EduMenuData.Sort = nIndex;
    }

    /// <summary>
    /// The dropdown index is cast straight to the enum. Picking any non-zero effect raises an
    /// animation time under 1.5 to 8. Example: index 2 with IAnimTime 1 sets 8, while IAnimTime 3
    /// stays as it is.
    /// </summary>
    private void DropdownEffectValueChanged(int nIndex)
    {
        ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType = (AnimSpecialType)nIndex;
        if (nIndex >= 1 && ThemeData.Instance.LevelData.AnimationClass.IAnimTime < 1.5f)
        {
            ThemeData.Instance.LevelData.AnimationClass.IAnimTime = 8;
        }
        
    }


    /// <summary>
    /// Index 0 stores age 3, the reverse of the mapping in LoadDataDictFinish.
    /// </summary>
    public void DropdownAgesChanged(int nIndex)
    {
        Debug.Log("DropdownAgesChanged");
        ThemeData.Instance.LevelData.Ages = nIndex+ 3;
    }

    #endregion


    /// <summary>
    /// Same pattern as the other dictionary dropdowns, using SchoolAges entries. It is public,
    /// unlike the other Init methods.
    /// </summary>
    public void InitSchoolAgeData(string Code = "")
    {
        SchoolAges.options.Clear();
        schoolAgesstringList.Clear();
        schoolAgeDataList = SceneLogicData.Instance.GetDataDictListByType(Const.DataDictType.SchoolAges, string.Empty);
        int index = 0;
        if (schoolAgeDataList.Count > 0)
        {
            for (int i = 0; i < schoolAgeDataList.Count; i++)
            {
                schoolAgesstringList.Add(schoolAgeDataList[i].CodeDesc);
                if (schoolAgeDataList[i].Code == Code)
                {
                    index = i;
                }
            }
        }

        SchoolAges.AddOptions(schoolAgesstringList);
        SchoolAges.value = index;
        SchoolAges.RefreshShownValue();
        if (schoolAgeDataList.Count > 0)
        {
            ThemeData.Instance.EduMenuData.SchoolAges = schoolAgeDataList[index].Code;
        }
    }
    
}
