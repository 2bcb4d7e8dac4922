/*
 * Undo and redo for object edits. BaseOperation.SetRecordValue snapshots a target into a fresh
 * copy and registers itself with the OperationRecord singleton, which keeps at most maxCount
 * operations with the newest at index 0. currentIndex marks how far undo has walked into the list,
 * and -1 means nothing is undone. RevocationCommand steps it up and ExecuteCommand steps it down,
 * and each calls ModelControl.EndControl before applying. Both are wired to child buttons found in
 * Start and to Ctrl+Z and Ctrl+Y. A third button asks for confirmation, then resets shared scene
 * state and loads the editor scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Events;

using UnityEngine.UI;


[Serializable]
public class BaseOperation<T> : IOperation where T : EObject, new()
{
    [SerializeField]
    private OperationType operationType;
    [SerializeField]
    private T target;
    [SerializeField]
    private T record;
    [SerializeField]
    private DateTime operationTime;
    /// <summary>
    /// This must run before the edit is applied, because the copy made here holds the old values.
    /// OperationRecord.Instance has to exist already, so its Awake must have run.
    /// </summary>
    public virtual void SetRecordValue(T target)
    {
        this.target = target;
        this.record = new T();
        this.record.CopyValue(target, true);
        this.operationType = OperationType.Update;
        this.operationTime = DateTime.Now;
        OperationRecord.Instance.AddOperation(this);
    }
    /// <summary>
    /// Undo and redo do the same work here. For Update, the snapshot is copied back into target.
    /// Create and Delete do nothing.
    /// </summary>
    public virtual void RevocationCommand()
    {
        ExecuteCommand();
    }
    public virtual void ExecuteCommand()
    {
        switch (operationType)
        {
            case OperationType.Create:

                break;
            case OperationType.Update:
                target.CopyValue(record, true);
                break;
            case OperationType.Delete:

                break;
        }

    }
}
public class LightOperation : BaseOperation<LightObject>
{

}
public class NormalOperation :BaseOperation<EObject>
{

}
/// <summary>
/// 操作记录
/// </summary>
public class OperationRecord : MonoBehaviour
{
    /// <summary>
    /// 操作记录单例
    /// </summary>
    private static OperationRecord instance;
    /// <summary>
    /// 撤销按钮
    /// </summary>
    [SerializeField]
    private Button button_UpRecord;
    /// <summary>
    /// 执行操作按钮
    /// </summary>
    [SerializeField]
    private Button button_NextRecord;
    /// <summary>
    /// 清空上场景按钮
    /// </summary>
    [SerializeField]
    private Button button_Clear;
    /// <summary>
    /// 操作改变
    /// </summary>
    private UnityEvent onOperationChanged = new UnityEvent();
    /// <summary>
    /// 记录列表
    /// </summary>
    [SerializeField]
    private List<IOperation> operationList = new List<IOperation>();
    /// <summary>
    /// 最大计数
    /// </summary>
    [SerializeField]
    private int maxCount = 10;
    /// <summary>
    /// 当前计数
    /// </summary>
    [SerializeField]
    private int currentIndex = -1;
    /// <summary>
    /// 操作记录单例
    /// </summary>
    public static OperationRecord Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public UnityEvent OnOperationChanged
    {
        get
        {
            return onOperationChanged;
        }
        set
        {
            onOperationChanged = value;
        }
    }
    private void Awake()
    {
        // Awake registers the singleton that BaseOperation.SetRecordValue relies on.
        instance = this;
    }
    void Start()
    {
        // Buttons are found by child name. If a child is missing, that action has no button, but
        // the keyboard shortcuts still work.
        button_UpRecord = ExtendTools.GetChildComponent<Button>(transform, "Button_Back");
        if (button_UpRecord)
        {
            button_UpRecord.onClick.AddListener(RevocationCommand);
        }
        button_NextRecord = ExtendTools.GetChildComponent<Button>(transform, "Button_Fword");
        if (button_NextRecord)
        {
            button_NextRecord.onClick.AddListener(ExecuteCommand);
        }

        button_Clear = ExtendTools.GetChildComponent<Button>(transform, "Button_Clear");
        if (button_Clear)
        {
           button_Clear.onClick.AddListener(OnClearClick);
        }
    }
     
    void Update()
    {

    }

    void OnClearClick()
    {
        MessageBox.DisplayBox("是否清空场景？", OnAskEnd);
        
    }

    /// <summary>
    /// Only an OK answer acts. The operation history is emptied, then scene data, selection, pooled
    /// memory and theme resources are reset and the scene is changed.
    /// </summary>
    void OnAskEnd(MessageResult arg0)
    {
        if (arg0 == MessageResult.OK)
        {
            operationList.Clear();
            SceneLogicData.Instance.BIsPreview = false;
            SceneLogicData.Instance.CanScaleDistance = true;
            SceneLogicData.Instance.EditorLevelID = string.Empty;
            StageRuntimeData.StageActiveInfo = new StageInfo();
            SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying = false;
            SceneLogicData.Instance.SceneCharacterEditorData.IsEditorPlaying = false;
            SelectObjectSingleton.CurrentSelectControl.Reset();
            WwwMemeryPool.RecycleMemery();
            System.GC.Collect();
            ThemeData.ClearResourcesList();
            ObjectShowPanel.Instance.Reset();
            SceneController.JumpToScene("TDEditor_Marry");
        }


    }
    /// <summary>
    /// 添加操作记录
    /// </summary>
    /// <param name="item">操作记录</param>
    public void AddOperation(IOperation item)
    {
        if (item == null)
            return;
        // Example with list [A,B,C] and currentIndex 1: RemoveRange(0,1) removes A. The new item D
        // goes to index 0, giving [D,B,C], and currentIndex returns to -1.
        if (currentIndex >= 0)
        {
            operationList.RemoveRange(0, currentIndex);
        }
        operationList.Insert(0, item);
        // With maxCount 10, an 11th entry triggers RemoveRange(10,1), which drops the oldest
        // entry.
        if (operationList.Count> maxCount)
        {
             operationList.RemoveRange(maxCount, operationList.Count - maxCount);
        }
        currentIndex = -1;
        EditorDebug.Log("添加操作记录");
    }
    /// <summary>
    /// 撤销命令
    /// </summary>
    public void RevocationCommand()
    {
        if (operationList.Count>0)
        {
            ModelControl.EndControl();
            // From -1, the first undo uses index 0, the newest operation. The bounds check stops
            // undo at the oldest entry.
            int index = currentIndex + 1;
            
            if (index >= 0 && index <= maxCount && index < operationList.Count)
            {
                IOperation item =operationList[index];
                item.RevocationCommand();
                currentIndex = index;
                OnOperationChanged.Invoke();
            }
        }
        
    }
    /// <summary>
    /// 执行命令
    /// </summary>
    public void ExecuteCommand()
    {
        if (operationList.Count > 0)
        {
            ModelControl.EndControl();
            // Redo moves back toward index 0. From currentIndex 2 it runs entry 1 and stores 1.
            int index = currentIndex - 1;
            
            if (index >= 0 && index <= maxCount && index < operationList.Count)
            {
                IOperation item = operationList[index];
                item.ExecuteCommand();
                currentIndex = index;
                OnOperationChanged.Invoke();
            }
        }
    }

    private void OnGUI()
    {
        Event e = Event.current;
        // Each undo or redo is tied to a KeyDown event from Event.current, not to every OnGUI
        // pass.
        if (e.type == EventType.KeyDown && e.control && e.keyCode == KeyCode.Z)
        {
            RevocationCommand();
        }
        if (e.type == EventType.KeyDown && e.control && e.keyCode == KeyCode.Y)
        {
            ExecuteCommand();
        }

    }
}
