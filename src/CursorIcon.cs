/*
 * Sets the mouse cursor from textures held by one lazily created instance. That instance is built
 * with new, so its serialized texture fields start empty, and each icon property loads its texture
 * from Resources on first read and reloads it whenever it is missing or destroyed.
 */
using UnityEngine;

[System.Serializable]
public class CursorIcon
{
    [SerializeField]
    private Texture2D normalIcon;
    [SerializeField]
    private Texture2D handIcon;
    [SerializeField]
    private Texture2D wallIcon;
    [SerializeField]
    private Texture2D roamIcon;
    [SerializeField]
    private Texture2D doorOrWindowIcon;
    /// <summary>
    /// Created on the first access to Instance and reused afterwards.
    /// </summary>
    static CursorIcon instance;
    public static CursorIcon Instance
    {
        get {
            if (instance == null)
            {
                instance = new CursorIcon();
            }
        return instance;
        }
    }
    public Texture2D NormalIcon { get {
            if (!normalIcon)
            {
        normalIcon= Resources.Load<Texture2D>("UI/Tools/Normal");
            }
            return normalIcon;
        } }
    public Texture2D HandIcon { get {
            if (!handIcon)
            {
        handIcon = Resources.Load<Texture2D>("UI/Tools/Hand");
            }
            return handIcon;
        } }
    public Texture2D WallIcon {
        get
        {
            if (!wallIcon)
            {
        wallIcon = Resources.Load<Texture2D>("UI/Tools/Wall");
            }
        return wallIcon;
        }
    }
    public Texture2D RoamIcon {
        get
        {
            if (!roamIcon)
            {
        roamIcon = Resources.Load<Texture2D>("UI/Tools/Roam");
            }
        return roamIcon;
        }
    }
    public Texture2D DoorOrWindowIcon {
        get
        {
            if (!doorOrWindowIcon)
            {
        doorOrWindowIcon = Resources.Load<Texture2D>("UI/Tools/Door");
            }
            return doorOrWindowIcon;
        }
    }

    /// <summary>
    /// 加载指针
    /// </summary>
    public static void ChangeCursor(EObjectType type)
    {
        // Every element type, Normal or not, gets the normal icon, with the hotspot at the image's
        // top-left corner.
        switch (type)
        {
            case EObjectType.Normal:

                Cursor.SetCursor(Instance.NormalIcon, Vector2.zero, CursorMode.Auto);
                break;
            default:
                Cursor.SetCursor(Instance.NormalIcon, Vector2.zero, CursorMode.Auto);
                break;
        }
    }

    /// <summary>
    /// The overload with no type shows the hand icon.
    /// </summary>
    public static void ChangeCursor()
    {
        Cursor.SetCursor(Instance.HandIcon, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// A null texture makes Unity fall back to the default system cursor.
    /// </summary>
    public static void ResetCursour()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
