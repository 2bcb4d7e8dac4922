/*
 * Hooks the title bar's back, home and refresh click events when the scene starts, but only if the
 * title UI singleton exists. A home click asks for confirmation in a message box. On OK, the
 * theme's objects and prefab references are cleared, the three handlers are unsubscribed and the
 * Home scene is loaded.
 */
using UnityEngine;

public class EditorSceneTitle : MonoBehaviour
{
    void Start()
    {
        if (TitleUI.Instance != null)
        {
            TitleUI.Instance.titleBackClickEvent += OnButtonBack;
            TitleUI.Instance.titleHomeClickEvent += OnButtonHome;
            TitleUI.Instance.titleFreshClickEvent += OnButtonFresh;
        }
    }

    void Update()
    {

    }

    public void OnButtonBack()
    {
    }
    void OnButtonFresh()
    {
    }
    void OnButtonHome()
    {
        EnterHomeScene();
    }

    public void EnterHomeScene()
    {
        MessageBox.DisplayBox("确认离开编辑场景？未保存的主题将丢失数据，请及时保存！", CallBack);
    }
    void CallBack(MessageResult messageResult)
    {
        if (messageResult == MessageResult.OK)
        {
            // Teardown runs only on OK. Cancelling leaves the scene, its data and the bindings
            // untouched.
            ThemeData.Instance.ThemeResources.RemoveAllEObject();
            ThemeData.Instance.ReferencePrefab.RemoveReference();
            // Unsubscribing before the jump means the title UI singleton holds no handlers of this
            // component once the scene changes.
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
}
