/*
 * Mode picker for new scenes. Whenever it is enabled, it hides itself when a preview is running,
 * when an editor level ID is set, or when the level already has a code. Each button broadcasts
 * SelectStageType with its index (0 select, 1 drag, 2 connect line) and then hides the picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageModeSelect : MonoBehaviour
{
    /// <summary>
    /// 选择
    /// </summary>
    [SerializeField]
    private Button btnSelectTitle;
    /// <summary>
    /// 拖拽
    /// </summary>
    [SerializeField]
    private Button btnDragTitle;
    /// <summary>
    /// 连线
    /// </summary>
    [SerializeField]
    private Button btnConnectLineTitle;
    void Start()
    {
        btnSelectTitle.onClick.AddListener(() => { OnClickBtn(0); });
        btnDragTitle.onClick.AddListener(() => { OnClickBtn(1); });
        btnConnectLineTitle.onClick.AddListener(() => { OnClickBtn(2); });
    }

    private void OnClickBtn(int index)
    {
        Messenger.Broadcast(Events.EditorEvent.SelectStageType, index);
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        //如果已经预览
        if (SceneLogicData.Instance.BIsPreview)
        {
            // SetActive(false) during OnEnable deactivates the picker at once; the return skips
            // the remaining checks.
            gameObject.SetActive(false);
            return;
        }
        //编辑器ID
        if (!string.IsNullOrEmpty(SceneLogicData.Instance.EditorLevelID))
        {
            gameObject.SetActive(false);
            return;
        }
        //判断是否为新场景
        if (string.IsNullOrEmpty(ThemeData.Instance.LevelData.Code))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }
}
