/*
 * Lets the editor place new or copied scene objects by dragging them under the cursor. A static
 * create or copy call sets the creating flag, builds an EObject from a prefab container, and
 * starts a coroutine that runs the SelectControl ray each frame; the resulting selection event
 * moves the object to the hit point while dragging. A left click on a hit keeps the object when
 * the EventSystem has a selected object and destroys it otherwise, and a right click always
 * destroys it. Every ending resets the cursor, the creating flag and the selection state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CreateEObject : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by every static method here, so those methods need this component's
    /// Awake to have run.
    /// </summary>
    private static CreateEObject instance;
    /// <summary>
    /// 创建对象的父级
    /// </summary>
    [SerializeField]
    private Transform createRoot;
    [SerializeField]
    private ToolElementInfo toolElementInfo;

    [SerializeField]
    SelectControl selectobject;
    [SerializeField]
    EObject createObject;
    /// <summary>
    /// True from a create or copy call until the placement ends; any further create or copy call
    /// made meanwhile returns at once.
    /// </summary>
    [SerializeField]
    bool creating;
    /// <summary>
    /// False when placing from a tool entry and true when copying; only tool placements are added
    /// to the stage tool list.
    /// </summary>
    [SerializeField]
    bool creatingOrCopy;
    [SerializeField]
    bool dragObject;
    [SerializeField]
    Vector3 screenPoint;
    [SerializeField]
    Vector3 offset;

    /// <summary>
    /// Last ray hit point seen while dragging; a copy starts at it.
    /// </summary>
    Vector3 mousePos;
    bool bColliderObject = false;
    LayerMask currentLayer;
    static GameObject objectContainer;
    static GameObject uiContainer;


    /// <summary>
    /// Loads the prefab once from Resources and caches it. If loading fails, it logs an error and
    /// returns null, and the load is tried again on the next access.
    /// </summary>
    public static GameObject ObjectContainer { 
        get { 
        if (objectContainer==null)
            {
          objectContainer = Resources.Load<GameObject>("ThemePrefabs/ObjectContainer"); 
            
            }
            if (!objectContainer)
            {
                Debug.LogError("预制模型加载失败!");
            }
            return objectContainer; 
        } 
    }
    public static GameObject UIContainer { 
        get { 
        if (uiContainer==null)
            {
            uiContainer = Resources.Load<GameObject>("ThemePrefabs/UIContainer");
            } 
            if (!uiContainer)
            {
                Debug.LogError("预制模型加载失败!");
            }
            return uiContainer; 
        } 
    }

    private void Awake()
    {
        instance = this;
        // Parent for Edu, Audio and Character objects, looked up by its hierarchy path; reading
        // .transform throws if nothing exists at that path.
        createRoot = GameObject.Find("Canvas_Editor/EditorArea/EditorMask/EditorPanel").transform;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Selection rays are cast from the rig's blind camera out to its far clip plane, and the
        // layer filter set in the inspector is saved so a copy can restore it.
        selectobject.EnabledCamera = CameraWork.BlindCamera;
        selectobject.MaxDistance = CameraWork.BlindCamera.farClipPlane;
        selectobject.SelectedEvent.AddListener(OnSelectedObject);
        currentLayer = selectobject.LayerFilter;
    }

    /// <summary>
    /// 创建对象
    /// </summary>
    public static void CreateEObjectAnysc(ToolElementInfo toolelementinfo)
    {
        if (instance.creating)
        {
            return;
        }
        // Clears the selection state before a tool placement; the selection singleton stays off
        // until the placement ends.
        instance.selectobject.Reset();
        CursorIcon.ChangeCursor( toolelementinfo.ElementType);
        SelectObjectSingleton.Active = false;
        instance.creatingOrCopy = false;
        instance.creating = true;
        instance.toolElementInfo = toolelementinfo;
        instance.CreateEObjectAnysc();
    }


    public static void CopyEObjectAnysc(EObject eobject)
    {
        if (instance.creating)
        {
            return;
        }
        CursorIcon.ChangeCursor(eobject.Type);
        // A copy restores the layer filter saved in Start before its drag begins.
        instance.selectobject.LayerFilter = instance.currentLayer;
        SelectObjectSingleton.Active = false;
        instance.creatingOrCopy = true;
        instance.creating = true;
        instance.CopyNormalObject(eobject);
    }

    /// <summary>
    /// 创建对象
    /// </summary>
    private void CreateEObjectAnysc()
    {
        SelectObjectSingleton.CurrentSelectControl.Reset();
        // Path points are drawn through DrawPathManager, and no drag coroutine is started for them
        // here.
        if (toolElementInfo.ElementType == EObjectType.LinePoint)
        {
            CreateLineObject();
        }
        else
        {
            CreateNormalObjectBox();
        }
    }
    /// <summary>
    /// 创建路径
    /// </summary>
    private void CreateLineObject()
    {
        Debug.Log("设置路径");
        DrawPathManager.Instance.SetStartDrawCameraPath();
    }
    /// <summary>
    /// 创建盒子对象
    /// </summary>
    private void CreateNormalObjectBox()
    {
        createObject = CreateBoxObjectByType(toolElementInfo.ElementType);
        // Each new object takes a fresh ID from the theme resources; its name, prefab path and ID,
        // and size come from the tool entry.
        createObject.ID = ThemeData.Instance.ThemeResources.GetID();
        createObject.Name = toolElementInfo.Name;
        createObject.RefPrefabPath = toolElementInfo.Path;
        createObject.RefPrefabID = toolElementInfo.ID;
        createObject.ThreeHigh = EVectorExtend.ToEVector3(toolElementInfo.Vec_threeHigh);
        // Edu, Audio and Character objects go under the editor panel with unit local scale; other
        // types stay where Instantiate put them, at the scene root.
        if (createObject.Type == EObjectType.Edu||createObject.Type ==EObjectType.Audio||createObject.Type==EObjectType.Character)
        {
            createObject.ETransform.SetParent(createRoot);
            createObject.LocalScale = EVector3.One;
        }
        StartCoroutine(UpdateCreatePosition());
        dragObject = true;
    }
    private void CopyNormalObject(EObject eobject)
    {
        createObject = CreateBoxObjectByType(eobject.Type);
        // Values are copied from the source and a fresh ID then replaces the copied one, so the
        // two objects stay distinct; UI-type copies keep the source's local scale.
        createObject.CopyValue(eobject);
        createObject.ID = ThemeData.Instance.ThemeResources.GetID();
        createObject.EnableCollider(false);
        if (createObject.Type == EObjectType.Edu || createObject.Type == EObjectType.Audio || createObject.Type == EObjectType.Character)
        {
            createObject.ETransform.SetParent(createRoot);
            createObject.LocalScale = new EVector3(eobject.LocalScale);
        }
        StartCoroutine(UpdateCreatePosition());
        //拖拽物品（添加跟随鼠标继续移动的过程）
            createObject.ETransform.position = new Vector3(mousePos.x, createObject.ETransform.position.y, mousePos.z);
        dragObject = true;
    }

    /// <summary>
    /// 根据类型创建盒子对象
    /// </summary>
    public static EObject CreateBoxObjectByType(EObjectType type)
    {
        EObject temp = null;
        GameObject gameObject = null;
        // Light, Video and Picture are built on the object container prefab and the other types on
        // the UI container. Normal is turned into an Edu element, so its Type reads Edu
        // afterwards.
        switch (type)
        {
            case  EObjectType.Light:
                gameObject = Instantiate(ObjectContainer);
                temp = (gameObject.AddComponent<LightController>()).GetEObject();
                temp.Type = EObjectType.Light;
                break;
            case  EObjectType.Video:
                gameObject = Instantiate(ObjectContainer);
                temp = (gameObject.AddComponent<VideoController>()).GetEObject();
                temp.Type = EObjectType.Video; ;
                break;
            case  EObjectType.Picture:
                gameObject = Instantiate(ObjectContainer);
                temp = (gameObject.AddComponent<PictureController>()).GetEObject();
                temp.Type = EObjectType.Picture; ;
                break;
            case EObjectType.Normal:
            case  EObjectType.Edu:
                gameObject = Instantiate(UIContainer);
                temp = (gameObject.AddComponent<UIElementObjectController>()).GetEObject();
                temp.Type =EObjectType.Edu;
                break;
            case   EObjectType.Audio:
                gameObject = Instantiate(UIContainer);
                temp = (gameObject.AddComponent<AudioController>()).GetEObject();
                temp.Type = EObjectType.Audio;
                break;
            case   EObjectType.Character:
                gameObject = Instantiate(UIContainer);
                temp = (gameObject.AddComponent<CharacterController>()).GetEObject();
                temp.Type = EObjectType.Character;
                break;
            case  EObjectType.LinePoint:
                gameObject = Instantiate(UIContainer);
                temp = (gameObject.AddComponent<PathPointController>()).GetEObject();
                temp.Type = EObjectType.LinePoint;
                break;
        }
        // Every new object gets the default control axis and starts with its collider off; the
        // placement loop turns the collider on only when the object is kept.
        ControlAxis.SetDefaultControlAxis(ref temp);
        temp.EnableCollider(false);
        return temp;
    }
    /// <summary>
    /// 更新创建的
    /// </summary>
    IEnumerator UpdateCreatePosition()
    {
        // Polling starts after the current frame ends. Each pass runs the ray and the selection
        // update, and the selection event then moves the object while dragObject is true.
        yield return new WaitForEndOfFrame();
        bool update = true;
        while (update)
        {
            selectobject.SetRay();
            selectobject.UpdateSelect();
            // A left click counts only when the ray has hit something, so a click over empty space
            // leaves the drag running.
            if (Input.GetMouseButtonDown(0)&&selectobject.SelectedObject!=null)
            {
                //在限制的放置范围内 且打开了放置属性
                if (null!= EventSystem.current.currentSelectedGameObject)
                {
                    // Placing enables the collider and registers the object in the theme's
                    // resource list.
                    if (createObject.ETransform)
                    {
                        createObject.EnableCollider(true);
                        ThemeData.AddToResourcesList(createObject);
                        //向关卡中多加一个资源工具
                        if (!creatingOrCopy && toolElementInfo != null)
                        {
                           
                            StageRuntimeData.SceneRuntimeData.AddToolToList(toolElementInfo);
                        }
                    }

                    update = false;
                    dragObject = false;
                    OnResetCreating();
                }
                else
                {
                    //不在限制范围内，
                    dragObject = false;
                    update = false;
                    OnResetCreating();
                    // When the click is outside the allowed area, the object is removed through
                    // its controller after the creating state has been reset.
                    createObject.ETransform.GetComponent<IEController>().DestroyEobject();
                }
                if (createObject != null)
                {
                    createObject.Update();
                    createObject.UpdateEnd();

                }

            }else  if (Input.GetMouseButtonDown(1))
            {
                // A right click cancels the placement at any time and removes the object being
                // placed.
                dragObject = false;
                update = false;
                OnResetCreating();
                createObject.ETransform.GetComponent<IEController>().DestroyEobject();
            }
            yield return null;

        }
        // Runs after any of the three exits above and repeats part of OnResetCreating.
        EndCreate();
    }

    private void OnSelectedObject(SelectType arg0, SelectedEventArgs arg1)
    {
        // Events with no hit transform are ignored, so the object stays where it last was while
        // the ray misses.
        RaycastHit hitInfo = arg1.Hit;
        if (hitInfo.transform == null)
        {
            return;
        }
        //查看鼠标位置，
        if (dragObject)
        {
            mousePos = arg1.Hit.point;
           createObject.Position =  EVectorExtend.ToEVector3(mousePos);
        }
    }

    private void EndCreate()
    {
        instance.creating = false;
        CursorIcon.ResetCursour();
        SelectObjectSingleton.Active = true;
    }
    /// <summary>
    /// 重置创建鼠标
    /// </summary>
    public static void OnResetCreating()
    {
        // Public so other code can end a placement; unlike EndCreate, it also clears
        // bColliderObject.
        SelectObjectSingleton.Active = true;
        instance.creating = false;
        instance.bColliderObject = false;
        CursorIcon.ResetCursour();
    }
}
