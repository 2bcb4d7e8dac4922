/*
 * Serializable scene-object data that mirrors a Unity transform. Position, local position,
 * rotation and scale are cached in EVector3 fields; when a transform is bound, each getter
 * refreshes its field from the transform and each setter pushes the value to it. Setting
 * ETransform binds the transform, snapshots its values, sets the layer from the object type's name
 * and caches its collider. Editors call Update to raise OnDataChanged while editing, and UpdateEnd
 * when a change is finished, which raises OnDataChangedEnd and hands this object to a
 * NormalOperation. CopyValue copies through the setters, so a bound transform moves along with the
 * data.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

[Serializable]
public class EObject
{
    /// <summary>
    /// The transform and collider are not serialized; the scene binding is rebuilt by assigning
    /// ETransform, as EBaseController.Awake does.
    /// </summary>
    Transform transform;
    Collider collider;
    [SerializeField]
    private bool freeze;
    [SerializeField]
    private string name = string.Empty;
    [SerializeField]
    private string id = string.Empty;
    [SerializeField]
    private EVector3 threeHigh = new EVector3();
    [SerializeField]
    private bool enable = true;
    [SerializeField]
    private EVector3 position = new EVector3();
    [SerializeField]
    private EVector3 localPosition = new EVector3();
    [SerializeField]
    private EVector3 eulerAngles = new EVector3();
    [SerializeField]
    private EVector3 localScale = new EVector3();
    [SerializeField]
    private string parentID = string.Empty;
    /// <summary>
    /// Parent offsets are not serialized either; only ParentID is saved.
    /// </summary>
    Vector3 locationOfParent = Vector3.zero;
    Vector3 eulerOfParent = Vector3.zero;
    [SerializeField]
    private EColor ecolor = new EColor();
    [SerializeField]
    private EObjectType eObjectType = EObjectType.Normal;
    [SerializeField]
    private ControlAxis enbaleGlobalControlAxis = new ControlAxis();
    [SerializeField]
    private ControlAxis enbaleLocalControlAxis = new ControlAxis();
    [SerializeField]
    private string eObjectDescription = string.Empty;
    [SerializeField]
    private string refPrefabID = string.Empty;
    [SerializeField]
    private string refPrefabPath = string.Empty;
    /// <summary>
    /// The events are not serialized, so listeners must be added again after loading; the
    /// controllers add them in Start.
    /// </summary>
    UnityEvent onDataChanged = new UnityEvent();
    UnityEvent onDataChangedEnd = new UnityEvent();

    /// <summary>
    /// 场景对象Name
    /// </summary>
    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }
    /// <summary>
    /// 场景对象的编号
    /// </summary>
    public string ID
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
            if (ETransform)
            {
                // Renames the GameObject to type plus id; for example, type Normal with id "12"
                // gives "Normal_12". The current Type is used, so changing Type later leaves the
                // old name in place.
                ETransform.name = Type.ToString() + "_" + id;
            }
        }
    }
    /// <summary>
    /// 场景对象的transform
    /// </summary>
    public Transform ETransform
    {
        get
        {
            return transform;
        }
        set
        {
            transform = value;
            if (transform != null)
            {
                position.X = transform.position.x;
                position.Y = transform.position.y;
                position.Z = transform.position.z;
                localPosition.X = transform.localPosition.x;
                localPosition.Y = transform.localPosition.y;
                localPosition.Z = transform.localPosition.z;
                eulerAngles.X = transform.eulerAngles.x;
                eulerAngles.Y = transform.eulerAngles.y;
                eulerAngles.Z = transform.eulerAngles.z;
                localScale.X = transform.localScale.x;
                localScale.Y = transform.localScale.y;
                localScale.Z = transform.localScale.z;
                // The Unity layer must have exactly the name of the EObjectType value; NameToLayer
                // returns -1 when no layer does. Only the root object is changed here.
                transform.gameObject.layer = LayerMask.NameToLayer(eObjectType.ToString());
            }
            // A collider is looked up only when none is cached, so binding a different transform
            // keeps a collider that was cached earlier.
            if (!collider && transform)
            {
                collider = transform.GetComponent<Collider>();
            }
        }
    }
    /// <summary>
    /// 场景对象三围坐标
    /// </summary>
    public EVector3 ThreeHigh
    {
        get
        {
            return threeHigh;
        }

        set
        {
            threeHigh = value;
        }
    }
    public Collider ECollider
    {
        get
        {
            if (!collider && transform)
            {
                collider = transform.GetComponent<Collider>();
            }
            return collider;
        }
        set
        {
            collider = value;
        }
    }

    public void EnableCollider(bool state)
    {
        // Uses the cached field, not the ECollider getter, so nothing happens until the collider
        // has been looked up.
        if (collider)
        {
            collider.enabled = state;
        }
    }
    public bool Eenable
    {
        get
        {
            return enable;
        }
        set
        {
            enable = value;
            if (transform)
            {
                // Also switches the bound GameObject active or inactive.
                transform.gameObject.SetActive(Eenable);
            }
        }
    }
    /// <summary>
    /// 是否冻结对象
    /// </summary>
    public bool Freeze
    {
        get
        {
            return freeze;
        }

        set
        {
            freeze = value;
        }
    }

    /// <summary>
    /// 坐标值
    /// </summary>
    public EVector3 Position
    {
        get
        {
            // The getter refreshes the cached field from the world position and returns that same
            // instance; changing its X afterwards does not move the transform.
            if (ETransform != null)
            {
                position.X = ETransform.position.x;
                position.Y = ETransform.position.y;
                position.Z = ETransform.position.z;
            }
            return position;
        }
        set
        {
            position = value;
            if (ETransform != null)
            {
                // After moving, the local position, rotation and scale caches are refreshed. Each
                // of those getters already re-reads the transform, so the assignments write the
                // same values back.
                ETransform.position = position.ToVector3();
                LocalPosition.X = ETransform.localPosition.x;
                LocalPosition.Y = ETransform.localPosition.y;
                LocalPosition.Z = ETransform.localPosition.z;
                EulerAngles.X = ETransform.eulerAngles.x;
                EulerAngles.Y = ETransform.eulerAngles.y;
                EulerAngles.Z = ETransform.eulerAngles.z;
                LocalScale.X = ETransform.localScale.x;
                LocalScale.Y = ETransform.localScale.y;
                LocalScale.Z = ETransform.localScale.z;
            } 
        }
    }
    /// <summary>
    /// 局部坐标
    /// </summary>
    public EVector3 LocalPosition
    {
        get
        {
            if (ETransform != null)
            {
                localPosition.X = ETransform.localPosition.x;
                localPosition.Y = ETransform.localPosition.y;
                localPosition.Z = ETransform.localPosition.z;
            }
            return localPosition;
        }
        set
        {
            // The passed instance itself is stored, so later changes to it alter this object's
            // cache without moving the transform.
            localPosition = value;
            if (ETransform != null)
            {
                ETransform.localPosition = localPosition.ToVector3();
            }
        }
    }
    public EVector3 EulerAngles
    {
        get
        {
            if (ETransform != null)
            {
                eulerAngles.X = ETransform.eulerAngles.x;
                eulerAngles.Y = ETransform.eulerAngles.y;
                eulerAngles.Z = ETransform.eulerAngles.z;
            }
            return eulerAngles;
        }
        set
        {
            eulerAngles = value;
            if (ETransform != null)
            {
                ETransform.eulerAngles = eulerAngles.ToVector3();
            }
        }
    }
    public EVector3 LocalScale
    {
        get
        {
            if (ETransform != null)
            {
                localScale.X = ETransform.localScale.x;
                localScale.Y = ETransform.localScale.y;
                localScale.Z = ETransform.localScale.z;
            }
            return localScale;
        }
        set
        {
            localScale = value;
            if (ETransform != null)
            {
                ETransform.localScale = localScale.ToVector3();
            }
        }
    }


    public string ParentID
    {
        get
        {
            return parentID;
        }

        set
        {
            parentID = value;
        }
    }

    public Vector3 LocationOfParent
    {
        get
        {
            return locationOfParent;
        }

        set
        {
            locationOfParent = value;
        }
    }

    public Vector3 EulerOfParent
    {
        get
        {
            return eulerOfParent;
        }

        set
        {
            eulerOfParent = value;
        }
    }

    public EColor Ecolor
    {
        get
        {
            return ecolor;
        }

        set
        {
            ecolor = value;
        }
    }
    /// <summary>
    /// 对象类型
    /// </summary>
    public EObjectType Type
    {
        get
        {
            return eObjectType;
        }
        set
        {
            eObjectType = value;
            if (transform != null)
            {
                // Unlike the ETransform setter, this applies the layer to every child as well.
                ChangeLayer(transform.gameObject, LayerMask.NameToLayer(eObjectType.ToString()));
            }
        }
    }
    public ControlAxis EnbaleGlobalControlAxis
    {
        get
        {
            return enbaleGlobalControlAxis;
        }

        set
        {
            enbaleGlobalControlAxis = value;
        }
    }
    /// <summary>
    /// 局部控制轴
    /// </summary>
    public ControlAxis EnbaleLocalControlAxis
    {
        get
        {
            return enbaleLocalControlAxis;
        }

        set
        {
            enbaleLocalControlAxis = value;
        }
    }
    /// <summary>
    /// 对象描述
    /// </summary>
    public string EObjectDescription
    {
        get
        {
            return eObjectDescription;
        }

        set
        {
            eObjectDescription = value;
        }
    }

    /// <summary>
    /// 当前对象对应的prefab
    /// </summary>
    public string RefPrefabID
    {
        get
        {
            return refPrefabID;
        }

        set
        {
            refPrefabID = value;
        }
    }
    public string RefPrefabPath
    {
        get
        {
            // Uses the same convert-on-read as CharacterImage.Path: a path containing "http" is
            // converted and written back.
            if (!string.IsNullOrEmpty(refPrefabPath)&& refPrefabPath.Contains("http"))
            {
                refPrefabPath = refPrefabPath.StringChinaeseTounicode();
            }
            return refPrefabPath;
        }

        set
        {
            // Backslashes become forward slashes; the value must not be null, because Replace is
            // called on it.
            refPrefabPath = value.Replace('\\', '/');
            // An ID is derived only when none is set. For example, "Assets\Props\Chair.prefab" is
            // stored as "Assets/Props/Chair.prefab" with ID "Chair". The ID is the text before the
            // first dot, so "a.b.prefab" gives "a".
            if (string.IsNullOrEmpty(refPrefabID))
            {
                string[] prefabs = refPrefabPath.Split('/');
                if (prefabs.Length > 0)
                {
                    string[] prefabIDs = prefabs[prefabs.Length - 1].Split('.');
                    if (prefabIDs.Length > 0)
                    {
                        refPrefabID = prefabs[prefabs.Length - 1].Split('.')[0];
                    }

                }
            }
        }
    }

    public UnityEvent OnDataChanged
    {
        get
        {
            return onDataChanged;
        }

        internal set
        {
            onDataChanged = value;
        }
    }

    public UnityEvent OnDataChangedEnd
    {
        get
        {
            return onDataChangedEnd;
        }

        internal set
        {
            onDataChangedEnd = value;
        }
    }

    /// <summary>
    /// Raised during edits in progress; unlike UpdateEnd, this records nothing.
    /// </summary>
    internal void Update()
    {
        OnDataChanged.Invoke();
    }
    /// <summary>
    /// 复制值
    /// </summary>
    /// <param name="e"></param>
    public virtual void CopyValue(EObject e,bool copyall = false)
    {
        Name = e.Name;
        // ID is set before Type, so the GameObject is renamed using this object's previous type.
        ID = e.ID;
        // Values are read through e's getters, which refresh from e's transform, and wrapped in
        // new EVector3 instances so the two objects never share vector caches.
        EVector3 position = new EVector3(e.Position);
        EVector3 eulerAngles = new EVector3(e.EulerAngles);
        EVector3 localScale = new EVector3(e.LocalScale);
        // The order matters: the Position setter moves the transform, then EulerAngles rotates it.
        // Local scale is copied only when copyall is true.
        Position = position;
        EulerAngles = eulerAngles;
        if (copyall)
        {
            LocalScale = localScale;
        }
        // ThreeHigh is copied into the existing instance rather than replaced.
        ThreeHigh.CopyValue(e.ThreeHigh);
        ParentID = e.ParentID;
        EColor ecl = new EColor(e.Ecolor);
        Ecolor = ecl;
        Freeze = e.Freeze;
        Type = e.Type;
        // The control axis objects are shared with e by reference, not copied.
        EnbaleGlobalControlAxis = e.EnbaleGlobalControlAxis;
        EnbaleLocalControlAxis = e.EnbaleLocalControlAxis;
        EObjectDescription = e.EObjectDescription;
        LocationOfParent = e.LocationOfParent;
        // The prefab reference is copied only when this object has none, so an object keeps its
        // own prefab once set. RefPrefabID is assigned before RefPrefabPath, so the path setter
        // does not derive a different ID.
        if (string.IsNullOrEmpty(RefPrefabID))
        {
            RefPrefabID = e.RefPrefabID;
            RefPrefabPath = e.RefPrefabPath;
        }
    }

    public void UpdateEnd()
    {
        // Listeners run before the operation is recorded.
        onDataChangedEnd.Invoke();
        RecordOperation();
    }

    /// <summary>
    /// 记录操作命令
    /// </summary>
    internal virtual void RecordOperation()
    {
        NormalOperation operation = new NormalOperation();
        operation.SetRecordValue(this);
    }

    public static void ChangeLayer(GameObject target, int layer)
    {
        // The returned array starts with the target and covers its active descendants; each entry
        // after the first also recurses into its own subtree.
        Transform[] children = target.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            children[i].gameObject.layer = layer;
            if (i > 0)
            {
                ChangeLayer(children[i].gameObject, layer);
            }
        }
    }

    public static void ChangeLayer(GameObject target, string layer)
    {
        Transform[] children = target.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            // The string overload resolves the layer name for each object; an unknown name gives
            // -1.
            children[i].gameObject.layer = LayerMask.NameToLayer(layer);
            if (i > 0)
            {
                ChangeLayer(children[i].gameObject, LayerMask.NameToLayer(layer));
            }
        }
    }
}
