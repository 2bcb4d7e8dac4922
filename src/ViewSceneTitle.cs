/*
 * Connects the scene's title bar buttons to confirmation dialogs. Refresh clears the current
 * theme's objects and references and reloads the theme, and home clears them and jumps to the Home
 * scene.
 */
using UnityEngine;


public class ViewSceneTitle : MonoBehaviour
{
    #region 初始化

    // Use this for initialization
    void Start()
    {
        // Handlers are attached only when a TitleUI exists; without one, the buttons stay unbound.
        if (TitleUI.Instance != null)
        {
            TitleUI.Instance.titleBackClickEvent += OnButtonBack;
            TitleUI.Instance.titleHomeClickEvent += OnButtonHome;
            TitleUI.Instance.titleFreshClickEvent += OnButtonFresh;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region 标题按钮加载

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnButtonBack()
    {
    }

    private void OnButtonFresh()
    {
        MessageBox.DisplayBox("是否重新加载当前主题", CallFreshBack);
    }

    private void CallFreshBack(MessageResult arg0)
    {
        // Only the OK result acts; any other answer leaves the theme as it is.
        if (arg0 == MessageResult.OK)
        {
            // Existing theme objects and prefab references are removed before LoadingTheme runs.
            ThemeData.Instance.ThemeResources.RemoveAllEObject();
            ThemeData.Instance.ReferencePrefab.RemoveReference();
            Init3DView.Instance.LoadingTheme();
        }
    }

    private void OnButtonHome()
    {
        EnterHomeScene();
    }

    public void EnterHomeScene()
    {
        MessageBox.DisplayBox("确认离开VR场景？", CallHomeBack);
    }

    private void CallHomeBack(MessageResult arg0)
    {
        if (arg0 == MessageResult.OK)
        {
            ThemeData.Instance.ThemeResources.RemoveAllEObject();
            ThemeData.Instance.ReferencePrefab.RemoveReference();
            // Detaches this component's three handlers from TitleUI before the scene change.
            ClearBindingEvent();
            SceneController.JumpToScene("Home");
        }
    }

    public void ClearBindingEvent()
    {
        TitleUI.Instance.titleBackClickEvent -= OnButtonBack;
        TitleUI.Instance.titleHomeClickEvent -= OnButtonHome;
        TitleUI.Instance.titleFreshClickEvent -= OnButtonFresh;
    }

    #endregion
}
