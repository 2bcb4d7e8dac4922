using System;
using UnityEngine;

/// <summary>
/// One request or download: where it goes, how far it got and what went wrong. The subclasses
/// hold what came back.
/// </summary>
[Serializable]
public class WwwObject
{
    [SerializeField]
    private string sourceUrl = string.Empty;
    [SerializeField]
    private string name = string.Empty;
    [SerializeField]
    private string loadError = string.Empty;
    [SerializeField]
    private int size = 0;
    [SerializeField]
    private bool localData = false;
    [SerializeField]
    private LoadState loadState = LoadState.LoadReady;
    [SerializeField]
    private float progress = 0;

    public string SourceUrl
    {
        get { return sourceUrl; }
        set { sourceUrl = value; }
    }

    /// <summary>
    /// True when the last request ended without an error.
    /// </summary>
    public bool NoneError
    {
        get { return string.IsNullOrEmpty(loadError); }
    }

    public string LoadError
    {
        get { return loadError; }
        set { loadError = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>
    /// Bytes received.
    /// </summary>
    public int Size
    {
        get { return size; }
        internal set { size = value; }
    }

    /// <summary>
    /// SourceUrl is a path on this device rather than an address.
    /// </summary>
    public bool LocalData
    {
        get { return localData; }
        set { localData = value; }
    }

    public LoadState LoadState
    {
        get { return loadState; }
        internal set { loadState = value; }
    }

    /// <summary>
    /// From 0 to 1.
    /// </summary>
    public float Progress
    {
        get { return progress; }
        internal set { progress = value; }
    }

    internal string RequestUrl
    {
        get { string url = sourceUrl ?? string.Empty; return localData && !url.Contains("://") ? "file://" + url : url; }
    }

    public virtual void Dispose()
    {
        loadError = string.Empty;
        size = 0;
        progress = 0;
        loadState = LoadState.LoadReady;
    }
}
