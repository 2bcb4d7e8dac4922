/*
 * Row data for an object list entry: the object it points to, plus its type text and display flag.
 */
using UnityEngine;

[System.Serializable]
public class ObjectItemInfo : ScrollItemInfo {
    /// <summary>
    /// Not serialized, so the object reference exists only at runtime.
    /// </summary>
    private EObject eobject;

    [SerializeField]
    private string modelType;
    [SerializeField]
    private bool modelDisplay;

    public string ModelType {
        get {
            return modelType;
        }

        set {
            modelType = value;
        }
    }

    public bool ModelDisplay {
        get {
            return modelDisplay;
        }

        set {
            modelDisplay = value;
        }
    }

    public EObject Eobject {
        get {
            return eobject;
        }

        set {
            eobject = value;
        }
    }
}
