/*
 * Serializable record describing one home-screen panel: its index, display name, an image, a
 * prefab bundle and a path. The private fields carry SerializeField so Unity stores them, and each
 * property reads or writes its field directly. Index starts at -1, and image and elementPrefab are
 * created up front so callers such as HomeData.Init can set ElementPrefab.Name without a null
 * check.
 */
using UnityEngine;

[System.Serializable]
public class HomeModelInfo
{
    [SerializeField]
    private int index = -1;
    [SerializeField]
    private string name = string.Empty;
    [SerializeField]
    private WwwImage image = new WwwImage();
    [SerializeField]
    private WwwBundle elementPrefab = new WwwBundle();
    [SerializeField]
    private string path = string.Empty;
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }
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
    public WwwImage Image
    {
        get
        {
            return image;
        }
        set
        {
            image = value;
        }
    }
    public WwwBundle ElementPrefab
    {
        get
        {
            return elementPrefab;
        }
        set
        {
            elementPrefab = value;
        }
    }
    public string Path
    {
        get
        {
            return path;
        }
        set
        {
            path = value;
        }
    }

}
