/*
 * Lists the scene's objects in a scroll view, can filter them by keyword search, and keeps the
 * highlighted row in step with the object selected in the scene. Awake publishes the panel through
 * the static Instance. Start wires the search button and the input field's end-edit to the same
 * search, and subscribes to scene selection changes. A search only runs while m_NewModelUI is
 * active. ShowNewObjPanelInfo rebuilds every row from the list it receives and then moves the
 * scroll value to the currently selected object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectShowPanel : MonoBehaviour {

    public ObjectShowView m_ObjectShowView;
    public Toggle[] m_ToggleList;
    public GameObject m_NewModelUI;
    public Button m_SearchBtn;

    public WebGLNativeInputField m_InputField;

    /// <summary>
    /// Holds the most recent panel to run Awake; no other code here assigns it.
    /// </summary>
    static ObjectShowPanel instance;
    public static ObjectShowPanel Instance {
        get {
            return instance;
        }
        set {
            instance = value;
        }
    }

    void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start() {
        m_SearchBtn.onClick.AddListener(OnInputSearchEnd);
        m_InputField.onEndEdit.AddListener(OnInputSearchEnd);

        SelectObjectSingleton.CurrentSelectControl.SelectedEvent.AddListener(OnSelectedObject);
    }

    // Update is called once per frame
    void Update() {


    }

    /// <summary>
    /// Matches the selected object by ID against the rows currently shown, so the index follows
    /// any search filter.
    /// </summary>
    private void OnSelectedObject(SelectType arg0, SelectedEventArgs arg1) {
        if (arg1 != null && arg1.SelectedObject != null) {
            // A selection that matches no visible row leaves the current value unchanged.
            for (int i = 0; i < m_ObjectShowView.ViewContent.Count; i++) {
                if (arg1.SelectedObject.ID == m_ObjectShowView.ViewContent[i].Eobject.ID) {
                    m_ObjectShowView.Value = i;
                    return;
                }
            }
        }
    }

    void OnClickToggle(bool b) {
    }

    public void OnInputSearchEnd() {
        Debug.Log("m_InputField.text:" + m_InputField.text);
        // Both overloads run the same search and read the keyword from the input field, not from
        // the event argument.
        if (m_NewModelUI.activeSelf) {
            ShowNewObjPanelInfo(ThemeData.Instance.ThemeResources.GetEobjectListByKeyword(m_InputField.text));
        }
    }
    public void OnInputSearchEnd(string str) {
        Debug.Log("m_InputField.text:" + m_InputField.text);
        if (m_NewModelUI.activeSelf) {
            ShowNewObjPanelInfo(ThemeData.Instance.ThemeResources.GetEobjectListByKeyword(m_InputField.text));
        }
    }

    /// <summary>
    /// The index points into the full TotalObjectList, not into the filtered rows on screen.
    /// </summary>
    void OnDisplayObj(int arg0) {
        Debug.Log("OnOrderDetail arg0:" + arg0);
        ThemeData.Instance.ThemeResources.TotalObjectList[arg0].ETransform.gameObject.SetActive(true);
    }
    void OnNoDisplayObj(int arg0) {
        Debug.Log("OnOrderDetail arg0:" + arg0);
        ThemeData.Instance.ThemeResources.TotalObjectList[arg0].ETransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Showing the panel lists every object with no filter; hiding it only deactivates the panel.
    /// </summary>
    public void DisplayPlaneInfo(bool arg) {
        if (arg) {
            ExtendTools.SetGameObjectActive(this.transform, true);
            ShowNewObjPanelInfo(ThemeData.Instance.ThemeResources.TotalObjectList);
        } else {
            ExtendTools.SetGameObjectActive(this.transform, false);
        }
    }
    


    //显示新的模型编辑界面
    public void ShowNewObjPanelInfo(List<EObject> eoList) {
        // Nothing is rebuilt while the new-model UI is hidden, so the old rows stay in place.
        if (!m_NewModelUI.activeSelf) return;
        //清除全部显示列表，重新加载显示（过滤显示）
        m_ObjectShowView.ClearContent();
        string currentSelectedID = string.Empty;
        if(SelectObjectSingleton.CurrentSelected!=null) {
            currentSelectedID = SelectObjectSingleton.CurrentSelected.ID;
        }
        // Defaults to the first row when the selected object is missing or absent from eoList. For
        // example, with three objects and the selected one at position 2, the value is set to 2
        // after the rows are built.
        int selectedIndex = 0;
        for (int i = 0; i < eoList.Count; i++) {
            ObjectItemInfo oii = new ObjectItemInfo();
            oii.Name = eoList[i].Name;
            // Index is the position within eoList, so after filtering it no longer matches the
            // position in TotalObjectList.
            oii.Index = i;
            oii.Description = string.Empty;
            oii.ModelType = ExtendTools.ToTypeString(eoList[i].Type);
            oii.ModelDisplay = eoList[i].Eenable;
            oii.Eobject = eoList[i];
            if (oii.Eobject.ID == currentSelectedID) {
                selectedIndex = i;
            }
            m_ObjectShowView.ViewContent.Add(oii);
        }
        // InitScrollView must run before Value is set so the rows exist when the selection is
        // applied.
        m_ObjectShowView.InitScrollView();
        m_ObjectShowView.Value = selectedIndex;
    }

    public void ShowOldObjPanelInfo(List<ToolElementInfo> elements) {
    }


    public void Reset() {
        m_ObjectShowView.ClearContent();
    }
}
