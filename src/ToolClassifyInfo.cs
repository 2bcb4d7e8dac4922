/*
 * Row data for one tool category, where the parent category is worked out from the path-style ID.
 */
using UnityEngine;

[System.Serializable]
public class ToolClassifyInfo : ScrollItemInfo {
    [SerializeField]
    private bool open;
    [SerializeField]
    private string parentId;
    [SerializeField]
    private int sort;

    public bool Open {
        get { return open; }
        set { open = value; }
    }

    public string ParentId {
        get {
                // For an ID containing "game/", the last path segment is cut off. For example,
                // "game/a/b/" gives "game/a/" and "game/" gives an empty string; any other ID
                // returns the stored field.
                if (!string.IsNullOrEmpty(ID)) {
                    if (ID.Contains("game/")) {
                        string str = ID.Substring(0, ID.Length - 1);
                        string[] strs = str.Split('/');
                        if (strs.Length > 1) {
                            parentId = ID.Substring(0, ID.Length - (strs[strs.Length - 1].Length + 1));
                        } else {
                            parentId = string.Empty;
                        }
                    }
                }
            return parentId;
        }

        set {
            parentId = value;
        }
    }


    public int Sort {
        get {
            return sort;
        }

        set {
            sort = value;
            // A negative sort value is stored but leaves Index unchanged.
            if (sort >= 0) {
                Index = sort;
            }
        }
    }
}
