/*
 * Serializable record of a name, a config address and a volume; each private field is serialized
 * by Unity and exposed through a plain get/set property.
 */
using UnityEngine;

[System.Serializable]
public class BackFileInfo
{
    [SerializeField]
    private string name;
    [SerializeField]
    private string configUrl;
    [SerializeField]
    private float volume;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public string ConfigUrl
    {
        get { return configUrl; }
        set { configUrl = value; }
    }

    public float Volume
    {
        get { return volume; }
        set { volume = value; }
    }
}
